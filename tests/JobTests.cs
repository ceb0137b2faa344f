/*
 * Drives the game through Host.Command as typed commands and checks the console output and the
 * named scene objects. The constructor gives each test the same start: it clears saved prefs,
 * releases input, seeds Random and loads the Menu at 1920 wide. Run captures everything the
 * commands print, and that is where sounds ("sound: …") and opened addresses show up. Records are
 * seeded through Restart, so the Menu reads them when it loads. The helpers find objects by name
 * or type, and these tests run one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each job of the game, driven as the start drives it: typed commands over the example's scenes.
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Input.Release();
        // A fixed seed gives every test the same UnityEngine.Random sequence.
        UnityEngine.Random.InitState(1);
        Host.Start(1920);
    }

    /// <summary>
    /// Commands run in the order given, and their output is returned with carriage returns removed.
    /// </summary>
    static string Run(params string[] commands) => OwnClassesTests.Output(() => System.Array.ForEach(commands, Host.Command));
    static T[] All<T>() where T : Component => Object.FindObjectsOfType<T>();
    /// <summary>
    /// Throws NullReferenceException when no object has that name.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static string Sprite(string name) => GameObject.Find(name).GetComponent<Image>().sprite.name;
    /// <summary>
    /// The Unity object-to-bool conversion is false when Find returns null, so this is true only
    /// while an active object has that name.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);
    /// <summary>
    /// After 4.2 seconds the head is already moving (Job11), and the output of the taps and the
    /// countdown is returned.
    /// </summary>
    static string Play(string level = "day") => Run("tap play", "tap " + level, "wait 4.2");
    /// <summary>
    /// The head is the transform of the first Control found.
    /// </summary>
    static Transform Head => All<Control>()[0].transform;

    /// <summary>
    /// The object is placed distance units along the head's facing.
    /// </summary>
    static void Ahead(Component obj, float distance) => obj.transform.position = Head.position + Head.forward * distance;

    static string BombAhead()
    {
        // The new Stoper is moved as All<Stoper>()[0], so this expects it to be the first found.
        All<Generator>()[0].CreateStoper();
        Ahead(All<Stoper>()[0], 2);
        return Run("wait 0.5");
    }

    /// <summary>
    /// The value is saved before the restart, so the Menu reads it on load.
    /// </summary>
    static void Restart(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        Host.Start(1920);
    }

    [Fact]
    public void Job01RecordsOfDayAndNightAreShownFromSavedData()
    {
        PlayerPrefs.SetInt("eated", 12);
        Restart("zcount_night", 7);
        // "scores" was never saved and shows "0".
        Assert.Equal(("12", "7", "0"), (Text("eated"), Text("zcount_night"), Text("scores")));
    }

    [Fact]
    public void Job02NightLevelIsLockedUntilTheBestDayScoreIs5000()
    {
        // A locked night level only clicks and stays in the Menu.
        Assert.Equal("sound: click\n", Run("tap play", "tap night", "wait 0.1"));
        Assert.Equal(("Menu", true), (Application.loadedLevelName, Shown("night_block_text")));
        Restart("scores", 5000);
        Run("tap play", "tap night", "wait 0.1");
        Assert.Equal("Game_night", Application.loadedLevelName);
    }

    [Fact]
    public void Job03SoundIsSwitchedWithMusicSpriteAndSavedAndClicksOnlyWhenOn()
    {
        // Turning sound off makes both taps silent; turning it back on brings one click.
        Assert.Equal("", Run("tap sounds", "tap options"));
        Assert.Equal((0, false, "sound_off"), (PlayerPrefs.GetInt("sound"), Shown("Music"), Sprite("Canvas/sounds")));
        Assert.Equal("sound: click\n", Run("tap sounds", "tap options"));
        Assert.Equal((1, true, "sound_on"), (PlayerPrefs.GetInt("sound"), Shown("Music"), Sprite("Canvas/sounds")));
    }

    [Fact]
    public void Job04LevelSelectAndBackToTheMenuWithEscape()
    {
        Run("tap play");
        Assert.Equal((false, true), (Shown("MenuPanel"), Shown("LevelPanel")));
        Run("key Escape", "wait 0.1");
        Assert.Equal((true, false), (Shown("MenuPanel"), Shown("LevelPanel")));
    }

    [Fact]
    public void Job05TheDayLevelStarts()
    {
        Run("tap play", "tap day", "wait 0.1");
        Assert.Equal(("Game_day", "3"), (Application.loadedLevelName, Text("counter")));
    }

    [Fact]
    public void Job06ExitPolicyAndOptions()
    {
        // Each of the three taps clicks and the policy tap opens an address; exit sets Host.quit
        // through the quitting event.
        Assert.Equal("sound: click\nurl: https://privacy.example/policy\nsound: click\n", Run("tap options", "tap policy", "tap exit"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void Job07LanguageIsTranslatedFromTheXmlFlagsSwappedAndTheChoiceKept()
    {
        Run("tap rus");
        Assert.Equal(("Играть", "eng", "rus_act", "rus"), (Text("play_text"), Sprite("Canvas/eng"), Sprite("Canvas/rus"), PlayerPrefs.GetString("lang")));
        Host.Start(1920);
        Assert.Equal(("Съедено", "rus_act"), (Text("eated_label"), Sprite("Canvas/rus")));
        Run("tap eng");
        Assert.Equal(("Play", "eng_act"), (Text("play_text"), Sprite("Canvas/eng")));
    }

    [Fact]
    public void Job08CanvasIsScaledByTheScreenWidth()
    {
        Assert.Equal(1f, All<CanvasScaler>()[0].scaleFactor);
        Host.Start(1280);
        // 1920 gives 1, 1280 gives 0.8 and 800 gives 0.5.
        Assert.Equal(0.8f, All<CanvasScaler>()[0].scaleFactor);
        Host.Start(800);
        Assert.Equal(0.5f, All<CanvasScaler>()[0].scaleFactor);
    }

    [Fact]
    public void Job09MenuCameraTurnsAndZombieWalks()
    {
        // rotation.z is a quaternion component, not an angle, and the check only needs it to grow.
        float turn = All<CameraActions>()[0].transform.rotation.z, x = All<AnimationActions>()[0].transform.position.x;
        Run("wait 1");
        Assert.True(All<CameraActions>()[0].transform.rotation.z > turn && All<AnimationActions>()[0].transform.position.x > x + 2);
    }

    [Fact]
    public void Job10CountdownWithABellEachSecondThenTheGameStarts()
    {
        // Two taps click, then three bells come within 3.5 seconds.
        Assert.Equal("sound: click\nsound: click\nsound: bell\nsound: bell\nsound: bell\n", Run("tap play", "tap day", "wait 3.5"));
        // At "Go!" timeScale is still 0, though frames keep running.
        Assert.Equal(("Go!", 0f, false), (Text("counter"), Time.timeScale, Shown("Interface")));
        Assert.Equal("sound: bell\nsound: start\n", Run("wait 1"));
        Assert.Equal((false, 1f, true), (Shown("StartText"), Time.timeScale, Shown("Interface")));
    }

    [Fact]
    public void Job11HeadMovesForwardAtItsSpeedAndTheJoystickSteers()
    {
        Play();
        Vector3 start = Head.position;
        Run("wait 1");
        // The precision argument compares to one decimal place, so the head covers about 6 units
        // in one second.
        Assert.Equal(6f, (Head.position - start).magnitude, 1);
        // A touch right of centre, held half a second, turns the head towards +x.
        Run("touch 300 200", "wait 0.5", "release");
        Assert.True(Head.forward.x > 0.95f);
    }

    [Fact]
    public void Job12TailOfStartTailZombiesFollowsAtTailDistance()
    {
        Play();
        Run("wait 1");
        Tail[] tail = All<Tail>();
        Assert.Equal(("3", 3), (Text("zombie_text"), tail.Length));
        // Each segment sits 2 units from its target, compared to two decimals.
        Assert.All(tail, t => Assert.Equal(2f, (t.target.position - t.transform.position).magnitude, 2));
    }

    [Fact]
    public void Job13EatingAHumanScoresGrowsTheTailAndBringsANewHuman()
    {
        Play();
        Food human = All<Food>()[0];
        Ahead(human, 2);
        Assert.Equal("sound: food_die\n", Run("wait 0.5"));
        Assert.Equal(("30", "1", "4", "30"), (Text("score_text"), Text("eated_text"), Text("zombie_text"), Text("popup")));
        // The eaten human is destroyed and exactly one Food replaces it, and speed rises from 6 to
        // 6.2.
        Assert.Equal((false, 1, 6.2f), ((bool)human, All<Food>().Length, All<Control>()[0].speed));
        Run("wait 5");
        Assert.False(Shown("ScorePopup(Clone)"));
    }

    [Fact]
    public void Job14AGraveGivesAZombieButNoScoreAndNoHuman()
    {
        Restart("scores", 5000);
        Play("night");
        // Within 2 seconds of the night start a grave is hit and gives a poof.
        Assert.Equal("sound: poof\n", Run("wait 2"));
        Assert.Equal(("4", "0", 3), (Text("zombie_text"), Text("score_text"), All<Food>().Length));
    }

    [Fact]
    public void Job15HumansAreSpawnedInTheZoneAndABombAfterEveryStoperStartHumans()
    {
        Play();
        Generator generator = All<Generator>()[0];
        for (int humans = 1; humans <= 11; humans++)
        {
            // Integer division with the starting human counted: totals 1–5 give no bomb, 6–10 give
            // 1 and 11 gives 6/6 + 11/11 = 2. The check runs before each spawn.
            Assert.Equal(humans / 6 + humans / 11, All<Stoper>().Length);
            generator.CreateObject("food");
        }
        Assert.All(All<MoveFood>(), h => Assert.True(System.Math.Abs(h.transform.position.x) <= 20 && System.Math.Abs(h.transform.position.z) <= 20));
    }

    [Fact]
    public void Job16HumansWanderTurnOffWallsAndBlowUpBombs()
    {
        Play();
        MoveFood human = All<MoveFood>()[0];
        // At z 23.5 facing +z, the human has turned to -z after 0.6 seconds.
        human.transform.position = new Vector3(0, 0, 23.5f);
        human.transform.rotation = Quaternion.identity;
        Run("wait 0.6");
        Assert.True(human.transform.forward.z < 0);
        All<Generator>()[0].CreateStoper();
        All<Stoper>()[0].transform.position = human.transform.position;
        Assert.Equal("sound: bomb\nsound: food_die\n", Run("wait 0.1"));
        // A bomb kill scores nothing, and one replacement Food remains.
        Assert.Equal((false, 0, 1, "0"), ((bool)human, All<Stoper>().Length, All<Food>().Length, Text("score_text")));
    }

    [Fact]
    public void Job17HeadOnABombKillsTheLastZombieAsARagdollOrEndsTheGame()
    {
        Play();
        Assert.Equal("sound: bomb\nsound: zombie_die\n", BombAhead());
        Assert.Equal(("2", 1), (Text("zombie_text"), All<tailRagdollControll>().Length));
        // Three bombs take the three tail zombies without ending the game; the fourth reaches the
        // head with no tail left and ends it.
        BombAhead();
        BombAhead();
        Assert.False(Shown("GameOverText"));
        Assert.Contains("sound: game_over", BombAhead());
        Assert.True(Shown("GameOverText"));
    }

    [Fact]
    public void Job18BitingTheOwnTailCutsItThere()
    {
        Play();
        Tail[] tail = All<Tail>();
        Head.rotation = Quaternion.Euler(0, 90, 0);
        Head.position = tail[1].transform.position;
        // Facing +x on segment 1, the head cuts segments 1 and 2 and keeps segment 0, so the count
        // drops to 1.
        Assert.Equal("sound: zombie_die\nsound: zombie_die\n", Run("wait 0.5"));
        Assert.Equal((true, false, false, "1"), ((bool)tail[0], (bool)tail[1], (bool)tail[2], Text("zombie_text")));
        Assert.Single(All<tailRagdollControll>());
        BombAhead();
        // That last segment is lost to the bomb without a game over.
        Assert.Equal((false, false), ((bool)tail[0], Shown("GameOverText")));
    }

    [Fact]
    public void Job19ARagdollGoesAfterThreeSecondsWithBlood()
    {
        Play();
        BombAhead();
        // Nothing plays for 2.5 seconds, then blood plays by 2.8 seconds and the ragdoll is gone.
        Assert.Equal("", Run("wait 2.5"));
        Assert.Equal("sound: blood\n", Run("wait 0.3"));
        Assert.Empty(All<tailRagdollControll>());
    }

    [Fact]
    public void Job20AWallEndsTheGameAndSavesTheBestRecords()
    {
        Play();
        // With no steering, the head reaches a wall within 4.5 seconds.
        Assert.Contains("sound: game_over", Run("wait 4.5"));
        Assert.Equal(("0", "0", "3", false, false), (Text("scores"), Text("eated"), Text("zombie"), Shown("Head"), Shown("Interface")));
        Assert.Equal((0, 3, 0), (PlayerPrefs.GetInt("scores"), PlayerPrefs.GetInt("zcount"), PlayerPrefs.GetInt("eated")));
    }

    [Fact]
    public void Job21PauseAndResumeByEscapeOrButton()
    {
        Play();
        Assert.Equal("sound: click\n", Run("key Escape", "wait 0.1"));
        Assert.Equal((0f, true, false), (Time.timeScale, Shown("PauseCanvas"), Shown("Interface")));
        Run("tap resume");
        Assert.Equal((1f, false, true), (Time.timeScale, Shown("PauseCanvas"), Shown("Interface")));
        Run("tap pause");
        Assert.True(Shown("PauseCanvas"));
    }

    [Fact]
    public void Job22SoundInThePausePanelIsSavedAndAppliedAtTheNextStart()
    {
        Play();
        Assert.Equal("sound: click\nsound: click\n", Run("tap pause", "tap Button_sounds", "tap menu", "wait 0.1"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        // With sound saved as off, starting a game and pausing are silent.
        Assert.Equal("", Play() + Run("tap pause"));
        Assert.Equal((false, "sound_off"), (Shown("AudioManager"), Sprite("PauseCanvas/Button_sounds")));
        Assert.Equal("sound: click\n", Run("tap Button_sounds", "tap resume"));
        Assert.Equal((1, true), (PlayerPrefs.GetInt("sound"), Shown("AudioManager")));
    }

    [Fact]
    public void Job23CameraChangesWithCOrTheButton()
    {
        Play();
        // C switches to the top camera, and the button switches back.
        Run("key C", "wait 0.1");
        Assert.Equal((false, true), (Shown("CameraSide"), Shown("CameraTop")));
        Run("tap camera");
        Assert.Equal((true, false), (Shown("CameraSide"), Shown("CameraTop")));
    }

    [Fact]
    public void Job24BackToTheMenuOrPlayAgain()
    {
        Play();
        Run("wait 4.5", "tap again", "wait 0.1");
        Assert.Equal(("Game_day", "3"), (Application.loadedLevelName, Text("counter")));
        // 8.7 seconds is the 4.2-second start plus the 4.5 seconds to the wall.
        Run("wait 8.7", "tap menu", "wait 0.1");
        Assert.Equal(("Menu", "3"), (Application.loadedLevelName, Text("zcount")));
    }

    [Fact]
    public void Job25PrivacyPolicyFromThePausePanel()
    {
        Play();
        Assert.Equal("sound: click\nurl: https://policy.example/privacy\n", Run("tap pause", "tap policy"));
    }

    [Fact]
    public void Job26NoSoundAtAllWhenSoundIsOff()
    {
        Run("tap sounds");
        string played = Play();
        Ahead(All<Food>()[0], 2);
        // Eating, a bomb, a camera switch and three paused seconds all stay silent.
        played += Run("wait 0.5") + BombAhead() + Run("key C", "wait 0.1", "tap pause", "wait 3");
        Assert.Equal("", played);
    }

    [Fact]
    public void TheScoreIsMultipliedByTheZombieCountWhenThereAreZombies()
    {
        Play();
        Main main = All<Main>()[0];
        // 10 × 3 zombies returns 30; after -3 there are no zombies, 10 is added unmultiplied, and
        // the total shown is 30 + 10 = 40.
        Assert.Equal(30, main.AddScores(10));
        main.SetZombiesCount(-3);
        Assert.Equal(10, main.AddScores(10));
        Assert.Equal("40", Text("score_text"));
    }

    [Fact]
    public void ARecordIsOnlyOverwrittenWhenBeatenAndNightKeepsItsOwnKeys()
    {
        PlayerPrefs.SetInt("zcount", 1);
        Restart("scores", 5000);
        Play();
        Run("wait 4.5");
        // A day game ending at 0 keeps the saved 5000, while zcount rises from 1 to 3.
        Assert.Equal((5000, 3), (PlayerPrefs.GetInt("scores"), PlayerPrefs.GetInt("zcount")));
        Run("tap menu", "wait 0.1");
        Play("night");
        Run("wait 4.5");
        // Night saves under its own keys and leaves the day records as they were.
        Assert.Equal((0, 4, 5000, 3), (PlayerPrefs.GetInt("scores_night"), PlayerPrefs.GetInt("zcount_night"), PlayerPrefs.GetInt("scores"), PlayerPrefs.GetInt("zcount")));
    }

    [Fact]
    public void EscapeIsIgnoredWhileCountingAndAfterGameOver()
    {
        Run("tap play", "tap day", "wait 1", "key Escape", "wait 0.1");
        // Escape during the countdown opens no pause, and StartText stays shown.
        Assert.Equal((false, true), (Shown("PauseCanvas"), Shown("StartText")));
        Run("wait 8", "key Escape", "wait 0.1");
        Assert.Equal((false, true), (Shown("PauseCanvas"), Shown("GameOverText")));
    }
}
