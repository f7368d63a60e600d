/*
 * Drives the gameplay scene by sending scripted lines through Type and checks panels,
 * Time.timeScale, the objective counter and saved PlayerPrefs after each step. Each test begins
 * from the first-run state the Play constructor sets up, and most reach a level through
 * StartLevel, which saves the level minus one as completed and presses Continue. Controls and
 * Levels look up the first matching behaviour on every access, so after a restart or scene load
 * they reflect whatever Host.Behaviours holds at that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
    private static ControlsManager Controls => Find<ControlsManager>();
    private static LevelManager Levels => Find<LevelManager>();

    //Level 1 from step 1 to its end, each outside step pressed; opening the map counts once
    private static void PlayLevelOne()
    {
        Type("wait 2", "ObjectivesManager.UpdateObjectiveCounter", "ObjectivesManager.UpdateObjectiveCounter");
        Assert.True(Controls.mapButton.activeSelf);
        Type("ControlsManager.UnHideMap", "ControlsManager.HideMap", "ControlsManager.UnHideMap");
        // The opening wait alone raises the counter to 1, as the restart test shows. The two
        // updates bring it to 3, and the map adds the fourth however often it is opened.
        Assert.Equal(4, ObjectivesManager.objectiveCounter);
        // Two more objectives, then the wait lets the level finish so the complete panel can show.
        Type("ObjectivesManager.UpdateObjectiveCounter", "ObjectivesManager.UpdateObjectiveCounter", "wait 6");
    }

    [Fact]
    public void LevelOnePlayedThroughRaisesTheSavedProgressAndNeverLowersIt()
    {
        Type("MainMenuManager.NewGame");
        // New Game from first-run data starts level 1 with no objectives counted.
        Assert.Equal(0, ObjectivesManager.objectiveCounter);
        PlayLevelOne();
        Assert.True(Levels.leveCompletePanal.activeSelf);
        // The complete panel stops time, and finishing level 1 saves a progress of 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("CompletedLevels"));

        // Saving a progress above the level just finished checks that replaying level 1 keeps 5
        // and does not write 1 over it.
        PlayerPrefs.SetInt("CompletedLevels", 5);
        Type("GameManager.Restart");
        PlayLevelOne();
        Assert.True(Levels.leveCompletePanal.activeSelf);
        Assert.Equal(5, PlayerPrefs.GetInt("CompletedLevels"));
    }

    [Fact]
    public void LevelTenEndsOnTheNextLevelImage()
    {
        // StartLevel saves 9 completed levels, so Continue opens level 10.
        StartLevel(10);
        Type("wait 2", "ObjectivesManager.UpdateObjectiveCounter", "ObjectivesManager.UpdateObjectiveCounter",
            "ObjectivesManager.UpdateObjectiveCounter", "wait 7", "ObjectivesManager.UpdateObjectiveCounter",
            "ObjectivesManager.UpdateObjectiveCounter", "wait 6");
        // The last level ends on the next-level image instead of the complete panel and saves a
        // progress of 10.
        Assert.True(Levels.nextLevelImage.activeSelf);
        Assert.False(Levels.leveCompletePanal.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("CompletedLevels"));
    }

    [Fact]
    public void MapOpensClosesAndSwitchesFloors()
    {
        StartLevel(2);
        Type("ControlsManager.UnHideMap", "ControlsManager.ToggleMap");
        Assert.True(Controls.map.activeSelf);
        // Play resets GameConstants.floorNo to 0 before each test. From that start, the first
        // toggle shows the second floor map, and the next toggle swaps back.
        Assert.Equal((false, true), (Controls.floorMap[0].activeSelf, Controls.floorMap[1].activeSelf));
        Type("ControlsManager.ToggleMap");
        Assert.Equal((true, false), (Controls.floorMap[0].activeSelf, Controls.floorMap[1].activeSelf));
        Type("ControlsManager.HideMap");
        Assert.False(Controls.map.activeSelf);
        // In level 2, opening the map counts no objective.
        Assert.Equal(0, ObjectivesManager.objectiveCounter);
    }

    [Fact]
    public void PauseAndResume()
    {
        StartLevel(2);
        Type("GameManager.Pause");
        Assert.True(Find<GameManager>().pausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Pausing also stops the gameplay sound.
        Assert.False(Find<SoundManager>().gamePlaySound.isPlaying);
        Type("GameManager.Resume");
        Assert.False(Find<GameManager>().pausePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Even with the tutorial marked completed, a pause followed by a resume leaves time
        // running.
        GameConstants.tutorialCompleted = true;
        Type("GameManager.Pause", "GameManager.Resume");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartNextLevelAndMainMenuLoadTheirScenes()
    {
        StartLevel(2);
        Type("wait 2", "GameManager.Pause", "GameManager.RestartForPause");
        // RestartForPause from a paused game resets the counter to 0 and sets time back to 1. The
        // wait that follows counts one objective again.
        Assert.Equal((0, 1f), (ObjectivesManager.objectiveCounter, Time.timeScale));
        Type("wait 2");
        Assert.Equal(1, ObjectivesManager.objectiveCounter);
        Type("GameManager.hookNextLevel");
        // The next-level hook shows level 3 with the counter reset.
        Assert.True(LevelShown(3));
        Assert.Equal(0, ObjectivesManager.objectiveCounter);
        Type("GameManager.LoadMainMenuForPause");
        Assert.Equal(1, Host.Scene);
        // Back on the menu, exactly one AdsManager exists.
        Assert.Single(Host.Behaviours.OfType<AdsManager>());
    }

    [Fact]
    public void GameOverOffersOneReviveAtTheSpawnPointThenFails()
    {
        StartLevel(3);
        Type("wait 2", "ObjectivesManager.GameOver");
        Assert.True(Levels.gameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // The player is moved away first so the revive can be seen placing it at (30, 1, 5).
        Find<ObjectivesManager>().player.transform.position = new Vector3(0f, -50f, 0f);
        Type("ObjectivesManager.ShowRewardedVideoToGetReward 0");
        Assert.False(Levels.gameOverPanel.activeSelf);
        Assert.Equal(new Vector3(30f, 1f, 5f), Find<ObjectivesManager>().player.transform.position);
        Assert.True(Controls.playerContols.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // With the single revive used, a second game over goes straight to the failed panel.
        Type("ObjectivesManager.GameOver");
        Assert.True(Levels.leveFailedPanal.activeSelf);
        Assert.False(Levels.gameOverPanel.activeSelf);

        // A restart gives the revive offer back.
        Type("GameManager.Restart", "ObjectivesManager.GameOver");
        Assert.True(Levels.gameOverPanel.activeSelf);
    }

    [Fact]
    public void LevelFailsButNotOnceItIsComplete()
    {
        StartLevel(2);
        Type("ObjectivesManager.MakeLevelFail");
        Assert.True(Levels.leveFailedPanal.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        Type("GameManager.Restart");
        // Setting levelFailed directly makes the check show the failed panel, hide the pause
        // button and stop time.
        ObjectivesManager.levelFailed = true;
        Type("ObjectivesManager.CheckForLevelFailed");
        Assert.True(Levels.leveFailedPanal.activeSelf);
        Assert.False(Controls.pauseButton.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // The objectives finish before MakeLevelFail runs, so the failure call leaves the complete
        // panel showing instead of the failed one.
        Type("GameManager.Restart", "wait 2", "ObjectivesManager.UpdateObjectiveCounter", "ObjectivesManager.UpdateObjectiveCounter",
            "wait 3", "ObjectivesManager.UpdateObjectiveCounter", "wait 2", "ObjectivesManager.MakeLevelFail", "wait 1");
        Assert.False(Levels.leveFailedPanal.activeSelf);
        Assert.True(Levels.leveCompletePanal.activeSelf);
    }

    [Fact]
    public void RateUsAtALevelsEnd()
    {
        StartLevel(2);
        Type("LevelManager.EnableRateUsPanal");
        Assert.True(Levels.rateUsPanal.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Closing the rate panel with true moves on to the complete panel.
        Type("LevelManager.DisableRateUsPanal true");
        Assert.False(Levels.rateUsPanal.activeSelf);
        Assert.True(Levels.leveCompletePanal.activeSelf);
        Type("GameManager.hookLoadRateUs");
        // The hook prints "opened " followed by the rate link to the console, where the captured
        // text in seen picks it up.
        Assert.Contains("opened " + AdsManager.Instance.rateUsLink, seen.ToString());
    }
}
