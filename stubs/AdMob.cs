// Stand-in for the AdMob Android plugin (AdMobAndroid): no ads are shown; each call is recorded for the host.
// An interstitial is ready once one was requested and until it is displayed.
using UnityEngine;

public enum AdMobAndroidAd { BANNER, IAB_MRECT, IAB_BANNER, IAB_LEADERBOARD, SMART_BANNER }

public enum AdMobAdPlacement { TOP_LEFT, TOP_CENTER, TOP_RIGHT, CENTERED, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT, CENTER_X_Y_TOP }

public static class AdMobAndroid
{
    public static bool InterstitialRequested;

    static void Record(string call) => EngineHost.Log("AdMob " + call);

    public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement) => Record("createBanner(" + type + ", " + placement + ")");
    public static void hideBanner(bool shouldHide) => Record("hideBanner(" + shouldHide + ")");
    public static void requestInterstital(string adUnitId) { InterstitialRequested = true; Record("requestInterstital"); }
    public static bool isInterstitalReady() => InterstitialRequested;
    public static void displayInterstital()
    {
        Record(InterstitialRequested ? "displayInterstital" : "displayInterstital (none ready)");
        InterstitialRequested = false;
    }
}
