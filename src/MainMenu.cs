/*
 * Runs the main menu scene. Start sets up every ad network used in play and applies the level
 * locks. Update applies and saves the sound slider and refreshes the locks each frame. Unlocks are
 * PlayerPrefs keys LEVEL02 to LEVEL10, which General sets to 1; a set key hides the matching lock
 * sprite and lets that select button through. Selecting a level sets the static levelNumber,
 * points LoadingScreen.levelToLoad at scene 2 and loads scene 1. Other buttons toggle panels, open
 * external pages, load credits or change quality.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {
    public TweenAlpha mainMenu;
    public TweenAlpha levelSelectionMenu;
    public TweenAlpha quitGamePanel;
    public TweenAlpha settingsPanel;

    public UISlider soundSlider;

    public UISprite l2;
    public UISprite l3;
    public UISprite l4;
    public UISprite l5;
    public UISprite l6;
    public UISprite l7;
    public UISprite l8;
    public UISprite l9;
    public UISprite l10;

    public string vunglePlacementID = "VUNGLE_PLACEMENT_ID";

    /// <summary>
    /// The chosen level as a 0-based index, shared with General. General uses it to pick the level
    /// object and advances it for the next level.
    /// </summary>
    public static int levelNumber;

    // Use this for initialization
    void Start(){
        Time.timeScale = 1;
        // Removes the loading banner in case the menu was reached through the loading scene.
        admob.Admob.Instance().removeNativeBanner("LOADING");

        Advertisement.Initialize("UNITY_ADS_GAME_ID");
        admob.Admob.Instance().initAdmob("ADMOB_BANNER_ID", "ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadInterstitial();

        Heyzap.HeyzapAds.Start("HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZInterstitialAd.Fetch();
        Heyzap.HZVideoAd.Fetch();

        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        StartApp.StartAppWrapper.showSplash();

        AppLovin.SetSdkKey("APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();

        // The dictionary holds a single placement; its keys are copied into an array because
        // Vungle.init takes a string array.
        Dictionary <string, bool> placements =
                new Dictionary<string, bool>()
        {
            {vunglePlacementID, false},
        };

        string[] placementIds = new string[placements.Keys.Count];
        placements.Keys.CopyTo(placementIds, 0);
        Vungle.init("VUNGLE_APP_ID", placementIds);
        Vungle.loadAd(vunglePlacementID);

        CheckLocks();
    }

    // Update is called once per frame
    void Update(){
        if(Input.GetKeyDown(KeyCode.Escape)){
            quitGamePanel.PlayForward();
        }

        // Saving every frame keeps SOUNDVOLUME, which General reads each frame in play, matched to
        // the slider.
        AudioListener.volume = soundSlider.value;
        PlayerPrefs.SetFloat("SOUNDVOLUME", soundSlider.value);
        // CheckLocks only ever disables sprites, so repeating it every frame changes nothing once
        // a lock is hidden. Keys never written read as 0 and leave the lock showing.
        CheckLocks();
	}

    /// <summary>
    /// Plays a Vungle ad and loads the next one before showing the quit prompt.
    /// </summary>
    public void ExitButton()
    {
        Vungle.playAd(vunglePlacementID);
        Vungle.loadAd(vunglePlacementID);
        quitGamePanel.PlayForward();
	}

    public void CheckLocks()
    {
        // Sprite l2 pairs with LEVEL02, and so on up to l10 with LEVEL10.
        if(PlayerPrefs.GetInt("LEVEL02") == 1){
            l2.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL03") == 1){
            l3.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL04") == 1){
            l4.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL05") == 1){
            l5.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL06") == 1){
            l6.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL07") == 1){
            l7.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL08") == 1){
            l8.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL09") == 1){
            l9.enabled = false;
        }
        if(PlayerPrefs.GetInt("LEVEL10") == 1){
            l10.enabled = false;
        }
    }
    #region MAINMENU
    public void PlayGameButton()
    {
        levelSelectionMenu.PlayForward();
        mainMenu.PlayReverse();
    }

    public void BackToMainMenu(){
        // Shows and reloads an AdMob interstitial only when one is ready; the panels switch either
        // way.
        if(admob.Admob.Instance().isInterstitialReady() == true){
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
        }
        levelSelectionMenu.PlayReverse();
        mainMenu.PlayForward();
    }

    public void MoreGamesButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    public void RateUsButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.multilevel.classic.car.parking");
    }

    public void PrivacyPolicyButton()
    {
        Application.OpenURL("https://privacy-policy.example/");
    }

    public void CreditsButton()
    {
        // Scene 3 is the credits scene, which returns to scene 0 on Escape or when its tween
        // finishes.
        Application.LoadLevel(3);
    }
    public void SettingsButton()
    {
        settingsPanel.PlayForward();
    }
    public void SettingsCloseButton()
    {
        settingsPanel.PlayReverse();
    }

    #region EXITBUTTONS
    public void QuitGameYes()
    {
        Application.Quit();
    }

    public void QuitGameNo()
    {
        quitGamePanel.PlayReverse();
    }
    #endregion
    #endregion

    #region LEVEL SELECTION
    public void SelectLevel01()
    {
        // Level 1 is always open. levelNumber is 0-based, one less than the level's name, and the
        // loading scene reads levelToLoad in its Update, after this call.
        Application.LoadLevel(1);
        LoadingScreen.levelToLoad = 2;
        levelNumber = 0;
    }

    public void SelectLevel02()
    {
        // Each later level loads only when its unlock key is 1; otherwise the press does nothing.
        if(PlayerPrefs.GetInt("LEVEL02") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 1;
        }
    }

    public void SelectLevel03()
    {
        if(PlayerPrefs.GetInt("LEVEL03") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 2;
        }
    }

    public void SelectLevel04()
    {
        if(PlayerPrefs.GetInt("LEVEL04") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 3;
        }
    }

    public void SelectLevel05()
    {
        if(PlayerPrefs.GetInt("LEVEL05") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 4;
        }
    }

    public void SelectLevel06()
    {
        if(PlayerPrefs.GetInt("LEVEL06") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 5;
        }
    }

    public void SelectLevel07()
    {
        if(PlayerPrefs.GetInt("LEVEL07") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 6;
        }
    }

    public void SelectLevel08()
    {
        if(PlayerPrefs.GetInt("LEVEL08") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 7;
        }
    }

    public void SelectLevel09()
    {
        if(PlayerPrefs.GetInt("LEVEL09") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 8;
        }
    }

    public void SelectLevel10()
    {
        if(PlayerPrefs.GetInt("LEVEL10") == 1){
            Application.LoadLevel(1);
            LoadingScreen.levelToLoad = 2;
            levelNumber = 9;
        }
    }
    #endregion
    public void SetQualityLow()
    {
        // Indices 0, 2 and 4 pick entries from the project's quality list, so that list needs at
        // least five levels.
        QualitySettings.SetQualityLevel(0);
    }

    public void SetQualityMed()
    {
        QualitySettings.SetQualityLevel(2);
    }

    public void SetQualityHigh()
    {
        QualitySettings.SetQualityLevel(4);
    }
}
