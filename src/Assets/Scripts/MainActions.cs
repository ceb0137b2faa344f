/*
 * Runs the main menu. Before the first frame it restores the saved sound setting, fills the day
 * and night score labels from PlayerPrefs, and answers button callbacks for loading scenes,
 * switching between the menu and level-select canvases, quitting and toggling sound. GameSound is
 * the shared flag: ClickSound reads it, and EnableDisableSounds flips it and writes it to the
 * "sound" key so that Awake can restore it on the next launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainActions : MonoBehaviour {

	public float clickVolume = 1;
    public bool GameSound = true;
	public AudioClip click;
    public Sprite SoundOnBtn;
    public Sprite SoundOffBtn;
    public GameObject music;
    public Text scores;
    public Text zombieCount;
    public Text eated;
    public Text scores_night;
    public Text zombieCount_night;
    public Text eated_night;
    public GameObject menuCanvas;
    public GameObject levelSelectCanvas;
    public Button gameNightButton;


    /// <summary>
    /// A missing "sound" key counts as on and is saved as 1, so later launches take the first
    /// branch. Each branch expects a "Canvas/sounds" object with an Image in the scene.
    /// </summary>
    void Awake()
	{
        if (PlayerPrefs.HasKey("sound"))
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                GameSound = false;
                music.SetActive(false);
                GameObject.Find("Canvas/sounds").GetComponent<Image>().sprite = SoundOffBtn;
            }
            else
            {
                GameSound = true;
                music.SetActive(true);
                GameObject.Find("Canvas/sounds").GetComponent<Image>().sprite = SoundOnBtn;
            }
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            GameSound = true;
            music.SetActive(true);
            GameObject.Find("Canvas/sounds").GetComponent<Image>().sprite = SoundOnBtn;
        }
	}


    void Start()
    {
        // When a key is absent, its label keeps the text set in the editor.
        if (PlayerPrefs.HasKey("scores"))
        {
            int _scores = PlayerPrefs.GetInt("scores");
            // Night mode unlocks once the saved day score reaches 5000. For example, 4999 leaves
            // the button as set in the editor, while 5000 enables it and hides its lock text.
            if(_scores >= 5000)
            {
                gameNightButton.interactable = true;
                gameNightButton.transform.Find("night_block_text").gameObject.SetActive(false);
            }
            scores.text = _scores.ToString();
        }

        if (PlayerPrefs.HasKey("zcount"))
        {
            zombieCount.text = PlayerPrefs.GetInt("zcount").ToString();
        }
        if (PlayerPrefs.HasKey("eated"))
        {
            eated.text = PlayerPrefs.GetInt("eated").ToString();
        }
        if (PlayerPrefs.HasKey("scores_night"))
        {
            scores_night.text = PlayerPrefs.GetInt("scores_night").ToString();
        }
        if (PlayerPrefs.HasKey("zcount_night"))
        {
            zombieCount_night.text = PlayerPrefs.GetInt("zcount_night").ToString();
        }
        if (PlayerPrefs.HasKey("eated_night"))
        {
            eated_night.text = PlayerPrefs.GetInt("eated_night").ToString();
        }
    }


    void  Update () {
		// Escape shows the menu canvas and hides level select, whichever of the two is visible.
		if (Input.GetKeyDown(KeyCode.Escape)) {
            menuCanvas.SetActive(true);
            levelSelectCanvas.SetActive(false);
        }
	}

	public void Exit () {
		ClickSound();
		Application.Quit ();
	}
	public void ShowOptions () {
		ClickSound();
	}
	public void GameDay () {
		ClickSound();
        // The scene is loaded by name, so the name must match a scene in the build.
        Application.LoadLevel("Game_day");
	}
    public void GameNight ()
    {
        ClickSound();
        Application.LoadLevel("Game_night");
    }

    public void ShowLevelSelect()
    {
        menuCanvas.SetActive(false);
        levelSelectCanvas.SetActive(true);
        ClickSound();
    }

    /// <summary>
    /// The clip plays at this object's position and only while GameSound is true.
    /// </summary>
    public void ClickSound () {
		if (GameSound==true) {
			AudioSource.PlayClipAtPoint(click, transform.position, clickVolume);
		}
	}

    /// <summary>
    /// The saved key, the button sprite, the music object and the flag change together, so the next
    /// Awake restores the same state.
    /// </summary>
    public void EnableDisableSounds () {
		if (GameSound == true) {
            PlayerPrefs.SetInt("sound", 0);
            GameObject.Find("Canvas/sounds").GetComponent<Image>().sprite = SoundOffBtn;
            music.SetActive(false);
            GameSound = false;
		} else {
            PlayerPrefs.SetInt("sound", 1);
            GameObject.Find("Canvas/sounds").GetComponent<Image>().sprite = SoundOnBtn;
            music.SetActive(true);
            GameSound = true;
		}
	}

    /// <summary>
    /// Opens the policy page outside the game.
    /// </summary>
    public void Policy ()
    {
        Application.OpenURL("https://privacy.example/policy");
    }
}
