// Stand-ins for the ad services: Prime31's AdMobAndroid, AdColony with ADCAdManager, and Unity Ads.
// They print what they would show; the host switches say whether an ad is available and how a video ends. They pay nothing.
using System;

namespace Prime31
{
    public enum AdMobAndroidAd
    {
        smartBanner
    }

    public enum AdMobAdPlacement
    {
        TopCenter
    }

    public static class AdMobAndroid
    {
        public static bool available = true;
        static bool interstitialLoaded;

        public static void setTestDevices(string[] testDevices)
        {
        }

        public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
        {
            Console.WriteLine("AdMob banner created");
        }

        public static void hideBanner(bool hide)
        {
            Console.WriteLine(hide ? "AdMob banner hidden" : "AdMob banner shown");
        }

        public static void requestInterstitial(string unitId)
        {
            interstitialLoaded = interstitialLoaded || available;
        }

        public static bool isInterstitialReady()
        {
            return interstitialLoaded;
        }

        public static void displayInterstitial()
        {
            if (interstitialLoaded)
                Console.WriteLine("AdMob interstitial shown");
            interstitialLoaded = false;
        }
    }
}

public static class AdColony
{
    public static bool available = true;
    public static bool shown = true;
    public static Action<bool> OnVideoFinished;

    public static bool IsVideoAvailable(string zoneId)
    {
        return available;
    }

    public static void ShowVideoAd(string zoneId)
    {
        Console.WriteLine(shown ? "AdColony video shown" : "AdColony video failed");
        if (OnVideoFinished != null)
            OnVideoFinished(shown);
    }
}

public static class ADCAdManager
{
    public static bool IsVideoAvailableByZoneKey(string zoneKey)
    {
        return AdColony.IsVideoAvailable(zoneKey);
    }

    public static void ShowVideoAdByZoneKey(string zoneKey)
    {
        AdColony.ShowVideoAd(zoneKey);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed, Skipped, Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool available = true;
        public static ShowResult result = ShowResult.Finished;

        /// <summary>
        /// Ignores placementId and returns the host switch.
        /// </summary>
        public static bool IsReady(string placementId)
        {
            return available;
        }

        /// <summary>
        /// Calls resultCallback at once with the host-set result, whereas Unity Ads calls it only
        /// after the ad closes.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads video: " + result);
            options.resultCallback(result);
        }
    }
}
