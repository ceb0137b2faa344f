/*
 * Builds the game's scenes in code. Register maps "Menu", "Game_day" and "Game_night" to builder
 * methods, and both game names share Game, which differs only by the night flag. Small helpers
 * create named objects with components, and each builder wires fields and button listeners
 * straight onto the scripts, so it lays out the hierarchy and connects it in one pass. Menu first
 * fills an inactive Prefabs holder? No: Game does that, filling an inactive Prefabs holder with
 * templates and then building the live objects that point at them. Menu collects every
 * translatable label in the static translated list and ends by giving a copy to the
 * LocalizationManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The scenes of the game, built in code as Unity's editor would have saved them; sprites and clips are blank placeholders.
public static class Scenes
{
    /// <summary>
    /// Every Text made by Translated is added here. Menu clears the list at its start and copies it
    /// with ToArray into LocalizationManager.textForTranslate at its end, so the array holds only
    /// that build's labels, in the order they were made.
    /// </summary>
    static readonly List<Text> translated = new List<Text>();

    /// <summary>
    /// Both game scene names run Game and differ only in the night flag, so day and night share one
    /// layout apart from the graves.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("Game_day", () => Game(false));
        SceneManager.Register("Game_night", () => Game(true));
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are world coordinates and not offsets
    /// from the parent. With the defaults, an object made under a parent at (0, 40, 0) sits at
    /// world height 0, not 40.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// The text defaults to "0", so score and count labels show zero until something fills them.
    /// Translated passes an empty string instead.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "0")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The label argument is a translation id and not display text. It becomes the name of a child
    /// Text that starts empty and is queued in translated. A null label leaves the button with only
    /// its Image.
    /// </summary>
    static Button Button(string name, Transform parent, Action click, string label = null)
    {
        GameObject obj = Make(name, parent);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        button.onClick.AddListener(click);
        if (label != null)
        {
            Translated(label, obj.transform);
        }
        return button;
    }

    static Text Translated(string id, Transform parent)
    {
        Text text = Label(id, parent, "");
        translated.Add(text);
        return text;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Panels start inactive unless asked otherwise, which leaves everything built under them
    /// inactive in the hierarchy too. MenuPanel is the only caller that passes true.
    /// </summary>
    static GameObject Panel(string name, Transform parent = null, bool active = false)
    {
        GameObject panel = Make(name, parent);
        panel.SetActive(active);
        return panel;
    }

    static void Menu()
    {
        // Without this, loading the menu a second time would keep the earlier build's Text objects
        // in the list and pass them on with the new ones.
        translated.Clear();
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<CanvasResizer>();
        MainActions actions = Make("MainActions").AddComponent<MainActions>();
        LocalizationManager language = Make("LocalizationManager").AddComponent<LocalizationManager>();
        actions.music = Make("Music");
        actions.music.AddComponent<AudioSource>();
        Make("Camera", null, 0, 5, -10).AddComponent<CameraActions>();
        GameObject zombie = Make("Zombie", null, -5, 0, 5);
        zombie.transform.rotation = Quaternion.Euler(0, 90, 0);
        zombie.AddComponent<Animation>();
        zombie.AddComponent<AnimationActions>().moveSpeed = 0.05f;

        actions.click = Clip("click");
        actions.SoundOnBtn = Sprite("sound_on");
        actions.SoundOffBtn = Sprite("sound_off");
        Button("sounds", canvas.transform, actions.EnableDisableSounds);
        // The chained assignment gives this button's Image and language.eng_act the same Sprite,
        // while Russian gets language.rus. The menu therefore opens with English drawn as the
        // active language, and eng and rus_act are only stored on the manager.
        Button("eng", canvas.transform, language.SetLangEng).GetComponent<Image>().sprite = language.eng_act = Sprite("eng_act");
        Button("rus", canvas.transform, language.SetLangRus).GetComponent<Image>().sprite = language.rus = Sprite("rus");
        language.eng = Sprite("eng");
        language.rus_act = Sprite("rus_act");

        Transform menu = Panel("MenuPanel", canvas.transform, true).transform;
        actions.menuCanvas = menu.gameObject;
        actions.scores = Label("scores", menu);
        actions.zombieCount = Label("zcount", menu);
        actions.eated = Label("eated", menu);
        actions.scores_night = Label("scores_night", menu);
        actions.zombieCount_night = Label("zcount_night", menu);
        actions.eated_night = Label("eated_night", menu);
        Button("play", menu, actions.ShowLevelSelect, "play_text");
        Button("options", menu, actions.ShowOptions, "options_text");
        Button("policy", menu, actions.Policy, "policy_text");
        Button("exit", menu, actions.Exit, "exit_text");

        Transform levels = Panel("LevelPanel", canvas.transform).transform;
        actions.levelSelectCanvas = levels.gameObject;
        Button("day", levels, actions.GameDay, "day_text");
        actions.gameNightButton = Button("night", levels, actions.GameNight, "night_text");
        actions.gameNightButton.interactable = false;
        Translated("night_block_text", actions.gameNightButton.transform);
        Translated("select_text", levels);
        // These labels come after every button label, so textForTranslate runs play_text,
        // options_text, policy_text, exit_text, day_text, night_text, night_block_text,
        // select_text, and then these five in this order.
        foreach (string id in new[] { "day_records", "night_records", "score_label", "zombie_label", "eated_label" })
        {
            Translated(id, menu);
        }
        // The file is read from the folder of the running program, not the working folder.
        // File.ReadAllText throws if Localization.xml is missing, which stops the build before
        // textForTranslate is set.
        language.asset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Localization.xml")));
        language.textForTranslate = translated.ToArray();
    }

    // Prefabs live under an inactive holder, where neither the frames nor Find see them.
    static Transform Prefab(string name, Transform holder)
    {
        return Make(name, holder).transform;
    }

    /// <summary>
    /// The innermost Make runs first, so the result is the chain Scene_Root, then Main__Hips_, then
    /// LowerBack under root. Each name is a child of the one before it.
    /// </summary>
    static void Bones(Transform root)
    {
        Make("LowerBack", Make("Main__Hips_", Make("Scene_Root", root).transform).transform);
    }

    static void Game(bool night)
    {
        Transform prefabs = Panel("Prefabs").transform;
        // One Blood template is shared: it is the human's DieParticles and the tailExplode of both
        // the ragdoll and the zombie's Tail.
        Transform blood = Prefab("Blood", prefabs);
        Transform explosion = Prefab("Explosion", prefabs);

        Transform popup = Prefab("ScorePopup", prefabs);
        popup.gameObject.AddComponent<ScoreAnimation>();
        Label("popup", popup, "");

        Transform human = Prefab("Human", prefabs);
        human.gameObject.AddComponent<CharacterController>();
        human.gameObject.AddComponent<Animation>();
        Food food = human.gameObject.AddComponent<Food>();
        food.DieParticles = blood;
        food.ScoreScreen = popup;
        human.gameObject.AddComponent<MoveFood>();

        Transform bomb = Prefab("Bomb", prefabs);
        bomb.gameObject.AddComponent<Collider>();
        bomb.gameObject.AddComponent<Stoper>().DieParticles = explosion;

        // The ragdoll is built before the zombie because the zombie's Tail needs a reference to
        // it. Both get the same bone chain from Bones.
        Transform ragdoll = Prefab("Ragdoll", prefabs);
        Bones(ragdoll);
        ragdoll.gameObject.AddComponent<tailRagdollControll>().tailExplode = blood;

        Transform zombie = Prefab("Zombie", prefabs);
        Bones(zombie);
        zombie.gameObject.AddComponent<Collider>();
        zombie.gameObject.AddComponent<Animation>();
        Tail tail = zombie.gameObject.AddComponent<Tail>();
        tail.tailExplode = blood;
        tail.ragdoll = ragdoll;

        GameObject mainObject = Make("Main");
        Main main = mainObject.AddComponent<Main>();
        Generator generator = mainObject.AddComponent<Generator>();
        generator.Foods = new[] { human };
        generator.stopers = new[] { bomb };
        generator.zone = new Vector4(20, -20, 20, -20);

        main.AudioManager = Make("AudioManager");
        main.AudioManager.AddComponent<AudioSource>();
        AudioManager audio = main.AudioManager.AddComponent<AudioManager>();
        audio.bell = Clip("bell");
        audio.startGame = Clip("start");
        audio.click = Clip("click");
        audio.foodDie = Clip("food_die");
        audio.poof = Clip("poof");
        audio.bombSound = Clip("bomb");
        audio.zombieDie = Clip("zombie_die");
        audio.blood = Clip("blood");
        audio.gameOver = Clip("game_over");
        main.SoundOnBtn = Sprite("sound_on");
        main.SoundOffBtn = Sprite("sound_off");
        // Only the side camera starts active. The top camera is made by Panel, so it starts
        // inactive, and its height of 40 is set afterwards because Panel places objects at the
        // origin.
        main.cameraSide = Make("CameraSide", null, 0, 10, -20);
        main.cameraTop = Panel("CameraTop");
        main.cameraTop.transform.position = new Vector3(0, 40, 0);

        // The whole in-game interface, joystick included, starts inactive and carries the
        // interface tag. The pause and game-over panels below also start inactive.
        main.interfaceCanvas = Panel("Interface");
        main.interfaceCanvas.tag = "interface";
        Transform ui = main.interfaceCanvas.transform;
        main.scores_text = Label("score_text", ui);
        main.currentZombieCount_text = Label("zombie_text", ui);
        main.eated_text = Label("eated_text", ui);
        Button("pause", ui, main.Pause);
        Button("camera", ui, main.ChangeCamera);
        Joystick joystick = Make("Joystick", ui, 200, 200).AddComponent<Joystick>();

        main.pauseCanvas = Panel("PauseCanvas");
        Button("resume", main.pauseCanvas.transform, main.UnPause);
        Button("Button_sounds", main.pauseCanvas.transform, main.EnableDisableSounds);
        Button("menu", main.pauseCanvas.transform, main.GoToMenu);
        Button("policy", main.pauseCanvas.transform, main.Policy);

        main.gameOverCanvas = Panel("GameOverCanvas");
        Transform over = main.gameOverCanvas.transform;
        Label("GameOverText", over, "Game over");
        Label("scores", over);
        Label("eated", over);
        Label("zombie", over);
        Button("again", over, main.PlayAgain);
        Button("menu", over, main.GoToMenu);
        main.startCounter = Label("counter", Make("StartText").transform, "3");

        Control head = Make("Head").AddComponent<Control>();
        head.gameObject.AddComponent<CharacterController>();
        head.rotationSpeed = 180;
        head.tailPrefab = zombie;
        head.headExplode = Prefab("HeadExplosion", prefabs);
        head.joystick = joystick;

        // Four walls centred 25 units from the origin, each 52 long and 1 thick, enclose the
        // arena. Each wall spans -26 to 26 along its length, so the ends overlap at the corners.
        Wall(0, 25, 52, 1);
        Wall(0, -25, 52, 1);
        Wall(25, 0, 1, 52);
        Wall(-25, 0, 1, 52);
        if (night)
        {
            Transform poof = Prefab("Poof", prefabs);
            Grave(0, 12, poof);
            Grave(-12, -8, poof);
            Grave(14, -4, poof);
        }
    }

    static void Wall(float x, float z, float width, float depth)
    {
        GameObject wall = Make("Wall", null, x, 0, z);
        wall.tag = "wall";
        wall.AddComponent<Collider>().size = new Vector3(width, 4, depth);
    }

    static void Grave(float x, float z, Transform poof)
    {
        // Like the human template, a grave carries Food, here with poof as its DieParticles
        // instead of blood, plus MoveGrave and the grave tag.
        GameObject grave = Make("Grave", null, x, 0, z);
        grave.tag = "grave";
        grave.AddComponent<Collider>();
        grave.AddComponent<Food>().DieParticles = poof;
        grave.AddComponent<MoveGrave>();
    }
}
