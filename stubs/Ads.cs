// Stand-ins for the ad SDKs (Unity Ads, AdMob, Heyzap, StartApp, AppLovin, Vungle): no network.
// An init, load, fetch or preload readies one ad of that network; a show uses it up and prints a line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;

        /// <summary>
        /// Readies an ad at once, whereas the Unity Ads SDK first downloads one, and IsReady stays
        /// false until it arrives.
        /// </summary>
        public static void Initialize(string gameId)
        {
            ready = true;
        }
        public static bool IsReady()
        {
            return ready;
        }
        public static void Show()
        {
            if (ready)
            {
                ready = false;
                Console.WriteLine("ad: Unity Ads video");
            }
        }
    }
}

namespace admob
{
    public enum AdPosition
    {
        TOP_CENTER
    }

    public class AdSize
    {
        public int width;
        public int height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Admob
    {
        static Admob instance = new Admob();
        bool ready;

        public static Admob Instance()
        {
            return instance;
        }
        public void initAdmob(string bannerId, string interstitialId)
        {
        }
        public void loadInterstitial()
        {
            ready = true;
        }
        public bool isInterstitialReady()
        {
            return ready;
        }
        public void showInterstitial()
        {
            if (ready)
            {
                ready = false;
                Console.WriteLine("ad: AdMob interstitial");
            }
        }
        public void showNativeBannerRelative(AdSize size, AdPosition position, int marginY, string unitId, string name)
        {
            Console.WriteLine("ad: AdMob native banner " + name + " " + size.width + "x" + size.height + " " + position);
        }
        public void removeNativeBanner(string name)
        {
            Console.WriteLine("ad: AdMob native banner " + name + " removed");
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
        }
    }

    public static class HZInterstitialAd
    {
        static bool available;

        public static void Fetch()
        {
            available = true;
        }
        public static bool IsAvailable()
        {
            return available;
        }
        public static void Show()
        {
            if (available)
            {
                available = false;
                Console.WriteLine("ad: Heyzap interstitial");
            }
        }
    }

    public static class HZVideoAd
    {
        internal static bool available;

        public static void Fetch()
        {
            available = true;
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init()
        {
        }
        public static void loadAd()
        {
        }
        public static void showAd()
        {
            Console.WriteLine("ad: StartApp interstitial");
        }
        public static void showSplash()
        {
            Console.WriteLine("ad: StartApp splash");
        }
    }
}

public static class AppLovin
{
    static bool preloaded;

    public static void SetSdkKey(string key)
    {
    }
    public static void InitializeSdk()
    {
    }
    public static void PreloadInterstitial()
    {
        preloaded = true;
    }
    public static bool HasPreloadedInterstitial()
    {
        return preloaded;
    }
    public static void ShowInterstitial()
    {
        if (preloaded)
        {
            preloaded = false;
            Console.WriteLine("ad: AppLovin interstitial");
        }
    }
}

public static class Vungle
{
    static HashSet<string> loaded = new HashSet<string>();

    public static void init(string appId, string[] placementIds)
    {
    }
    public static void loadAd(string placementId)
    {
        loaded.Add(placementId);
    }
    public static bool isAdvertAvailable(string placementId)
    {
        return loaded.Contains(placementId);
    }
    public static void playAd(string placementId)
    {
        if (loaded.Remove(placementId))
        {
            Console.WriteLine("ad: Vungle " + placementId);
        }
    }
}
