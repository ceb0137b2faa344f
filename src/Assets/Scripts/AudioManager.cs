/*
 * Plays the game's sound clips. Each public method passes one of the nine clip fields, which the
 * game scene builder fills, to Play. Play looks up the object's AudioSource on every call and
 * plays the clip once, on top of anything already sounding.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip bell;
    public AudioClip startGame;
    public AudioClip click;
    public AudioClip foodDie;
    public AudioClip poof;
    public AudioClip bombSound;
    public AudioClip zombieDie;
    public AudioClip blood;
    public AudioClip gameOver;

    public void Bell()
    {
        Play(bell);
    }

    public void StartGame()
    {
        Play(startGame);
    }

    public void Click()
    {
        Play(click);
    }

    public void FoodDie()
    {
        Play(foodDie);
    }

    public void Poof()
    {
        Play(poof);
    }

    public void BombSound()
    {
        Play(bombSound);
    }

    public void ZombieDie()
    {
        Play(zombieDie);
    }

    public void Blood()
    {
        Play(blood);
    }

    public void GameOver()
    {
        Play(gameOver);
    }

    // Once through the object's AudioSource, which is silent while the object is off.
    void Play(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
