/*
 * Holds game state as static fields that scenes read and write, plus the string names used as
 * PlayerPrefs keys (completedLevels, qualityLevel, resolutionLevel, gameStarted, volume). Static
 * values survive scene loads for the rest of the run but are not saved. Only the PlayerPrefs
 * entries written under those key names persist between runs. The component instance in a scene
 * copies its Inspector-assigned player character into the static player field and resets the time
 * scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameConstants : MonoBehaviour
{
    //Flags to check the progress of the game at different levels

    public static string controls = "Arrow";
    public static string vehicle = "Car";
    /// <summary>
    /// Gameplay and the menus read this as the current level. Level 10 is treated as the last one
    /// by level completion and by Continue.
    /// </summary>
    public static int selectedLevel = 1;

    public static string gameMode = "Career";
    public static string dayMode = "Night";
    public static int vehicleNo = 1;

    public static string waveText = string.Empty;
    public static int toPlantBombsNo = 3;

    public static string completedLevels = "CompletedLevels";
    public static string qualityLevel = "QualityLevel";
    public static string resolutionLevel = "ResolutionLevel";
    public static string gameStarted = "GameStarted";

    public static string volume = "Volume";

    public static bool tutorialCompleted = false;
    public static bool infoPanalShowed = false;

    public static GameObject carSide;
    public static GameObject carSideCompanion;
    public static int companionNo = 0;
    public static int playerNo = 0;
    public static bool companionUsing = false;

    public static bool MainMenuAddShowdOnce = false;
    public static bool MainMenuAdd = false;

    public static int objectiveTextNo = 0;
    public static int levelFailedTextNo = 0;
    public static int levelObjectiveTextNo = 0;

    public static bool blast = false;
    public static bool plant = false;

    public static bool enemyCarHit = false;

    public static bool informationGot = false;

    public static bool carHitRobertCar = false;
    public static bool inRange = false;

    public static bool clearPlayerInRange = false;

    public static int punchCounter = 0;

    public static bool rateUsPanelShowed = false;

    public static int plantBombCounter = 0;
    public static bool getRewardChecked = false;

    public static bool adsRemoved = false;

    public static bool shouted = false;

    public static GameObject player;
    public GameObject playerCharacter;

    public static bool culpritDetected = false;
    public static bool rewardedVideo = false;

    public static int currentZombieCount = 0;
    public static int totalZombieCount = 0;

    /// <summary>
    /// Holds 0 or 1. The map toggle flips it to choose which floor map is shown.
    /// </summary>
    public static int floorNo = 0;

    void Awake()
    {

        //Keep a static reference to the player character
        if (playerCharacter != null)
        {
            player = playerCharacter;
        }
    }

    /// <summary>
    /// Time.timeScale is global and outlives scene loads. The pause, level-complete and
    /// level-failed screens leave it at 0, so each scene holding this component starts unfrozen.
    /// </summary>
    void Start()
    {
        //Set the time scale to 1 to avoid pausing
        Time.timeScale = 1f;

        if (playerCharacter != null && player == null)
        {
            player = playerCharacter;
        }
    }
}
