/*
 * Runs a level in play. Start activates the level object chosen by MainMenu.levelNumber. Each
 * frame, Update watches the static gameover and levelcomplete flags that other scripts raise.
 * Either flag starts a two-second countdown; after it, time is frozen, the matching panel fades in
 * and one interstitial is shown from the first ready network. On completion, the next level's
 * unlock key is also written to PlayerPrefs. The button handlers pause, resume, restart, advance,
 * return to the menu through the loading scene, or quit. Volume is read each frame from the value
 * MainMenu saves.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class General : MonoBehaviour
{
    public TweenAlpha mainPanel;
    public TweenAlpha pausePanel;
    public TweenAlpha gameOverPanel;
    public TweenAlpha levelCompletePanel;
    public TweenAlpha quitGamePanel;

    public GameObject[] levels;

    public UISprite nextLevelButton;

    /// <summary>
    /// These are static so CarController, LevelsManager and the trigger scripts can raise them
    /// without a reference. Start resets both because static values survive scene reloads.
    /// </summary>
    public static bool gameover;
    public static bool levelcomplete;

    /// <summary>
    /// once limits each game-over or level-complete to at most one interstitial, even though the
    /// expired-timer block runs every later frame. Both branches share it.
    /// </summary>
    bool once;
    bool checker;

    /// <summary>
    /// Seconds, counted with Time.deltaTime, between a flag being raised and its panel appearing.
    /// </summary>
    float gameoverTimer = 2f;
    float levelcompleteTimer = 2f;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        admob.Admob.Instance().removeNativeBanner("LOADING");
        gameover = false;
        levelcomplete = false;
        // levels is indexed by the 0-based MainMenu.levelNumber. Index 9 is the last level, so it
        // hides the next-level button.
        levels[MainMenu.levelNumber].SetActive(true);

        if (MainMenu.levelNumber == 9)
        {
            nextLevelButton.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape freezes time and shows the quit prompt; QuitGameNoButton undoes both.
        if(Input.GetKeyDown(KeyCode.Escape)){
            Time.timeScale = 0;
            quitGamePanel.PlayForward();
            mainPanel.PlayReverse();
        }
        if (gameover == true)
        {
            // Once Time.timeScale is set to 0 below, Time.deltaTime is 0, so the timer stops
            // changing and the block under it runs again on every later frame.
            if (gameoverTimer >= 0)
            {
                gameoverTimer -= Time.deltaTime;
            }
            if (gameoverTimer <= 0)
            {
                Time.timeScale = 0;
                gameOverPanel.PlayForward();
                mainPanel.PlayReverse();

                // Game-over order is Heyzap, AdMob, Unity Ads, Vungle, AppLovin, then StartApp.
                // StartApp is shown without a readiness check. Networks with a reload call fetch
                // the next ad right after showing.
                if (!once)
                {
                    if (Heyzap.HZInterstitialAd.IsAvailable() == true)
                    {
                        Heyzap.HZInterstitialAd.Show();
                        Heyzap.HZInterstitialAd.Fetch();
                        once = true;
                    }
                    else if (admob.Admob.Instance().isInterstitialReady() == true)
                    {
                        admob.Admob.Instance().showInterstitial();
                        admob.Admob.Instance().loadInterstitial();
                        once = true;
                    }
                    else if (Advertisement.IsReady() == true)
                    {
                        Advertisement.Show();
                        once = true;
                    }
                    else if (Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID") == true)
                    {
                        Vungle.playAd("VUNGLE_PLACEMENT_ID");
                        Vungle.loadAd("VUNGLE_PLACEMENT_ID");
                        once = true;
                    }
                    else if (AppLovin.HasPreloadedInterstitial() == true)
                    {
                        AppLovin.ShowInterstitial();
                        once = true;
                    }
                    else
                    {
                        StartApp.StartAppWrapper.showAd();
                        StartApp.StartAppWrapper.loadAd();
                        once = true;
                    }
                }
            }
        }

        if (levelcomplete == true)
        {
            if (levelcompleteTimer >= 0)
            {
                levelcompleteTimer -= Time.deltaTime;
            }
            if (levelcompleteTimer <= 0)
            {
                Time.timeScale = 0;
                levelCompletePanel.PlayForward();
                mainPanel.PlayReverse();

                if (!once)
                {
                    // Level-complete order differs: Unity Ads comes first and Heyzap fifth, with
                    // StartApp still last.
                    if (Advertisement.IsReady() == true)
                    {
                        Advertisement.Show();
                        once = true;
                    }
                    else if (admob.Admob.Instance().isInterstitialReady() == true)
                    {
                        admob.Admob.Instance().showInterstitial();
                        admob.Admob.Instance().loadInterstitial();
                        once = true;
                    }
                    else if (Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID") == true)
                    {
                        Vungle.playAd("VUNGLE_PLACEMENT_ID");
                        Vungle.loadAd("VUNGLE_PLACEMENT_ID");
                        once = true;
                    }
                    else if (AppLovin.HasPreloadedInterstitial() == true)
                    {
                        AppLovin.ShowInterstitial();
                        once = true;
                    }
                    else if (Heyzap.HZInterstitialAd.IsAvailable() == true)
                    {
                        Heyzap.HZInterstitialAd.Show();
                        Heyzap.HZInterstitialAd.Fetch();
                        once = true;
                    }
                    else
                    {
                        StartApp.StartAppWrapper.showAd();
                        StartApp.StartAppWrapper.loadAd();
                        once = true;
                    }
                }

                // Level index n writes the 1-based key for level n + 2, the names MainMenu checks.
                // For example, index 0 unlocks LEVEL02. Index 9 has no case. This runs every frame
                // after the timer, rewriting the same value.
                switch (MainMenu.levelNumber)
                {
                    case 0:
                        PlayerPrefs.SetInt("LEVEL02", 1);
                        break;
                    case 1:
                        PlayerPrefs.SetInt("LEVEL03", 1);
                        break;
                    case 2:
                        PlayerPrefs.SetInt("LEVEL04", 1);
                        break;
                    case 3:
                        PlayerPrefs.SetInt("LEVEL05", 1);
                        break;
                    case 4:
                        PlayerPrefs.SetInt("LEVEL06", 1);
                        break;
                    case 5:
                        PlayerPrefs.SetInt("LEVEL07", 1);
                        break;
                    case 6:
                        PlayerPrefs.SetInt("LEVEL08", 1);
                        break;
                    case 7:
                        PlayerPrefs.SetInt("LEVEL09", 1);
                        break;
                    case 8:
                        PlayerPrefs.SetInt("LEVEL10", 1);
                        break;
                }
            }
        }

        // Reads the volume MainMenu saves from its slider. GetFloat returns 0 if the key was never
        // written.
        AudioListener.volume = PlayerPrefs.GetFloat("SOUNDVOLUME");
    }

    /// <summary>
    /// Every pause press shows an ad, in the level-complete network order and without the once
    /// guard.
    /// </summary>
    public void PauseGameButton()
    {
        Time.timeScale = 0;
        pausePanel.PlayForward();
        mainPanel.PlayReverse();

        if (Advertisement.IsReady() == true)
        {
            Advertisement.Show();
        }
        else if (admob.Admob.Instance().isInterstitialReady() == true)
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
        }
        else if (Vungle.isAdvertAvailable("VUNGLE_PLACEMENT_ID") == true)
        {
            Vungle.playAd("VUNGLE_PLACEMENT_ID");
            Vungle.loadAd("VUNGLE_PLACEMENT_ID");
        }
        else if (AppLovin.HasPreloadedInterstitial() == true)
        {
            AppLovin.ShowInterstitial();
        }
        else if (Heyzap.HZInterstitialAd.IsAvailable() == true)
        {
            Heyzap.HZInterstitialAd.Show();
            Heyzap.HZInterstitialAd.Fetch();
        }
        else
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
        }
   }

    public void ResumeGameButton()
    {
        Time.timeScale = 1;
        pausePanel.PlayReverse();
        mainPanel.PlayForward();
    }

    public void RestartLevel()
    {
        // Reloading the current scene runs Start again, which activates whatever level
        // MainMenu.levelNumber now holds.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenuButton()
    {
        // Scene 1 is the loading screen. It reads LoadingScreen.levelToLoad only in its Update, so
        // setting the value right after this call is early enough.
        Application.LoadLevel(1);
        LoadingScreen.levelToLoad = 0;
    }

    public void NextLevelButton()
    {
        // Advances the static level index before the reload, so Start shows the next entry in
        // levels.
        MainMenu.levelNumber  += 1;
        RestartLevel();
    }

    public void QuitGameYesButton()
    {
        Application.Quit();
    }

    public void QuitGameNoButton()
    {
        Time.timeScale = 1;
        quitGamePanel.PlayReverse();
        mainPanel.PlayForward();
    }
}
