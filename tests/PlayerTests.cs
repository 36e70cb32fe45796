/*
 * Runs the built player as a child process, feeds it text commands such as tap, wait, key, slide,
 * enter, hit and show, and checks what it prints. Play splits the output at each show's header
 * line ("scene N timeScale …"). Element 0 holds what was printed before the first show, and
 * element k holds the k-th show plus anything printed after it up to the next header. Line picks
 * one object's row out of such a piece, and an empty result means that show printed no row for it.
 * A bare "scene N" line, without timeScale, marks a scene load and does not split.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

public class PlayerTests
{
    // Starts the player, types the lines, and returns what it printed, cut before each `show`.
    static string[] Play(params string[] lines)
    {
        // Player.dll is looked up relative to the test's output directory.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Player.dll")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory
        };
        using Process player = Process.Start(start);
        // All input is written at once, with a trailing newline so the last command is a full
        // line.
        player.StandardInput.Write(string.Join("\n", lines) + "\n");
        // Closing stdin marks the end of input, so a player that reads to the end can finish.
        player.StandardInput.Close();
        // Reading all output before WaitForExit keeps a full output pipe from stalling the child.
        string printed = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        // The lookahead keeps each header at the start of its piece, and Multiline lets ^ match at
        // every line start. With n shows printed, the array has n + 1 pieces.
        return Regex.Split(printed, "(?=^scene \\d timeScale)", RegexOptions.Multiline);
    }

    // The line that `show` printed for the object.
    static string Line(string shown, string name)
    {
        // The " |" suffix keeps level1 from matching a level10 row. No match gives "" rather than
        // null.
        return shown.Split('\n').FirstOrDefault(l => l.StartsWith(name + " |")) ?? "";
    }

    /// <summary>
    /// The loading screen switches after five seconds, so a six-second wait lands in the game
    /// scene.
    /// </summary>
    const string toLevel1 = "tap SelectLevel01\nwait 6";
    /// <summary>
    /// Level 2 is reached from level 1 through the in-game next-level button.
    /// </summary>
    const string toLevel2 = toLevel1 + "\ntap NextLevelButton\nwait 0.1";

    [Fact]
    public void MainMenuStartsTheAdsAndShowsTheLocks()
    {
        string[] shown = Play("show");
        Assert.Contains("ad: StartApp splash", shown[0]);
        for (int level = 2; level <= 10; level++)
        {
            // At start, every lock sprite from l2 to l10 is shown.
            Assert.Contains("UISprite enabled=True", Line(shown[1], "l" + level));
        }
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        string[] shown = Play("tap PlayGameButton", "wait 1", "show", "tap BackToMainMenu", "wait 1", "show",
            "tap SettingsButton", "wait 1", "show", "tap SettingsCloseButton", "key escape", "wait 1", "show",
            "tap QuitGameNo", "wait 1", "show", "tap ExitButton", "wait 1", "show", "tap QuitGameYes", "show");
        Assert.Contains("value=1 ", Line(shown[1], "levelSelectionMenu"));
        Assert.Contains("value=0 ", Line(shown[1], "mainMenu"));
        Assert.Contains("ad: AdMob interstitial", shown[1]);
        Assert.Contains("value=1 ", Line(shown[2], "mainMenu"));
        // Escape after closing settings opens the quit panel, as piece 4 shows.
        Assert.Contains("value=1 ", Line(shown[3], "settingsPanel"));
        Assert.Contains("value=0 ", Line(shown[4], "settingsPanel"));
        Assert.Contains("value=1 ", Line(shown[4], "quitGamePanel"));
        Assert.Contains("value=0 ", Line(shown[5], "quitGamePanel"));
        // QuitGameNo closes the quit panel and plays an ad.
        Assert.Contains("ad: Vungle VUNGLE_PLACEMENT_ID", shown[5]);
        Assert.Contains("value=1 ", Line(shown[6], "quitGamePanel"));
        Assert.EndsWith("quit", shown[6].Trim());
        // The last show, after QuitGameYes, never prints because the player stops at quit. That
        // leaves six printed shows plus the leading piece, seven in all.
        Assert.Equal(7, shown.Length);
    }

    [Fact]
    public void SoundSliderAndQualityCarryIntoTheGame()
    {
        string[] shown = Play("slide 0.3", "tap SetQualityLow", "show", "tap SetQualityMed", "show", "tap SetQualityHigh", toLevel1, "show");
        // Low, Med and High set quality 0, 2 and 4, and the slider's 0.3 volume still holds in
        // scene 2.
        Assert.StartsWith("scene 0 timeScale 1 volume 0.3 quality 0", shown[1]);
        Assert.StartsWith("scene 0 timeScale 1 volume 0.3 quality 2", shown[2]);
        Assert.StartsWith("scene 2 timeScale 1 volume 0.3 quality 4", shown[3]);
    }

    [Fact]
    public void AddressesArePrinted()
    {
        // There is no show, so the one piece holds every printed line.
        string printed = Play("tap MoreGamesButton", "tap RateUsButton", "tap PrivacyPolicyButton")[0];
        Assert.Contains("open https://play.google.com/store/apps/dev?id=DEVELOPER_ID", printed);
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.multilevel.classic.car.parking", printed);
        Assert.Contains("open https://privacy-policy.example/", printed);
    }

    [Fact]
    public void LockedLevelDoesNothingAndLevel1Loads()
    {
        string[] shown = Play("tap SelectLevel05", "tap SelectLevel02", "show", "tap SelectLevel01", "show");
        // Taps on the locked levels 5 and 2 load nothing, so no scene 1 line appears before the
        // first show.
        Assert.DoesNotContain("scene 1", shown[0]);
        Assert.StartsWith("scene 0 ", shown[1]);
        Assert.Contains("levelNumber=0 ", Line(shown[1], "MainMenu"));
        // levelToLoad reads 2, the number that Scenes.Build takes for the game scene.
        Assert.Contains("levelToLoad=2 ", Line(shown[2], "LoadingScreen"));
    }

    [Fact]
    public void LoadingScreenShowsAdsThenLoadsAfterFiveSeconds()
    {
        // At 4.8 seconds the loading screen is still up; at 5.2 it is past the five-second switch.
        string[] shown = Play("tap SelectLevel01", "wait 4.8", "show", "wait 0.4", "show");
        Assert.Contains("ad: AdMob native banner LOADING 640x320 TOP_CENTER\nad: AdMob interstitial", shown[0]);
        Assert.StartsWith("scene 1 ", shown[1]);
        Assert.StartsWith("scene 2 ", shown[2]);
    }

    [Fact]
    public void GameSwitchesOnTheChosenLevelAndRemovesTheBanner()
    {
        string[] shown = Play(toLevel1, "show");
        // Entering scene 2 removes the loading banner, and only the chosen level prints a row.
        Assert.Contains("scene 2\nad: AdMob native banner LOADING removed", shown[0]);
        Assert.NotEqual("", Line(shown[1], "level1"));
        Assert.Equal("", Line(shown[1], "level2"));
        Assert.Contains("UISprite enabled=True", Line(shown[1], "nextLevelButton"));
    }

    [Fact]
    public void InGameButtons()
    {
        string[] shown = Play(toLevel1, "tap PauseGameButton", "wait 1", "show", "tap ResumeGameButton", "key escape", "wait 1", "show",
            "tap QuitGameNoButton", "tap RestartLevel", "tap NextLevelButton", "wait 0.1", "show", "tap MainMenuButton", "wait 6", "show", "tap QuitGameYes");
        // Pausing sets timeScale to 0. The ad it triggers prints before the first show, so it sits
        // in piece 0.
        Assert.StartsWith("scene 2 timeScale 0 ", shown[1]);
        Assert.Contains("value=1 ", Line(shown[1], "pausePanel"));
        Assert.Contains("ad: Unity Ads video", shown[0]);
        // After resume and then escape, timeScale is still 0, because escape opens the quit panel.
        Assert.StartsWith("scene 2 timeScale 0 ", shown[2]);
        Assert.Contains("value=0 ", Line(shown[2], "pausePanel"));
        Assert.Contains("value=1 ", Line(shown[2], "quitGamePanel"));
        // RestartLevel prints a bare scene 2 load line, which stays inside piece 2 because it has
        // no timeScale header.
        Assert.Contains("scene 2\n", shown[2]);
        // After NextLevel, timeScale is back to 1 and level2 is shown. MainMenuButton then prints
        // the scene 1 load.
        Assert.StartsWith("scene 2 timeScale 1 ", shown[3]);
        Assert.NotEqual("", Line(shown[3], "level2"));
        Assert.Contains("scene 1\n", shown[3]);
        Assert.StartsWith("scene 0 ", shown[4]);
        Assert.EndsWith("quit", shown[4].Trim());
    }

    [Fact]
    public void CreditsPlayMusicAndReturnToTheMenu()
    {
        string[] shown = Play("tap CreditsButton", "wait 0.1", "show", "key escape", "show", "tap CreditsButton", "wait 21", "show");
        Assert.Contains("AudioSource isPlaying=True", Line(shown[1], "Credits"));
        // Escape leaves the credits at once.
        Assert.StartsWith("scene 0 ", shown[2]);
        // The 21-second wait outlasts the 20-second roll that Scenes.Build sets, after which the
        // menu returns.
        Assert.StartsWith("scene 0 ", shown[3]);
    }

    [Fact]
    public void NextLevelButtonIsHiddenOnLevel10Only()
    {
        // Eight next-level taps from level 1 reach level 9. One more reaches level 10, where the
        // button is hidden.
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
        // Console is redirected in this process, so whatever Build or the pause prints lands in
        // printed.
        Console.SetOut(printed);
        // Build(2)[0] is the General object, the first one Game makes. Here the pause falls
        // through to StartApp, unlike the player's Unity Ads video.
        Scenes.Build(2)[0].GetComponent<General>().PauseGameButton();
        // Comparing against the whole trimmed output also shows that building the scene prints
        // nothing.
        Assert.Equal("ad: StartApp interstitial", printed.ToString().Trim());
    }

    [Fact]
    public void TimerCountsDownAndTimeOutIsGameOver()
    {
        string[] shown = Play(toLevel1, "wait 1", "show", "wait 179", "show", "wait 2.1", "show", "wait 1", "show");
        // The label counts down from the 180 seconds that Scenes.Level sets.
        Assert.Contains("text=02:58 ", Line(shown[1], "timerLabel"));
        Assert.Contains("text=Park the first car in its spot ", Line(shown[1], "instructionsLabel"));
        // At timeout, gameover is set at once but the panel is still at 0. After 2.1 more seconds
        // the game is paused and the panel is shown.
        Assert.Contains("gameover=True", Line(shown[2], "General"));
        Assert.Contains("value=0 ", Line(shown[2], "gameOverPanel"));
        Assert.StartsWith("scene 2 timeScale 0 ", shown[3]);
        Assert.Contains("value=1 ", Line(shown[3], "gameOverPanel"));
        // Exactly one ad plays across those two pieces.
        Assert.Single(Regex.Matches(shown[2] + shown[3], "ad: "));
        // With timeScale at 0, the label no longer changes.
        Assert.Equal(Line(shown[3], "timerLabel"), Line(shown[4], "timerLabel"));
    }

    [Fact]
    public void ButtonsDriveTheCurrentCarAndACrashIsGameOver()
    {
        string[] shown = Play(toLevel2, "tap AccelerationButtonDown", "tap RightButtonDown", "tap BrakeButtonDown", "wait 1", "show",
            "tap AccelerationButtonUp", "tap RightButtonUp", "tap BrakeButtonUp", "tap ReverseButtonDown", "wait 1", "show", "hit car1 car2", "wait 3", "show");
        Assert.Contains("motorTorque=500 brakeTorque=1000 steerAngle=30 ", Line(shown[1], "frontWheel"));
        Assert.Contains("localEulerAngles=(0, 30, 0)", Line(shown[1], "frontWheel"));
        Assert.Contains("motorTorque=500 brakeTorque=1000 ", Line(shown[1], "rearWheel2"));
        // (0, 3, -6) is car1's x of 0 plus the camera's follow offset.
        Assert.Contains("position=(0, 3, -6)", Line(shown[1], "vehicleCamera"));
        // Releasing the buttons and pressing reverse gives negative torque with no brake and no
        // steering.
        Assert.Contains("motorTorque=-500 brakeTorque=0 steerAngle=0 ", Line(shown[2], "frontWheel"));
        // A hit between the two cars ends the game within three seconds.
        Assert.StartsWith("scene 2 timeScale 0 ", shown[3]);
        Assert.Contains("value=1 ", Line(shown[3], "gameOverPanel"));
    }

    [Fact]
    public void ParkingBothCarsCompletesTheLevelAndUnlocksOnlyTheNext()
    {
        string[] shown = Play(toLevel2, "enter parkingCollider1 car1", "wait 1", "show", "enter parkingCollider2 car2", "wait 3", "show",
            "tap MainMenuButton", "wait 6", "show", "tap SelectLevel02", "tap SelectLevel04", "tap SelectLevel03", "wait 6", "show");
        Assert.Contains("currentParkings=1 ", Line(shown[1], "LevelsManager"));
        Assert.Equal("", Line(shown[1], "parkingCollider1"));
        Assert.NotEqual("", Line(shown[1], "parkingCollider2"));
        Assert.Contains("text=Park the second car in its spot ", Line(shown[1], "instructionsLabel"));
        // Once car1 is parked, car2 becomes the driven car and the camera moves to its x of 5.
        Assert.Contains("position=(5, 3, -6)", Line(shown[1], "vehicleCamera"));
        Assert.Contains("enabled=True", Line(shown[1], "car2"));
        Assert.StartsWith("scene 2 timeScale 0 ", shown[2]);
        Assert.Contains("value=1 ", Line(shown[2], "levelCompletePanel"));
        // Cutting at "scene 1" drops the loading screen's ads, leaving exactly one ad from the
        // level itself.
        Assert.Single(Regex.Matches(shown[1] + shown[2].Split("scene 1")[0], "ad: "));
        // Completing level 2 hides only the l3 lock; the l2 and l4 locks stay shown.
        Assert.Contains("UISprite enabled=True", Line(shown[3], "l2"));
        Assert.Contains("UISprite enabled=False", Line(shown[3], "l3"));
        Assert.Contains("UISprite enabled=True", Line(shown[3], "l4"));
        // The taps on locked levels 2 and 4 are ignored, and level 3 loads.
        Assert.NotEqual("", Line(shown[4], "level3"));
    }

    [Fact]
    public void TheLiftCarriesTheCarAndHandsBackControl()
    {
        string[] shown = Play(toLevel2, "enter liftBase car1Tyres", "show", "tap EnterMachineButton", "tap DownButton", "tap ParkCar", "wait 2", "show",
            "tap RecieveCar", "tap UpButton", "enter nullParentCollider car1", "wait 1", "show", "hit liftCollider car1", "show", "enter parkingSpot car1Tyres", "show",
            "enter liftControlsActive car1", "wait 1", "show", "tap PowerButton", "show");
        // Putting the tyres on the lift base puts car1 on the lift rod and shows the enter button.
        Assert.Contains("parent=liftRod", Line(shown[1], "car1"));
        Assert.Contains("UISprite enabled=True", Line(shown[1], "enterMachineButton"));
        Assert.Equal("", Line(shown[2], "vehicleCamera"));
        Assert.Contains("value=1 ", Line(shown[2], "machineControls"));
        // One step down puts the lift at y -3, which is liftHeights[1] from Scenes.Level.
        Assert.Contains("position=(0, -3, 0)", Line(shown[2], "lift"));
        Assert.Contains("playing=MainLiftPark ", Line(shown[2], "liftRod"));
        Assert.Contains("playing=MainLiftRecieve ", Line(shown[3], "liftRod"));
        // Entering nullParentCollider detaches the car and hands driving back to car1.
        Assert.Contains("parent=null", Line(shown[3], "car1"));
        Assert.Contains("target=car1 ", Line(shown[3], "vehicleCamera"));
        Assert.Contains("value=1 ", Line(shown[3], "vehicleControls"));
        Assert.Equal("", Line(shown[3], "machineCamera"));
        // The car's parent becomes liftCarFolder on the lift-collider hit, carsFolder at the
        // parking spot, and none at liftControlsActive. There the machine camera takes over until
        // PowerButton.
        Assert.Contains("parent=liftCarFolder", Line(shown[4], "car1"));
        Assert.Contains("parent=carsFolder", Line(shown[5], "car1"));
        Assert.Contains("parent=null", Line(shown[6], "car1"));
        Assert.Equal("", Line(shown[6], "vehicleCamera"));
        Assert.NotEqual("", Line(shown[6], "machineCamera"));
        Assert.NotEqual("", Line(shown[7], "vehicleCamera"));
        Assert.Equal("", Line(shown[7], "machineCamera"));
    }

    [Fact]
    public void LiftTurnWrapsAndHeightStaysInRangeWithPowerOnlyAtGround()
    {
        string[] shown = Play(toLevel2, "tap RotateLeftButton", "tap UpButton", "wait 9", "show", "tap RotateRightButton", "wait 9", "show",
            string.Concat(Enumerable.Repeat("tap DownButton\n", 7)), "wait 9", "show", string.Concat(Enumerable.Repeat("tap UpButton\n", 5)), "wait 9", "show");
        // Turning left from 0 wraps to 324, the last of the ten angles. Up at height 0 stays at 0.
        Assert.Contains("localEulerAngles=(0, 324, 0)", Line(shown[1], "lift"));
        Assert.Contains("heightCounter=0 ", Line(shown[1], "LiftControls"));
        Assert.Equal("", Line(shown[1], "nullParentCollider"));
        Assert.Contains("UISprite enabled=True", Line(shown[1], "powerButton"));
        // Turning right from 324 wraps back to 0.
        Assert.Contains("localEulerAngles=(0, 0, 0)", Line(shown[2], "lift"));
        // Seven downs stop at 5, the last of the six heights, at y -15. The power button hides
        // away from ground level.
        Assert.Contains("heightCounter=5 ", Line(shown[3], "LiftControls"));
        Assert.Contains("position=(0, -15, 0)", Line(shown[3], "lift"));
        Assert.Contains("UISprite enabled=False", Line(shown[3], "powerButton"));
        Assert.Contains("heightCounter=0 ", Line(shown[4], "LiftControls"));
        Assert.Contains("UISprite enabled=True", Line(shown[4], "powerButton"));
    }

    [Fact]
    public void CameraButtonCyclesFourCameras()
    {
        string[] shown = Play(toLevel2, "tap EnterMachineButton", "tap CameraButton", "tap CameraButton", "tap CameraButton", "show", "tap CameraButton", "show");
        // Three taps from camera 0 reach camera 3, and a fourth wraps back to 0.
        Assert.NotEqual("", Line(shown[1], "liftCamera3"));
        Assert.Equal("", Line(shown[1], "liftCamera2"));
        Assert.NotEqual("", Line(shown[2], "liftCamera0"));
        Assert.Equal("", Line(shown[2], "liftCamera3"));
    }

    [Fact]
    public void NextCarOnlyAfterItsTargetIsEntered()
    {
        string[] shown = Play(toLevel1, "enter parkingCollider1 car1Tyres", "enter parkingCollider2 car2", "wait 1", "show");
        // The tyres object does not count for the parking collider. parkingCollider2 starts
        // inactive, and the player prints no object for it.
        Assert.Contains("no object parkingCollider2", shown[0]);
        Assert.Contains("currentParkings=0 ", Line(shown[1], "LevelsManager"));
        Assert.Contains("CarController", Line(shown[1], "car2"));
        Assert.Contains("enabled=False", Line(shown[1], "car2"));
    }

    [Fact]
    public void ThePlayerReachingTheMachineSwapsToItsCamera()
    {
        string[] shown = Play(toLevel2, "enter machineOnOff player", "wait 1", "show");
        Assert.Contains("value=1 ", Line(shown[1], "machineControls"));
        Assert.Contains("Camera enabled=False", Line(shown[1], "touchManager"));
        // The tpcCamera, parented to the player in Scenes.Level, prints no row once the machine
        // takes over, and the touch manager's camera is disabled.
        Assert.Equal("", Line(shown[1], "tpcCamera"));
        Assert.NotEqual("", Line(shown[1], "machineCamera"));
    }
}
