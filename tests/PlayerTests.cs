using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

public class PlayerTests
{
    // Starts the player, types the lines, and returns what it printed, cut before each `show`.
    static string[] Play(params string[] lines)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Player.dll")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory
        };
        using Process player = Process.Start(start);
        player.StandardInput.Write(string.Join("\n", lines) + "\n");
        player.StandardInput.Close();
        string printed = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        return Regex.Split(printed, "(?=^scene \\d timeScale)", RegexOptions.Multiline);
    }

    // The line that `show` printed for the object.
    static string Line(string shown, string name)
    {
        return shown.Split('\n').FirstOrDefault(l => l.StartsWith(name + " |")) ?? "";
    }

    const string toLevel1 = "tap SelectLevel01\nwait 6";

    [Fact]
    public void J1_MainMenuStartsTheAdsAndShowsTheLocks()
    {
        string[] shown = Play("show");
        Assert.Contains("ad: StartApp splash", shown[0]);
        for (int level = 2; level <= 10; level++)
        {
            Assert.Contains("UISprite enabled=True", Line(shown[1], "l" + level));
        }
    }

    [Fact]
    public void J2_MenuPanelsOpenAndClose()
    {
        string[] shown = Play("tap PlayGameButton", "wait 1", "show", "tap BackToMainMenu", "wait 1", "show",
            "tap SettingsButton", "wait 1", "show", "tap SettingsCloseButton", "key escape", "wait 1", "show",
            "tap QuitGameNo", "wait 1", "show", "tap ExitButton", "wait 1", "show", "tap QuitGameYes", "show");
        Assert.Contains("value=1 ", Line(shown[1], "levelSelectionMenu"));
        Assert.Contains("value=0 ", Line(shown[1], "mainMenu"));
        Assert.Contains("ad: AdMob interstitial", shown[1]);
        Assert.Contains("value=1 ", Line(shown[2], "mainMenu"));
        Assert.Contains("value=1 ", Line(shown[3], "settingsPanel"));
        Assert.Contains("value=0 ", Line(shown[4], "settingsPanel"));
        Assert.Contains("value=1 ", Line(shown[4], "quitGamePanel"));
        Assert.Contains("value=0 ", Line(shown[5], "quitGamePanel"));
        Assert.Contains("ad: Vungle VUNGLE_PLACEMENT_ID", shown[5]);
        Assert.Contains("value=1 ", Line(shown[6], "quitGamePanel"));
        Assert.EndsWith("quit", shown[6].Trim());
        Assert.Equal(7, shown.Length);
    }

    [Fact]
    public void J3_SoundSliderAndQualityCarryIntoTheGame()
    {
        string[] shown = Play("slide 0.3", "tap SetQualityLow", "show", "tap SetQualityMed", "show", "tap SetQualityHigh", toLevel1, "show");
        Assert.StartsWith("scene 0 timeScale 1 volume 0.3 quality 0", shown[1]);
        Assert.StartsWith("scene 0 timeScale 1 volume 0.3 quality 2", shown[2]);
        Assert.StartsWith("scene 2 timeScale 1 volume 0.3 quality 4", shown[3]);
    }

    [Fact]
    public void J4_AddressesArePrinted()
    {
        string printed = Play("tap MoreGamesButton", "tap RateUsButton", "tap PrivacyPolicyButton")[0];
        Assert.Contains("open https://play.google.com/store/apps/dev?id=DEVELOPER_ID", printed);
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.multilevel.classic.car.parking", printed);
        Assert.Contains("open https://privacy-policy.example/", printed);
    }

    [Fact]
    public void J5_LockedLevelDoesNothingAndLevel1Loads()
    {
        string[] shown = Play("tap SelectLevel05", "tap SelectLevel02", "show", "tap SelectLevel01", "show");
        Assert.DoesNotContain("scene 1", shown[0]);
        Assert.StartsWith("scene 0 ", shown[1]);
        Assert.Contains("levelNumber=0 ", Line(shown[1], "MainMenu"));
        Assert.Contains("levelToLoad=2 ", Line(shown[2], "LoadingScreen"));
    }

    [Fact]
    public void J6_LoadingScreenShowsAdsThenLoadsAfterFiveSeconds()
    {
        string[] shown = Play("tap SelectLevel01", "wait 4.8", "show", "wait 0.4", "show");
        Assert.Contains("ad: AdMob native banner LOADING 640x320 TOP_CENTER\nad: AdMob interstitial", shown[0]);
        Assert.StartsWith("scene 1 ", shown[1]);
        Assert.StartsWith("scene 2 ", shown[2]);
    }

    [Fact]
    public void J7_GameSwitchesOnTheChosenLevelAndRemovesTheBanner()
    {
        string[] shown = Play(toLevel1, "show");
        Assert.Contains("scene 2\nad: AdMob native banner LOADING removed", shown[0]);
        Assert.NotEqual("", Line(shown[1], "level1"));
        Assert.Equal("", Line(shown[1], "level2"));
        Assert.Contains("UISprite enabled=True", Line(shown[1], "nextLevelButton"));
    }

    [Fact]
    public void J13_InGameButtons()
    {
        string[] shown = Play(toLevel1, "tap PauseGameButton", "wait 1", "show", "tap ResumeGameButton", "key escape", "wait 1", "show",
            "tap QuitGameNoButton", "tap RestartLevel", "tap NextLevelButton", "wait 0.1", "show", "tap MainMenuButton", "wait 6", "show", "tap QuitGameYes");
        Assert.StartsWith("scene 2 timeScale 0 ", shown[1]);
        Assert.Contains("value=1 ", Line(shown[1], "pausePanel"));
        Assert.Contains("ad: Unity Ads video", shown[0]);
        Assert.StartsWith("scene 2 timeScale 0 ", shown[2]);
        Assert.Contains("value=0 ", Line(shown[2], "pausePanel"));
        Assert.Contains("value=1 ", Line(shown[2], "quitGamePanel"));
        Assert.Contains("scene 2\n", shown[2]);
        Assert.StartsWith("scene 2 timeScale 1 ", shown[3]);
        Assert.NotEqual("", Line(shown[3], "level2"));
        Assert.Contains("scene 1\n", shown[3]);
        Assert.StartsWith("scene 0 ", shown[4]);
        Assert.EndsWith("quit", shown[4].Trim());
    }

    [Fact]
    public void J14_CreditsPlayMusicAndReturnToTheMenu()
    {
        string[] shown = Play("tap CreditsButton", "wait 0.1", "show", "key escape", "show", "tap CreditsButton", "wait 21", "show");
        Assert.Contains("AudioSource isPlaying=True", Line(shown[1], "Credits"));
        Assert.StartsWith("scene 0 ", shown[2]);
        Assert.StartsWith("scene 0 ", shown[3]);
    }

    [Fact]
    public void NextLevelButtonIsHiddenOnLevel10Only()
    {
        string[] shown = Play(toLevel1, string.Concat(Enumerable.Repeat("tap NextLevelButton\n", 8)), "wait 0.1", "show", "tap NextLevelButton", "wait 0.1", "show");
        Assert.NotEqual("", Line(shown[1], "level9"));
        Assert.Contains("UISprite enabled=True", Line(shown[1], "nextLevelButton"));
        Assert.NotEqual("", Line(shown[2], "level10"));
        Assert.Contains("UISprite enabled=False", Line(shown[2], "nextLevelButton"));
    }

    [Fact]
    public void AdOrderFallsThroughToStartAppWhenNoOtherNetworkIsReady()
    {
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Scenes.Build(2)[0].GetComponent<General>().PauseGameButton();
        Assert.Equal("ad: StartApp interstitial", printed.ToString().Trim());
    }
}
