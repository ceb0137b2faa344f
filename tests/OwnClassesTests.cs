/*
 * Output temporarily replaces Console.Out with a StringWriter so a test can read what the code
 * prints, and JobTests runs all its commands through it. The assembly attribute turns off parallel
 * runs, because Console.Out and Host's static state are process-wide. The two tests check
 * AudioManager's sounds and the Joystick's horizontal value.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OwnClassesTests
{
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // The writer is restored even when the action throws, so later output is not lost.
            Console.SetOut(console);
        }
        // Stripping "\r" lets expected text use "\n" on any platform.
        return output.ToString().Replace("\r", "");
    }

    [Fact]
    public void AudioManagerPlaysItsOwnClipOncePerSoundAndNoneWhileOff()
    {
        var obj = new GameObject("AudioManager");
        obj.AddComponent<AudioSource>();
        AudioManager audio = obj.AddComponent<AudioManager>();
        foreach (var field in typeof(AudioManager).GetFields())
        {
            // Each clip is named after its field, so the output shows which field each method
            // plays.
            field.SetValue(audio, new AudioClip { name = field.Name });
        }
        Action play = () =>
        {
            audio.Bell(); audio.StartGame(); audio.Click(); audio.FoodDie(); audio.Poof();
            audio.BombSound(); audio.ZombieDie(); audio.Blood(); audio.GameOver();
        };

        Assert.Equal("sound: bell\nsound: startGame\nsound: click\nsound: foodDie\nsound: poof\n"
            + "sound: bombSound\nsound: zombieDie\nsound: blood\nsound: gameOver\n", Output(play));
        obj.SetActive(false);
        Assert.Equal("", Output(play));
    }

    [Fact]
    public void JoystickHorizontalFollowsTheTouchWithinItsRangeAndIsZeroWhenReleased()
    {
        Joystick joystick = new GameObject("Joystick").AddComponent<Joystick>();
        joystick.transform.position = new Vector3(200, 200, 0);

        Input.Touch(150, 200);
        // (150 - 200) / 100 = -0.5.
        Assert.Equal(-0.5f, joystick.Horizontal, 3);
        Input.Touch(260, 280);
        // The offset (60, 80) / 100 has magnitude exactly 1, so it is not clamped and x stays 0.6.
        Assert.Equal(0.6f, joystick.Horizontal, 3);
        Input.Touch(1200, 200);
        // An x offset of 10 is normalized down to 1.
        Assert.Equal(1f, joystick.Horizontal, 3);
        Input.Release();
        Assert.Equal(0f, joystick.Horizontal);
    }
}
