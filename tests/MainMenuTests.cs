/*
 * Checks the main menu, scene 1. The tests cover the defaults saved on first run, how saved
 * quality and volume apply on a later start, the options, sound, exit, info and rate-us panels,
 * the links they open, and how New Game and Continue pick a level. Opened links and applied
 * settings are read back from the console text captured in seen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
    private static MainMenuManager Menu => Find<MainMenuManager>();

    [Fact]
    public void FirstRunSavesTheDefaultsAndLaterRunsApplyTheSavedQualityAndSound()
    {
        // First run saves zero progress, quality and resolution, and volume 1, and ticks only the
        // first quality option.
        Assert.Equal(0, PlayerPrefs.GetInt("CompletedLevels"));
        Assert.Equal(0, PlayerPrefs.GetInt("QualityLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("ResolutionLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        Assert.Equal(new[] { true, false, false }, Menu.qualityTicks.Select(t => t.enabled));
        Assert.Equal(1f, AudioListener.volume);

        PlayerPrefs.SetInt("QualityLevel", 2);
        PlayerPrefs.SetInt("Volume", 0);
        // Calling Program.Start again on the changed values acts as a later launch. It applies
        // quality 2, printed as "quality 2", and volume 0 mutes the listener.
        Program.Start();
        Assert.Equal(new[] { false, false, true }, Menu.qualityReference.Select(t => t.enabled));
        Assert.Contains("quality 2", seen.ToString());
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Menu.volumeImages[0].enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Volume"));
    }

    [Fact]
    public void OptionsTickAndSaveTheChosenQualityAndResolution()
    {
        Type("MainMenuManager.ShowOptionsPanel");
        Assert.True(Menu.optionsPanel.activeSelf);
        Type("MainMenuManager.SetQuality 1", "MainMenuManager.SetResolution 2");
        Assert.Equal(new[] { false, true, false }, Menu.qualityTicks.Select(t => t.enabled));
        Assert.Equal(new[] { false, false, true }, Menu.resoltionTicks.Select(t => t.enabled));
        Assert.Equal(1, PlayerPrefs.GetInt("QualityLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("ResolutionLevel"));
        Type("MainMenuManager.HideOptionsPanel");
        Assert.False(Menu.optionsPanel.activeSelf);
    }

    [Fact]
    public void ToggleVolumeMutesAndUnmutes()
    {
        Type("MainMenuManager.ToggleVolume");
        // One toggle saves volume 0, silences the listener and swaps the enabled volume image. The
        // second toggle restores all four.
        Assert.Equal((0, 0f, true, false), (PlayerPrefs.GetInt("Volume"), AudioListener.volume, Menu.volumeImages[0].enabled, Menu.volumeImages[1].enabled));
        Type("MainMenuManager.ToggleVolume");
        Assert.Equal((1, 1f, false, true), (PlayerPrefs.GetInt("Volume"), AudioListener.volume, Menu.volumeImages[0].enabled, Menu.volumeImages[1].enabled));
    }

    [Fact]
    public void EscapeAndTheExitPanel()
    {
        // Escape on the main menu opens the exit panel.
        Type("key Escape");
        Assert.True(Menu.exitPanel.activeSelf);
        Type("MainMenuManager.HideExitPanel");
        Assert.False(Menu.exitPanel.activeSelf);
        Type("MainMenuManager.ShowExitPanel");
        // Showing the exit panel also marks the ads screen as Exit.
        Assert.Equal(CurrentScreen.Exit, AdsManager.Instance.screen);
        Type("MainMenuManager.ExitGame");
        Assert.False(Menu.exitPanel.activeSelf);
        // ExitGame closes the panel and stops the host.
        Assert.False(Host.Running);
    }

    [Fact]
    public void InfoAndRateUsPanelsAndTheLinks()
    {
        Type("MainMenuManager.ShowInfoPanel");
        Assert.True(Menu.infoPanel.activeSelf);
        // RateUs also closes the exit panel that was just shown.
        Type("MainMenuManager.HideInfoPanel", "MainMenuManager.ShowExitPanel", "MainMenuManager.RateUs");
        Assert.False(Menu.infoPanel.activeSelf);
        Assert.False(Menu.exitPanel.activeSelf);
        Type("MainMenuManager.ShowRateUsPanel", "MainMenuManager.MoreApps", "MainMenuManager.OpenFacebookLink",
            "MainMenuManager.OpenGoogleLink", "MainMenuManager.OpenYoutubeLink");
        // Each "opened " line is cut after its seven-character prefix and trimmed, giving the
        // links in press order. RateUs and ShowRateUsPanel both open the rate link.
        string[] opened = seen.ToString().Split('\n').Where(l => l.StartsWith("opened ")).ToArray();
        Assert.Equal(new[] { AdsManager.Instance.rateUsLink, AdsManager.Instance.rateUsLink, AdsManager.Instance.moreAppsLink,
            "https://www.facebook.com/example.studio", "https://plus.google.com/example.studio",
            "https://www.youtube.com/channel/example.studio" }, opened.Select(l => l.Substring(7).Trim()));
    }

    [Fact]
    public void NewGameStartsLevelOneAndWarnsOnceAGameIsStarted()
    {
        Type("MainMenuManager.NewGame");
        Assert.Equal(3, Host.Scene);
        // On first-run data, New Game goes straight to level 1 in scene 3.
        Assert.True(LevelShown(1));

        Type("GameManager.LoadMainMenu", "MainMenuManager.Chapters", "LevelSelectionManager.BackToMainMenu");
        PlayerPrefs.SetInt("CompletedLevels", 4);
        // With progress saved, New Game stays on the menu and shows a warning. Accepting it clears
        // CompletedLevels and GameStarted, then starts level 1.
        Type("MainMenuManager.NewGame");
        Assert.Equal(1, Host.Scene);
        Assert.True(Menu.warningPanel.activeSelf);
        Type("MainMenuManager.AcceptNewGameWarning");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("CompletedLevels"), PlayerPrefs.GetInt("GameStarted")));
        Assert.Equal(3, Host.Scene);
        Assert.True(LevelShown(1));
        Assert.Equal(1, GameConstants.selectedLevel);
    }

    [Fact]
    public void ContinueStartsTheLevelAfterTheLastCompleted()
    {
        // StartLevel saves 3 completed levels, so Continue opens level 4.
        StartLevel(4);
        Assert.Equal(3, Host.Scene);
        Assert.True(LevelShown(4));

        Type("GameManager.LoadMainMenu");
        PlayerPrefs.SetInt("CompletedLevels", 10);
        // With all ten completed, Continue still opens level 10.
        Type("MainMenuManager.Continue");
        Assert.True(LevelShown(10));
        Assert.Equal(10, GameConstants.selectedLevel);
    }

    [Fact]
    public void UnknownClassOrMethodIsSaidAndPlayGoesOn()
    {
        // An unknown class or method is printed as a message, and the following line still runs.
        Type("Nobody.Press", "MainMenuManager.Nothing", "MainMenuManager.ShowInfoPanel");
        Assert.Contains("no Nobody in this scene", seen.ToString());
        Assert.Contains("no MainMenuManager.Nothing", seen.ToString());
        Assert.True(Menu.infoPanel.activeSelf);
    }
}
