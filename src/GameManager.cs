using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause and level-end button handlers for the gameplay scene. Build index 1 is loaded as the main
/// menu and 3 as gameplay.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static bool levelFailed = true;
    public GameObject pausePanel;
    public SoundManager soundManager;
    public ControlsManager controlsManager;

    //Game manager initialization, so it can be accessed in every script
    private static GameManager _instance;
    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                // Lazy lookup in the loaded scenes, not kept across loads; returns null when no
                // GameManager is present.
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    //Load main menu button
    public void LoadMainMenu()
    {
        soundManager.playButtonSound();
        SceneManager.LoadScene(1);
    }

    //Load main menu when player clicks on main menu button in pause panel
    public void LoadMainMenuForPause()
    {
        soundManager.playButtonSound();
        SceneManager.LoadScene(1);
    }

    //Pause the game
    public void Pause()
    {
        // A time scale of 0 stops scaled-time updates and physics behind the pause panel while UI
        // input keeps working.
        Time.timeScale = 0f;
        soundManager.playButtonSound();
        soundManager.StopGamePlaySound();
        pausePanel.SetActive(true);

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (!AdsManager.Instance.RewardedVideoAvaible(0) && AdsManager.Instance.InterstitialAvaible(5))
            {
            }
        }

        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.LevelPaused;
        }
    }

    //Resume the game
    public void Resume()
    {
        // Pause set the time scale to 0, so it is set back to 1 whatever the tutorial flag says.
        Time.timeScale = 1f;
        soundManager.playButtonSound();
        soundManager.PlayGamePlaySound();
        pausePanel.SetActive(false);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.GamePlay;
        }
    }

    //Restart Button
    public void RestartForPause()
    {
        Time.timeScale = 1f;
        soundManager.playButtonSound();
        // LoadScene finishes on a later frame, so the ad and stat calls below still run from this
        // scene.
        SceneManager.LoadScene(3);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.ShowAdd(5);
            AdsManager.Instance.ShowStat("Level Restarted" + GameConstants.selectedLevel);
        }

    }

    public void Restart()
    {
        Time.timeScale = 1f;
        soundManager.playButtonSound();
        SceneManager.LoadScene(3);
    }

    //Opens up the play store for rate us
    public void hookLoadRateUs()
    {
        soundManager.playButtonSound();
        if (AdsManager.Instance)
        {
            AdsManager.Instance.OpenRateUsLink();
        }
    }

    //Load next level button
    public void hookNextLevel()
    {
        soundManager.playButtonSound();
        Time.timeScale = 1f;
        // No upper bound is applied here; level 10 shows nextLevelImage in place of the complete
        // panel.
        GameConstants.selectedLevel += 1;
        SceneManager.LoadScene(3);
    }

}
