/*
 * Runs the main menu scene. On start it writes default PlayerPrefs for completed levels, quality,
 * resolution and volume when they are missing, applies the saved quality and volume, and reports
 * the menu to AdsManager. Button handlers open and close the panels, change quality, resolution
 * and sound, and load scenes by build index: 2 for Chapters and 3 for gameplay. NewGame,
 * AcceptNewGameWarning and Continue differ only in how they set GameConstants.selectedLevel and
 * the saved progress before loading gameplay. Every AdsManager call is guarded by a check that the
 * instance exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public Button chaptersButton;
    public GameObject exitPanel;
    public GameObject infoPanel;
    public GameObject rateUsPanel;
    public GameObject optionsPanel;
    public GameObject warningPanel;

    public Image[] qualityTicks;
    public RawImage[] qualityReference;
    public Image[] resoltionTicks;
    public GameObject removeAdsButton;

    //Button click sound
    public AudioSource buttonClick;
    public GameObject audioListner;
    public Image[] volumeImages;

    //Remember if the ads were removed
    void Awake()
    {
        // Awake runs before Start, so the static adsRemoved flag is already set when Start decides
        // whether to hide the remove-ads button.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            GameConstants.adsRemoved = true;
        }
    }

    public void ButtonClick()
    {
        buttonClick.Play();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitPanel();
        }
    }

    void Start()
    {
        Time.timeScale = 1f;

        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            removeAdsButton.SetActive(false);
        }

        if (GameConstants.adsRemoved)
        {
            removeAdsButton.SetActive(false);
        }

        // MainMenuAdd and MainMenuAddShowdOnce are static, so this ad request happens at most once
        // per run, however often the menu scene is reloaded.
        if (GameConstants.MainMenuAdd && !GameConstants.MainMenuAddShowdOnce)
        {
            GameConstants.MainMenuAddShowdOnce = true;

            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowAdd(0);
            }
        }

        // Defaults are written only for missing keys, so saved choices survive. The resolution
        // default is stored but not applied here; only SetResolution changes the screen.
        if (!PlayerPrefs.HasKey(GameConstants.completedLevels))
        {
            PlayerPrefs.SetInt(GameConstants.completedLevels, 0);
        }
        if (!PlayerPrefs.HasKey(GameConstants.qualityLevel))
        {
            PlayerPrefs.SetInt(GameConstants.qualityLevel, 0);
        }
        if (!PlayerPrefs.HasKey(GameConstants.resolutionLevel))
        {
            PlayerPrefs.SetInt(GameConstants.resolutionLevel, 0);
        }
        if (!PlayerPrefs.HasKey(GameConstants.volume))
        {
            PlayerPrefs.SetInt(GameConstants.volume, 1);
        }
        SetQuality(PlayerPrefs.GetInt(GameConstants.qualityLevel));
        SetVolume();

        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.MainMenu;
            AdsManager.Instance.ShowStat("Main Menu");
            AdsManager.Instance.ShowBanner(0);
        }

    }

    //Hides and shows options pannel
    public void HideOptionsPanel()
    {
        buttonClick.Play();
        optionsPanel.SetActive(false);
    }

    public void ShowOptionsPanel()
    {
        buttonClick.Play();
        optionsPanel.SetActive(true);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowStat("Options");
        }
    }

    //Change game quality
    public void SetQuality(int quality)
    {
        DisableQualityTicks();
        // Indices 0 to 2 map directly to Unity quality levels, and the second argument applies
        // expensive changes such as anti-aliasing at once. Any other value skips the switch but
        // still indexes the tick arrays before the choice is saved, and those arrays throw if the
        // index is out of range.
        switch (quality)
        {
            case 0:
                QualitySettings.SetQualityLevel(0, true);
                break;
            case 1:
                QualitySettings.SetQualityLevel(1, true);
                break;

            case 2:
                QualitySettings.SetQualityLevel(2, true);
                break;
        }
        qualityTicks[quality].enabled = true;
        qualityReference[quality].enabled = true;
        PlayerPrefs.SetInt(GameConstants.qualityLevel, quality);
    }

    //CHnage game resolution
    public void SetResolution(int resolution)
    {
        DisableResolutionTicks();
        // Choice 0 is 854x480, 1 is 1024x600 and 2 is 1280x800, all full screen at a 60 Hz refresh
        // rate. The index is saved under the resolution key afterwards.
        switch (resolution)
        {
            case 0:
                Screen.SetResolution(854, 480, true, 60);
                break;
            case 1:
                Screen.SetResolution(1024, 600, true, 60);
                break;
            case 2:
                Screen.SetResolution(1280, 800, true, 60);
                break;

        }
        resoltionTicks[resolution].enabled = true;
        PlayerPrefs.SetInt(GameConstants.resolutionLevel, resolution);

    }

    //disable quality ticks
    private void DisableQualityTicks()
    {
        for (int i = 0; i < qualityTicks.Length; i++)
        {
            qualityTicks[i].enabled = false;
            // qualityReference is indexed up to the length of qualityTicks, so it needs at least
            // as many entries.
            qualityReference[i].enabled = false;
        }
    }

    private void DisableResolutionTicks()
    {
        for (int i = 0; i < resoltionTicks.Length; i++)
        {
            resoltionTicks[i].enabled = false;
        }
    }

    //ON or Off sound
    private void SetVolume()
    {
        // A saved 0 means muted. volumeImages[0] is the muted icon and volumeImages[1] the
        // sound-on icon, and exactly one of them is enabled.
        if (PlayerPrefs.GetInt(GameConstants.volume) == 0)
        {
            AudioListener.volume = 0f;
            volumeImages[0].enabled = true;
            volumeImages[1].enabled = false;
        }
        else
        {
            AudioListener.volume = 1f;
            volumeImages[0].enabled = false;
            volumeImages[1].enabled = true;
        }
    }

    //Toggle between sound on and off
    public void ToggleVolume()
    {
        buttonClick.Play();
        // Any saved value other than 0 counts as sound on and is flipped to 0. A 0 is flipped to
        // 1, and the change is written to PlayerPrefs at once.
        if (PlayerPrefs.GetInt(GameConstants.volume) == 0)
        {
            PlayerPrefs.SetInt(GameConstants.volume, 1);
            AudioListener.volume = 1f;
            volumeImages[0].enabled = false;
            volumeImages[1].enabled = true;
        }
        else
        {
            PlayerPrefs.SetInt(GameConstants.volume, 0);
            AudioListener.volume = 0f;
            volumeImages[0].enabled = true;
            volumeImages[1].enabled = false;
        }
    }

    //Hide and show exit pannel
    public void HideExitPanel()
    {
        buttonClick.Play();
        exitPanel.SetActive(false);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.MainMenu;
        }
    }

    public void ShowExitPanel()
    {
        buttonClick.Play();
        exitPanel.SetActive(true);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.Exit;
            // Opening the exit panel also records the Exit screen for AdsManager, which
            // HideExitPanel sets back to MainMenu.
            AdsManager.Instance.ShowAdd(1);
            AdsManager.Instance.ShowStat("Exit");
        }
    }

    //Hide and Show Info Panel, it tells us what to do when user starts playing game for the first time
    public void HideInfoPanel()
    {
        buttonClick.Play();
        infoPanel.SetActive(false);
    }

    public void ShowInfoPanel()
    {
        GameConstants.infoPanalShowed = true;
        infoPanel.SetActive(true);
    }

    //Hide or show warning panel when player try to start new game and player
    //has already saved a game
    public void HideWarningPanel()
    {
        buttonClick.Play();
        warningPanel.SetActive(false);
    }

    public void ShowWarningPanel()
    {
        warningPanel.SetActive(true);
    }

    //Hide or show to rate us panel when user clicked on New game
    public void HideRateUsPanel()
    {
        buttonClick.Play();
        rateUsPanel.SetActive(false);
    }

    public void ShowRateUsPanel()
    {
        buttonClick.Play();

        // Leaves rateUsPanel as it is: it plays the click, asks AdsManager to open the rate link,
        // then logs a stat.
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OpenRateUsLink();
        }
        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowStat("Main Menu Rate Us");
        }
    }

    //Exit the game
    public void ExitGame()
    {
        buttonClick.Play();
        exitPanel.SetActive(false);
        // Application.Quit has no effect in the Unity editor, so this only closes built players.
        Application.Quit();

    }

    /*************  After clicking on an option in the main menu ******************/

    //New Game button in main menu
    public void NewGame()
    {
        buttonClick.Play();

        // A saved gameStarted of 1 sends the player to the warning path; otherwise play starts at
        // level 1.
        if (PlayerPrefs.GetInt(GameConstants.gameStarted) == 1)
        {
            // gameStarted becomes 1 only through Chapters, so a player who has opened the chapter
            // screen must confirm before progress is reset.
            ShowWarningPanel();
        }
        else
        {
            GameConstants.selectedLevel = 1;
            LoadGamePlay();
            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowStat("New Game");
            }
        }
    }

    //When player click yes on warning pannal when starting new game
    public void AcceptNewGameWarning()
    {
        buttonClick.Play();
        HideWarningPanel();
        // Both progress keys are cleared before loading, so the next NewGame goes straight to
        // level 1 without a warning.
        PlayerPrefs.SetInt(GameConstants.gameStarted, 0);
        // With no completed levels saved, level selection afterwards unlocks only level 1.
        PlayerPrefs.SetInt(GameConstants.completedLevels, 0);
        GameConstants.selectedLevel = 1;

        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAdd(0);
            AdsManager.Instance.ShowStat("New Game");
        }

        LoadGamePlay();
    }

    private void LoadGamePlay()
    {
        // Build index 3 is the gameplay scene, the same index that the gameplay restart and
        // next-level buttons reload.
        SceneManager.LoadScene(3);
    }

    //Load continue version of game
    public void Continue()
    {
        // Resumes at the level after the last completed one: 4 completed gives selectedLevel 5,
        // while 10 completed replays level 10. A saved value above 10 leaves selectedLevel as it
        // was.
        if (PlayerPrefs.GetInt(GameConstants.completedLevels) < 10)
        {
            GameConstants.selectedLevel = PlayerPrefs.GetInt(GameConstants.completedLevels) + 1;
        }
        else if (PlayerPrefs.GetInt(GameConstants.completedLevels) == 10)
        {
            GameConstants.selectedLevel = PlayerPrefs.GetInt(GameConstants.completedLevels);
        }

        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAdd(0);
            AdsManager.Instance.ShowStat("Continue");
        }
        LoadGamePlay();
    }

    public void MoreApps()
    {
        buttonClick.Play();
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OpenMoreAppsLink();
        }
    }

    //Rate Us button in rate us panel, opens google play
    public void RateUs()
    {
        buttonClick.Play();
        rateUsPanel.SetActive(false);
        exitPanel.SetActive(false);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OpenRateUsLink();
        }
    }

    public void Chapters()
    {
        buttonClick.Play();
        // Marks the game as started before loading scene 2, which is what later makes NewGame show
        // the warning.
        PlayerPrefs.SetInt(GameConstants.gameStarted, 1);
        SceneManager.LoadScene(2);
    }

    /// <summary>
    /// These three handlers each open a fixed social page through Application.OpenURL and play no
    /// click sound, unlike most menu buttons.
    /// </summary>
    public void OpenFacebookLink()
    {
        Application.OpenURL("https://www.facebook.com/example.studio");
    }

    public void OpenGoogleLink()
    {
        Application.OpenURL("https://plus.google.com/example.studio");
    }

    public void OpenYoutubeLink()
    {
        Application.OpenURL("https://www.youtube.com/channel/example.studio");
    }
}
