/*
 * Runs the loading scene. Start restores time, shows an AdMob native banner tagged LOADING, which
 * General and MainMenu remove, and an interstitial from AdMob or else StartApp. After five seconds
 * it loads the scene index its caller stored in levelToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public static int levelToLoad;
    float loadingTimer = 5;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        admob.Admob.Instance().showNativeBannerRelative(new admob.AdSize(640, 320), admob.AdPosition.TOP_CENTER, 0, "ADMOB_NATIVE_BANNER_ID", "LOADING");
        if (admob.Admob.Instance().isInterstitialReady() == true)
        {
            admob.Admob.Instance().showInterstitial();
            admob.Admob.Instance().loadInterstitial();
        }
        else
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The timer stops at 0, and from then on LoadLevel is called every frame until the scene
        // changes.
        if(loadingTimer >= 0){
            loadingTimer -= Time.deltaTime;
        }
        if(loadingTimer<= 0){
            Application.LoadLevel(levelToLoad);
        }
    }
}
