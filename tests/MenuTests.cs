/*
 * Drives the menu scenes through text commands sent to a running game session, then checks which
 * panels, buttons, scenes, saved PlayerPrefs keys and audio states result. Each test starts from a
 * fresh Session held by the base class. Tests either read the screen text that Type returns or
 * query live engine objects afterwards.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Reads the labels of every button drawn in the last GUI frame, in draw order, so assertions
    /// also check their order.
    /// </summary>
    static string[] Buttons => GUI.lastFrame.Where(d => d.kind == "button").Select(d => d.text).ToArray();

    /// <summary>
    /// Joins the names of whichever of the three panels are active, so a single expected name also
    /// proves the other two are hidden.
    /// </summary>
    static string Panels => string.Join(" ", new[] { "MainPanel", "CreditsPanel", "LevelsPanel" }.Where(On));

    [Fact]
    public void MainMenuSwitchesPanelsAndLoadsALevelAndTheLevelsMenuButtonComesBack()
    {
        Assert.Equal("MainPanel", Panels);
        Type("MainMenu.CreditsButton");
        Assert.Equal("CreditsPanel", Panels);
        Type("MainMenu.LevelsButton");
        Assert.Equal("LevelsPanel", Panels);
        Type("MainMenu.BackButton");
        Assert.Equal("MainPanel", Panels);
        // Selecting Fase2 only works from the levels panel, so the levels button is pressed first.
        Type("MainMenu.LevelsButton", "MainMenu.SelectLevelButton Fase2");
        Assert.Equal("Fase2", Application.loadedLevelName);
        Type("MenuButton.LoadMenu");
        Assert.Equal(("Menu", "MainPanel"), (Application.loadedLevelName, Panels));
    }

    [Fact]
    public void StartMenuOptionsAreSavedInputManagerTogglesAndStartLoadsItsScene()
    {
        Type("Options");
        Assert.Equal(new[] { "Sound SFX: On", "Music: On", "Input Manager", "Decrease", "Increase", "Back" }, Buttons);
        // One Decrease leaves the quality key at 2, which the next assertion reads. The two
        // Increase presses after that move it to 4.
        Type("Sound SFX: On", "Music: On", "Decrease");
        Assert.Equal(new[] { "Sound SFX: Off", "Music: Off" }, Buttons.Take(2));
        Assert.False(SoundManager.Instance.GetComponent<AudioSource>().isPlaying);
        // AlgoSalvo set to 1 marks that options have been saved at least once.
        Assert.Equal((1, 0, 0, 2), (PlayerPrefs.GetInt("AlgoSalvo"), PlayerPrefs.GetInt("SFX"), PlayerPrefs.GetInt("MusicaDeFundo"), PlayerPrefs.GetInt("Qualidade")));
        Assert.Contains("(Quality: Beautiful)", Type("Increase", "Increase"));
        Assert.Equal(4, PlayerPrefs.GetInt("Qualidade"));
        Type("Input Manager");
        // The input manager screen turns on its own GUI and leaves only Back in the menu.
        Assert.True(InputUser.Instance.enableGUI);
        Assert.Equal(new[] { "Back" }, Buttons);
        Type("Back");
        Assert.False(InputUser.Instance.enableGUI);
        Assert.Contains("Input Manager", Buttons);
        Type("Back", "Credits");
        Assert.Equal(new[] { "Back" }, Buttons);
        Type("Back", "Start");
        Assert.Equal("Fase1", Application.loadedLevelName);
    }

    [Fact]
    public void TheFadeHoldsClicksUntilTheNextScreenIsShown()
    {
        EngineHost.Click("Options");
        // Advancing 0.2 seconds without settling leaves the fade partway, so alpha is strictly
        // between 0 and 1.
        game.Play(0.2f, false);
        Assert.InRange(GUI.lastFrame[0].alpha, 0.01f, 0.99f);
        EngineHost.Click("Start");
        game.Play(0.1f, false);
        // A click made during the fade is dropped rather than queued, so no scene load is pending.
        Assert.Null(EngineHost.PendingScene);
        game.Play(Session.Ceiling);
        Assert.Equal(("Menu", 1f), (Application.loadedLevelName, GUI.lastFrame[0].alpha));
        // After settling, the options screen from the first click is showing and the game is still
        // in the menu.
        Assert.Contains("Input Manager", Buttons);
    }

    [Fact]
    public void AndroidBackKeyAsksToQuitAndQuitsOnSimOrAfterFiveSeconds()
    {
        game = new Session(RuntimePlatform.Android);
        // A German culture shows that the quit prompt text does not follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Contains("(Deseja sair do aplicativo?) [Não] [Sim]", Type("Escape"));
        // While the quit prompt is open, Start is drawn as off and pressing it loads nothing.
        Assert.Contains("[Start](off)", Type("Start"));
        Assert.Equal("Menu", Application.loadedLevelName);
        Type("Não");
        Assert.False(EngineHost.Quit);
        Assert.DoesNotContain("Sim", Buttons);
        // A wait of 4.8 seconds stays under five seconds. The extra 0.3 brings it to 5.1 and the
        // app quits.
        Type("Escape", "wait 4.8");
        Assert.False(EngineHost.Quit);
        Type("wait 0.3");
        Assert.True(EngineHost.Quit);

        game = new Session(RuntimePlatform.Android);
        Type("Escape", "Sim");
        Assert.True(EngineHost.Quit);
    }

    [Fact]
    public void InGameMenuPausesOptionsRestartAndBackToMenuAndTheGameRunsAgain()
    {
        Level("Fase1");
        Type("Escape");
        // Pausing sets the time scale to 0, and Back restores it to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "Back", "Options", "Restart", "Back to Menu" }, Buttons);
        Type("Back");
        Assert.Equal((1f, "Menu"), (Time.timeScale, Buttons.Single()));
        Type("Menu", "Options");
        // The in-game options list orders its buttons differently from the start menu and has no
        // input manager entry.
        Assert.Equal(new[] { "Back", "Sound SFX: On", "Music: On", "Decrease", "Increase" }, Buttons);
        Type("Sound SFX: On");
        Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
        Type("Back", "Restart");
        Assert.Equal(("Fase1", 1f), (Application.loadedLevelName, Time.timeScale));
        // A robot that moves after Restart shows the level runs at normal speed again.
        Main(0, "walkForward");
        Type("ActionPanel.RunButton");
        Assert.Equal(1, Robot.posY);
        Type("Menu", "Back to Menu");
        Assert.Equal(("Menu", 1f), (Application.loadedLevelName, Time.timeScale));
    }

    [Fact]
    public void SavedOptionsAreAppliedWhenTheNextSceneStarts()
    {
        PlayerPrefs.SetInt("AlgoSalvo", 1);
        PlayerPrefs.SetInt("Qualidade", 1);
        // The quality level is forced to 5 first, so reading 1 after loading proves the saved
        // value was applied.
        QualitySettings.SetQualityLevel(5);
        Level("Fase1");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.False(SoundManager.Instance.GetComponent<AudioSource>().isPlaying);
        Type("ActionPanel.CloseButton");
        Assert.Empty(SoundManager.Instance.GetComponent<AudioSource>().playedOneShots);

        // Turning both keys on and then loading the menu checks that music and sound effects come
        // back when that scene starts.
        PlayerPrefs.SetInt("MusicaDeFundo", 1);
        PlayerPrefs.SetInt("SFX", 1);
        Type("MenuButton.LoadMenu");
        Assert.True(SoundManager.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.True(SoundManager.Instance.sfxOn);
    }
}
