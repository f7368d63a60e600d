using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Class for level to be locked, unlocked, text color changes
[System.Serializable]
public class Levels
{
    public GameObject locked;
    public Outline levelText;

    //Make the specific level unlocked
    public void MakeUnlocked()
    {
        locked.SetActive(false);
    }

    //Set the text color for new level when clicked
    public void SetTextColor(Color color)
    {
        levelText.effectColor = color;
    }
}

//Colors for Level, different colors are used when level is selected and unselcted
[System.Serializable]
public class LevelColors
{
    public Color unselected;
    public Color selected;
}

/// <summary>
/// Level-selection screen. levels is indexed from 0 and level numbers start at 1, so level n is
/// levels[n - 1].
/// </summary>
public class LevelSelectionManager : MonoBehaviour
{
    //Buttons click sound
    public AudioSource buttonClick;
    public GameObject loadingImage;
    public GameObject audioListner;
    public GameObject playButton;

    //Levles list
    public Levels[] levels;

    public bool unlockLevelsHere = false;
    public int unlockedLevelsAre = 1;

    //All colors
    public LevelColors levelColor;

    private int lastSelectedLevel;
    private bool levelLocked;
    private bool levelBeingLoad;
    private int index;

    //Button click sound
    public void PlayButtonSound()
    {
        buttonClick.Play();
    }

    //Unlock the completed levels and set up the selection screen
    void Start()
    {
        if (unlockLevelsHere)
        {
            // When enabled, this overwrites saved progress with unlockedLevelsAre on every visit
            // to the screen.
            PlayerPrefs.SetInt(GameConstants.completedLevels, unlockedLevelsAre);
        }
        lastSelectedLevel = 1;

        // Number of completed levels; 0 when the key has never been saved.
        index = PlayerPrefs.GetInt(GameConstants.completedLevels);

        // The level after the last completed one is also opened: 3 completed unlocks levels[0..3],
        // i.e. levels 1 to 4. With all 10 completed only levels[0..9] exist, so the loop stops
        // below index.
        if (index != 10)
        {
            for (int i = 0; i <= index; i++)
            {
                levels[i].MakeUnlocked();
            }
        }
        else
        {
            for (int i = 0; i < index; i++)
            {
                levels[i].MakeUnlocked();
            }
        }

        SetVolume();
        // Matches lastSelectedLevel, so pressing play without picking a level starts level 1.
        GameConstants.selectedLevel = 1;

        if (AdsManager.Instance)
        {
            AdsManager.Instance.screen = CurrentScreen.LevelSelection;
            AdsManager.Instance.ShowAdd(2);
            AdsManager.Instance.ShowStat("Selection Scene");
        }


    }

    private void SetVolume()
    {
        // 0 mutes and any other value plays sound; a missing key reads as 0 and mutes.
        if (PlayerPrefs.GetInt(GameConstants.volume) == 0)
        {
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.volume = 1f;
        }
    }

    //Go back to main menu if user presses the exit button (esc key)
    void Update()
    {
        // Once a gameplay load has begun, Escape no longer returns to the menu.
        if (Input.GetKeyDown(KeyCode.Escape) && !levelBeingLoad)
        {
            buttonClick.Play();
            Application.LoadLevel(1);
        }

    }

    //Go back to main menu
    public void BackToMainMenu()
    {
        buttonClick.Play();
        SceneManager.LoadSceneAsync(1);
    }

    //Load the gameplay scene
    public void GoToGamePlay()
    {
        buttonClick.Play();
        levelBeingLoad = true;
        SceneManager.LoadScene(3);
    }

    public void LoadGamePlay()
    {
        buttonClick.Play();
        loadingImage.SetActive(true);
        // Only shows the loading image and hides the banner; no scene is loaded here.
        levelBeingLoad = true;

        if (AdsManager.Instance)
        {
            AdsManager.Instance.HideBanner();
        }

    }

    //Highlight the selected level and remember it
    public void LevelSelected(int levelIndex)
    {
        buttonClick.Play();
        playButton.SetActive(true);
        // The previous highlight is cleared before the new one is set. levelIndex is 1-based and
        // must be within 1..levels.Length, e.g. 4 highlights levels[3].
        levels[lastSelectedLevel - 1].SetTextColor(levelColor.unselected);
        levels[levelIndex - 1].SetTextColor(levelColor.selected);
        GameConstants.selectedLevel = levelIndex;
        lastSelectedLevel = GameConstants.selectedLevel;
        playButton.SetActive(true);
    }

}
