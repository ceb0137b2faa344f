/*
 * Runs the game session: it freezes time for a countdown, then starts play and shows the
 * interface, tracks score, eaten count and zombie count with their maxima, and on game over stores
 * best results and shows the game over canvas. It also handles pause, camera switching, scene
 * reloads and the sound setting, which persists under the "sound" key and toggles the AudioManager
 * object. Time.timeScale is the shared pause switch: Start and Pause set it to 0, while the
 * countdown's end and UnPause set it to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    public GameObject cameraSide;
    public GameObject cameraTop;
    public GameObject AudioManager;
    public Sprite SoundOnBtn;
    public Sprite SoundOffBtn;
    public int scores;
    public int currentZombieCount = 0;
    public int eated = 0;
    public Text scores_text;
    public Text currentZombieCount_text;
    public Text eated_text;

    public GameObject interfaceCanvas;
    public GameObject pauseCanvas;
    public GameObject gameOverCanvas;

    public Text startCounter;
    /// <summary>
    /// The highest zombie and eaten counts seen this session; these, not the current values, are
    /// saved and shown at game over.
    /// </summary>
    private int maxZombieCount;
    private int maxEated;
    /// <summary>
    /// Countdown seconds; it ticks down past 0, which shows "Go!", and play begins once it goes
    /// below 0.
    /// </summary>
    private int startTime = 3;
    // Start is called before the first frame update
    private void Awake()
    {
        // With no saved "sound" key, the scene's own AudioManager state and button sprite are
        // kept.
        if(PlayerPrefs.HasKey("sound"))
        {
            if(PlayerPrefs.GetInt("sound") == 0)
            {
                AudioManager.SetActive(false);
                pauseCanvas.transform.Find("Button_sounds").GetComponent<Image>().sprite = SoundOffBtn;
            }
            else
            {
                AudioManager.SetActive(true);
                pauseCanvas.transform.Find("Button_sounds").GetComponent<Image>().sprite = SoundOnBtn;
            }
        }
        
    }
    void Start()
    {
        // Time is frozen during the countdown; DevCount waits on real time so it still advances.
        Time.timeScale = 0;
        StartCount();
    }

    private void StartCount()
    {
        // StartCount and DevCount call each other once per second: with startTime 3 the screen
        // shows 2, 1 and "Go!" a second apart, then one second later startTime reaches -1 and play
        // begins.
        if(startTime >= 0)
        {
            StartCoroutine(DevCount());
        }
        else
        {
            Time.timeScale = 1;
            if(AudioManager)
            {
                AudioManager.GetComponent<AudioManager>().StartGame();
            }
            // Removes the whole countdown panel, the counter text's parent.
            Destroy(startCounter.gameObject.transform.parent.gameObject);
            if (interfaceCanvas)
            {
                interfaceCanvas.SetActive(true);
            }
        }

        
    }

    IEnumerator DevCount()
    {
        // Polls realtimeSinceStartup because WaitForSeconds uses scaled time and would not finish
        // while timeScale is 0.
        for (float t = Time.realtimeSinceStartup + 1; Time.realtimeSinceStartup < t; )
        {
            yield return 0;
        }

        startTime--;

        
        if(startTime==0)
        {
            startCounter.text = "Go!";
            startCounter.fontSize = 100;
        }
        else
        {
            startCounter.text = startTime.ToString();
        }

        // The bell rings on every tick, including the last one, which starts play.
        if(AudioManager)
        {
            AudioManager.GetComponent<AudioManager>().Bell();
        }
        
        StartCount();
    }
    // Update is called once per frame
    void Update()
    {
        // Escape pauses only when neither the game over text nor the start text exists in the
        // scene.
        if(Input.GetKeyDown(KeyCode.Escape) && !GameObject.Find("GameOverText") && !GameObject.Find("StartText") )
        {
            Pause();
        }
        if(Input.GetKeyDown(KeyCode.C))
        {
            ChangeCamera();
        }
    }

    public void ChangeCamera()
    {
        if(AudioManager)
        {
            AudioManager.GetComponent<AudioManager>().Click();
        }

        if(cameraSide.activeSelf)
        {
            cameraSide.SetActive(false);
            cameraTop.SetActive(true);
        }
        else
        {
            cameraSide.SetActive(true);
            cameraTop.SetActive(false);
        }
    }

    /// <summary>
    /// Multiplies the base score by the current zombie count when that count is nonzero: 10 points
    /// with 3 zombies adds 30. Returns the amount added so callers can display it.
    /// </summary>
    public int AddScores(int score)
    {
        if(currentZombieCount!=0)
        {
            score = currentZombieCount * score;
        }
        scores += score;
        scores_text.text = scores.ToString();
        return score;
    }


    /// <summary>
    /// Adds cnt to the zombie count, updates its label if one is assigned and raises the session
    /// maximum.
    /// </summary>
    public void SetZombiesCount(int cnt)
    {
        currentZombieCount+=cnt;
        if(currentZombieCount_text)
        {
            currentZombieCount_text.text = currentZombieCount.ToString();
        }

        if(maxZombieCount < currentZombieCount)
        {
            maxZombieCount = currentZombieCount;
        }
    }

    /// <summary>
    /// Same pattern as SetZombiesCount, applied to the eaten count and its maximum.
    /// </summary>
    public void SetEated(int cnt)
    {
        eated+=cnt;
        if(eated_text)
        {
            eated_text.text = eated.ToString();
        }

        if(maxEated < eated)
        {
            maxEated = eated;
        }
    }

    

    /// <summary>
    /// Keeps per-scene best values: each key is written only when it is missing or lower than this
    /// session's value, so a worse run never overwrites a record. Other scene names save nothing
    /// but still fill and show the game over canvas.
    /// </summary>
    public void SaveData()
    {
        // The day scene uses plain keys, and the night scene uses the same keys with a _night
        // suffix.
        if(Application.loadedLevelName == "Game_day")
        {
            if(PlayerPrefs.HasKey("scores"))
            {
                if(PlayerPrefs.GetInt("scores") < scores)
                {
                    PlayerPrefs.SetInt("scores", scores);
                }
            }
            else
            {
                PlayerPrefs.SetInt("scores", scores);
            }
            
            if(PlayerPrefs.HasKey("zcount"))
            {
                if(PlayerPrefs.GetInt("zcount") < maxZombieCount)
                {
                    PlayerPrefs.SetInt("zcount", maxZombieCount);
                }
            }
            else
            {
                PlayerPrefs.SetInt("zcount", maxZombieCount);
            }

            if(PlayerPrefs.HasKey("eated"))
            {
                if(PlayerPrefs.GetInt("eated") < maxEated)
                {
                    PlayerPrefs.SetInt("eated", maxEated);
                }
            }
            else
            {
                PlayerPrefs.SetInt("eated", maxEated);
            }
        }
        else if(Application.loadedLevelName == "Game_night")
        {
            if(PlayerPrefs.HasKey("scores_night"))
            {
                if(PlayerPrefs.GetInt("scores_night") < scores)
                {
                    PlayerPrefs.SetInt("scores_night", scores);
                }
            }
            else
            {
                PlayerPrefs.SetInt("scores_night", scores);
            }
            if(PlayerPrefs.HasKey("zcount_night"))
            {
                if(PlayerPrefs.GetInt("zcount_night") < maxZombieCount)
                {
                    PlayerPrefs.SetInt("zcount_night", maxZombieCount);
                }
            }
            else
            {
                PlayerPrefs.SetInt("zcount_night", maxZombieCount);
            }

            if(PlayerPrefs.HasKey("eated_night"))
            {
                if(PlayerPrefs.GetInt("eated_night") < maxEated)
                {
                    PlayerPrefs.SetInt("eated_night", maxEated);
                }
            }
            else
            {
                PlayerPrefs.SetInt("eated_night", maxEated);
            }
        }
        // The score label shows the final total, while the eaten and zombie labels show the
        // session maxima.
        gameOverCanvas.transform.Find("scores").GetComponent<Text>().text = scores.ToString();
        gameOverCanvas.transform.Find("eated").GetComponent<Text>().text = maxEated.ToString();
        gameOverCanvas.transform.Find("zombie").GetComponent<Text>().text = maxZombieCount.ToString();

        gameOverCanvas.SetActive(true);
    }

    
    public void Pause()
    {
        // Freezing time halts deltaTime-based movement until UnPause sets it back to 1.
        Time.timeScale = 0;

        if(AudioManager)
        {
            AudioManager.GetComponent<AudioManager>().Click();
        }

        if (interfaceCanvas)
        {
            interfaceCanvas.SetActive(false);
        }

        if (pauseCanvas)
        {
            pauseCanvas.SetActive(true);
        }
    }
    public void UnPause()
    {
        Time.timeScale = 1;
        if(AudioManager)
        {
            AudioManager.GetComponent<AudioManager>().Click();
        }
        if (interfaceCanvas)
        {
            interfaceCanvas.SetActive(true);
        }

        if (pauseCanvas)
        {
            pauseCanvas.SetActive(false);
        }
    }

    public void GoToMenu()
    {
        if(AudioManager)
        {
            AudioManager.GetComponent<AudioManager>().Click();
        }
        Application.LoadLevel("Menu");
    }

    public void PlayAgain()
    {
        if(AudioManager)
        {
            AudioManager.GetComponent<AudioManager>().Click();
        }
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void EnableDisableSounds()
    {
        if(AudioManager)
        {
            AudioManager.GetComponent<AudioManager>().Click();
        }
        // Flips the saved flag between 0 and 1 and matches the button sprite and the AudioManager
        // object to it; with no saved flag, sound is switched off and saved as 0 without changing
        // the sprite.
        if(PlayerPrefs.HasKey("sound"))
        {
            if(PlayerPrefs.GetInt("sound") == 0)
            {
                PlayerPrefs.SetInt("sound", 1);
                pauseCanvas.transform.Find("Button_sounds").GetComponent<Image>().sprite = SoundOnBtn;
                AudioManager.SetActive(true);
            }
            else
            {
                PlayerPrefs.SetInt("sound", 0);
                pauseCanvas.transform.Find("Button_sounds").GetComponent<Image>().sprite = SoundOffBtn;
                AudioManager.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            AudioManager.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the privacy policy page in the system browser.
    /// </summary>
    public void Policy()
    {
        Application.OpenURL("https://policy.example/privacy");
    }
}
