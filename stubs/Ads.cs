// Stand-ins for the ad SDKs: Unity Ads (UnityEngine.Advertisements), AdMob (admob) and StartApp
// (StartApp). There is no ad network here: no ad is ever ready unless a test's own call makes it
// so, showing one prints a line and uses it up, and no StartApp ad takes the back press.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>Set by tests only.</summary>
        public static bool Ready;

        public static bool IsReady() => Ready;

        public static void Show()
        {
            Ready = false;
            Console.WriteLine("Unity ad shown");
        }
    }
}

namespace admob
{
    public class Admob
    {
        static Admob instance;

        /// <summary>Set by tests only.</summary>
        public bool interstitialReady;

        public static Admob Instance() => instance ??= new Admob();

        /// <summary>Asks the network for an interstitial; none comes here.</summary>
        public void loadInterstitial()
        {
        }

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial()
        {
            interstitialReady = false;
            Console.WriteLine("AdMob interstitial shown");
        }

        public void showBanner(string position) => Console.WriteLine("AdMob banner shown at the " + position);

        public void removeBanner() => Console.WriteLine("AdMob banner hidden");
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        /// <summary>Asks the network for an ad; none comes here.</summary>
        public static void loadAd()
        {
        }

        /// <summary>True when a shown ad took the back press; no ad is shown here.</summary>
        public static bool onBackPressed(string gameObjectName) => false;
    }
}
