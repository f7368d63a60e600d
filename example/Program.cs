// The start: plays the Unity player's part. It builds the game's three scenes in code from the real
// classes, each object blank and named after the field it fills, registers them with the engine
// stand-in, loads the main menu and passes typed lines on as button presses, key presses and waits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // The loop ends at the end of input, or once Application.Quit has cleared Host.Running.
        while (Host.Running && (line = Console.ReadLine()) != null)
        {
            // A blank line would leave Type with no words[0], so it is skipped.
            if (line.Trim().Length == 0)
            {
                continue;
            }
            // Parse failures throw straight to the handler in Main, but an exception inside a
            // pressed method reaches it wrapped by MethodInfo.Invoke, so the handler prints the
            // inner exception's message.
            try
            {
                Type(line);
            }
            catch (Exception e)
            {
                // Unity logs a script's exception and plays on
                Console.WriteLine("exception: " + (e.InnerException ?? e).Message);
            }
        }
    }

    //Registers the scenes under their build indexes and loads the main menu, as a launch does
    public static void Start()
    {
        // Reset first, so a second call starts from no objects, no timers and time 0.
        Host.Reset();
        Host.RegisterScene(1, BuildMainMenu);
        Host.RegisterScene(2, BuildLevelSelection);
        Host.RegisterScene(3, BuildGamePlay);
        // This only records the index; the menu is built, woken and started at the end of the
        // frame on the next line, before the first typed line is read.
        SceneManager.LoadScene(1);
        Host.Frame();
    }

    //Carries out one typed line, then lets one frame run
    public static void Type(string line)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "key")
        {
            // The word must match a KeyCode member exactly, as in "key Escape"; Input.GetKeyDown
            // sees the press only during the frame run at the end of this method.
            Host.Press(Enum.Parse<KeyCode>(words[1]));
        }
        else if (words[0] == "wait")
        {
            // Invariant culture keeps "0.5" readable under any locale; Host.Run gives
            // Math.Ceiling(0.5 / (1/64)) = 32 frames, and the frame at the end of this method adds
            // one more.
            Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else
        {
            Press(words);
        }
        // This frame makes a pressed key visible to Update, runs due Invokes, and carries out any
        // scene load that a pressed method asked for.
        Host.Frame();
    }

    //A button press: Class.Method, with an int or a bool argument if one is given
    private static void Press(string[] words)
    {
        // "A.B" splits into class A and method B; a word without exactly one dot is reported as
        // missing.
        string[] names = words[0].Split('.');
        // The first behaviour with that short type name, in creation order; behaviours on hidden
        // objects count too.
        MonoBehaviour target = Host.Behaviours.FirstOrDefault(b => b.GetType().Name == names[0]);
        if (target == null || names.Length != 2)
        {
            Console.WriteLine("no " + names[0] + " in this scene");
            return;
        }
        // Each further word becomes a bool if it reads as true or false, else an int, so "A.B 3
        // true" passes {3, true}; any other word makes int.Parse throw.
        object[] args = words.Skip(1).Select(w => bool.TryParse(w, out bool flag) ? flag : (object)int.Parse(w)).ToArray();
        // Overloads are told apart only by name and argument count; the first match is taken.
        MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == args.Length);
        if (method == null)
        {
            Console.WriteLine("no " + words[0] + " that takes " + args.Length + " argument(s)");
            return;
        }
        method.Invoke(target, args);
    }

    //A blank object named after the field it fills, under a parent if one is given
    private static GameObject Blank(string name, bool shown = true, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        // Scene builders run while Host suppresses printing and Awake, so hiding here prints
        // nothing; Awake comes once the build ends, and only for active objects.
        gameObject.SetActive(shown);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    /// <summary>
    /// A new root object holding one T; passing false for shown holds back its Awake and Start
    /// until it is shown.
    /// </summary>
    private static T Add<T>(string name, bool shown = true) where T : Component, new()
    {
        return Blank(name, shown).AddComponent<T>();
    }

    /// <summary>
    /// Many&lt;Image&gt;("qualityTicks", 3) makes qualityTicks[0] to qualityTicks[2], one Image
    /// each, in array order.
    /// </summary>
    private static T[] Many<T>(string field, int count) where T : Component, new()
    {
        return Enumerable.Range(0, count).Select(i => Add<T>(field + "[" + i + "]")).ToArray();
    }

    //Build index 1
    private static void BuildMainMenu()
    {
        // Host runs Awake, Start and Update in the order objects are made, so this order is also
        // their call order.
        MainMenuManager menu = Add<MainMenuManager>("MainMenuManager");
        menu.exitPanel = Blank("exitPanel", false);
        menu.infoPanel = Blank("infoPanel", false);
        menu.rateUsPanel = Blank("rateUsPanel", false);
        menu.optionsPanel = Blank("optionsPanel", false);
        menu.warningPanel = Blank("warningPanel", false);
        menu.qualityTicks = Many<Image>("qualityTicks", 3);
        menu.qualityReference = Many<RawImage>("qualityReference", 3);
        menu.resoltionTicks = Many<Image>("resoltionTicks", 3);
        menu.volumeImages = Many<Image>("volumeImages", 2);
        menu.removeAdsButton = Blank("removeAdsButton");
        menu.chaptersButton = Add<Button>("chaptersButton");
        menu.buttonClick = Add<AudioSource>("buttonClick");
        menu.audioListner = Blank("audioListner");

        // AdsManager keeps its object through later loads, so the one made here is still there in
        // scenes 2 and 3.
        AdsManager ads = Add<AdsManager>("AdsManager");
        ads.rateUsLink = "https://play.google.com/store/apps/details?id=example.studio";
        ads.moreAppsLink = "https://play.google.com/store/apps/dev?id=example.studio";
    }

    //Build index 2
    private static void BuildLevelSelection()
    {
        LevelSelectionManager selection = Add<LevelSelectionManager>("LevelSelectionManager");
        selection.levels = Enumerable.Range(0, 10).Select(i => new Levels
        {
            locked = Blank("levels[" + i + "].locked"),
            levelText = Add<Outline>("levels[" + i + "].levelText")
        }).ToArray();
        selection.levelColor = new LevelColors { unselected = new Color(1f, 1f, 1f, 1f), selected = new Color(1f, 0.8f, 0f, 1f) };
        selection.loadingImage = Blank("loadingImage", false);
        selection.playButton = Blank("playButton", false);
        selection.buttonClick = Add<AudioSource>("buttonClick");
        selection.audioListner = Blank("audioListner");
    }

    //Build index 3
    private static void BuildGamePlay()
    {
        // The same player object goes to GameConstants.playerCharacter and
        // ObjectivesManager.player.
        GameObject player = Blank("player");
        player.AddComponent<Rigidbody>();
        Add<GameConstants>("GameConstants").playerCharacter = player;

        // One SoundManager is shared by LevelManager, GameManager and ObjectivesManager.
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.buttonClick = Add<AudioSource>("buttonClick");
        sound.gamePlaySound = Add<AudioSource>("gamePlaySound");
        sound.levelCompleteSound = Add<AudioSource>("levelCompleteSound");
        sound.levelFailedSound = Add<AudioSource>("levelFailedSound");

        ControlsManager controls = Add<ControlsManager>("ControlsManager");
        controls.pauseButton = Blank("pauseButton");
        controls.playerContols = Blank("playerContols");
        controls.objectiveDialogue = Blank("objectiveDialogue", false);
        controls.currentObjectiveDialogue = Blank("currentObjectiveDialogue", false);
        controls.mapButton = Blank("mapButton", false);
        controls.map = Blank("map", false);
        controls.actionButton = Blank("actionButton", false);
        controls.actionButtonFile = Blank("actionButtonFile", false);
        // Both are children of the hidden map, so floorMap[0], though active itself, stays hidden
        // until the map is shown.
        controls.floorMap = new[] { Blank("floorMap[0]", true, controls.map), Blank("floorMap[1]", false, controls.map) };

        LevelManager levelManager = Add<LevelManager>("LevelManager");
        levelManager.soundManager = sound;
        levelManager.rateUsPanal = Blank("rateUsPanal", false);
        levelManager.leveCompletePanal = Blank("leveCompletePanal", false);
        levelManager.leveFailedPanal = Blank("leveFailedPanal", false);
        levelManager.nextLevelImage = Blank("nextLevelImage", false);
        levelManager.gameOverPanel = Blank("gameOverPanel", false);

        GameManager gameManager = Add<GameManager>("GameManager");
        gameManager.pausePanel = Blank("pausePanel", false);
        gameManager.soundManager = sound;
        gameManager.controlsManager = controls;

        ObjectivesManager objectives = Add<ObjectivesManager>("ObjectivesManager");
        objectives.player = player;
        objectives.playerCam = Blank("playerCam");
        objectives.controlsManager = controls;
        objectives.levelManager = levelManager;
        objectives.soundManager = sound;
        objectives.interior = Add<Interior>("interior", false);
        objectives.fader = Add<Fading>("fader", false);
        // The step of each LevelN method that calls ObjectivesCompleted
        int[] completingSteps = { 0, 9, 6, 6, 6, 6, 7, 6, 6, 6, 11 };
        // Eleven entries, index 0 to 10, each carrying its step in levelObjectives.
        objectives.levelObjects = completingSteps.Select(step => new LevelObject { levelObjectives = step }).ToArray();
        for (int level = 0; level < completingSteps.Length; level++)
        {
            // Each hidden Level object sits under the ObjectivesManager's object; its eight shown
            // children appear once it is shown.
            GameObject levelObject = Blank("Level" + level, false, objectives.gameObject);
            for (int child = 0; child < 8; child++)
            {
                Blank("Level" + level + " child " + child, true, levelObject);
            }
            // Only the first child gets a place: Level3's is (30, 0, 5).
            levelObject.transform.GetChild(0).position = new Vector3(10f * level, 0f, 5f);
        }
    }
}
