/*
 * Checks the chapter screen, scene 2. The tests cover which level buttons are locked for a saved
 * CompletedLevels value, how selecting a level recolours the buttons, and how play, load, back and
 * Escape move between scenes. Locked reads each level's lock object in list order, so index 0 is
 * the first level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectionTests : Play
{
    private static LevelSelectionManager Selection => Find<LevelSelectionManager>();

    private static bool[] Locked => Selection.levels.Select(l => l.locked.activeSelf).ToArray();

    [Fact]
    public void ChaptersUnlocksTheCompletedLevelsAndTheNextOne()
    {
        PlayerPrefs.SetInt("CompletedLevels", 3);
        Type("MainMenuManager.Chapters");
        Assert.Equal(2, Host.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("GameStarted"));
        // Three completed levels leave the first four open, counting the next one to play, and
        // lock the other six.
        Assert.Equal(new[] { false, false, false, false, true, true, true, true, true, true }, Locked);

        PlayerPrefs.SetInt("CompletedLevels", 10);
        Type("LevelSelectionManager.BackToMainMenu", "MainMenuManager.Chapters");
        // With all ten levels completed, nothing is locked.
        Assert.All(Locked, Assert.False);
    }

    [Fact]
    public void SelectingPlayingLoadingAndTheWaysBack()
    {
        Type("MainMenuManager.Chapters", "LevelSelectionManager.LevelSelected 3", "LevelSelectionManager.LevelSelected 2");
        LevelColors colors = Selection.levelColor;
        // Selecting 3 and then 2 leaves only the second button selected, so each selection
        // replaces the one before it.
        Assert.Equal(new[] { colors.unselected, colors.selected, colors.unselected },
            Selection.levels.Take(3).Select(l => l.levelText.effectColor));
        Assert.True(Selection.playButton.activeSelf);
        Type("LevelSelectionManager.GoToGamePlay");
        Assert.Equal(3, Host.Scene);
        Assert.True(LevelShown(2));

        Type("GameManager.LoadMainMenu", "MainMenuManager.Chapters", "LevelSelectionManager.BackToMainMenu");
        Assert.Equal(1, Host.Scene);
        // Escape on the chapter screen returns to the main menu, scene 1.
        Type("MainMenuManager.Chapters", "key Escape");
        Assert.Equal(1, Host.Scene);

        // While the loading image shows, Escape does not leave the chapter scene.
        Type("MainMenuManager.Chapters", "LevelSelectionManager.LoadGamePlay", "key Escape");
        Assert.True(Selection.loadingImage.activeSelf);
        Assert.Equal(2, Host.Scene);
    }
}
