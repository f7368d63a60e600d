/*
 * Drives the end-of-level screens of the gameplay scene: level complete, level failed, game over
 * and the rate-us prompt. Completion and failure each stop the gameplay music, play their own
 * sound and freeze the game by setting Time.timeScale to 0. Each then shows a panel, tells
 * AdsManager the current screen, requests an ad and, on iOS or Android, logs a stat with the level
 * number. The instance is looked up in the scene on first access, so a scene without a
 * LevelManager gives null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public SoundManager soundManager;
    public GameObject rateUsPanal;
    public GameObject leveCompletePanal;
    public GameObject leveFailedPanal;

    public GameObject nextLevelImage;

    public GameObject gameOverPanel;

    private static LevelManager _instance;

    public static LevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelManager>();
            }

            return _instance;
        }
    }

    //Disable the rate us panel when player clicks on maybe later button
    public void DisableRateUsPanal(bool playButtonSound)
    {
        rateUsPanal.SetActive(false);
        // Closing the rate-us prompt leads straight into the normal completion screen. The static
        // flag then records for the rest of the run that the prompt was shown.
        LevelCompleteAction();
        if (playButtonSound)
        {
            soundManager.playButtonSound();
        }
        GameConstants.rateUsPanelShowed = true;

    }

    //Enable the rate us panel
    public void EnableRateUsPanal()
    {
        rateUsPanal.SetActive(true);
        soundManager.StopGamePlaySound();
        soundManager.PlayLevelCompleteSound();
        Time.timeScale = 0f;
    }

    public void LevelComplete()
    {
        // The method is called by name through Invoke, so renaming LevelCompleteAction is not
        // caught at compile time.
        Invoke("LevelCompleteAction", 0f);
    }

    public void GameOver()
    {
        // Shows the game-over panel, which HideGameOver hides again on a revive.
        gameOverPanel.SetActive(true);
    }

    public void HideGameOver()
    {
        gameOverPanel.SetActive(false);
    }

    private void LevelCompleteAction()
    {
        soundManager.StopGamePlaySound();
        soundManager.PlayLevelCompleteSound();
        Time.timeScale = 0f;

        // Level 10 shows nextLevelImage in place of the usual complete panel.
        if (GameConstants.selectedLevel == 10)
        {
            nextLevelImage.SetActive(true);
        }
        else
        {
            leveCompletePanal.SetActive(true);
        }

        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.LevelComplete;
            AdsManager.Instance.ShowAdd(3);
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowStat("Level Completed " + GameConstants.selectedLevel);
            }
        }
    }

    //Enable level failed panel
    public void LevelFailed()
    {
        // Uses the same by-name Invoke as LevelComplete, so LevelFailedAction must keep its name.
        Invoke("LevelFailedAction", 0f);
    }

    //Level Failed actions
    private void LevelFailedAction()
    {
        soundManager.StopGamePlaySound();
        soundManager.PlayLevelFailedSound();
        Time.timeScale = 0f;
        leveFailedPanal.SetActive(true);
        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.LevelFailed;
            AdsManager.Instance.ShowAdd(4);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (AdsManager.Instance)
            {
                AdsManager.Instance.ShowStat("Level Failed " + GameConstants.selectedLevel);
            }
        }
    }
}
