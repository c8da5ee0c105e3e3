// Stand-in for the AppLovin Unity plug-in (global class AppLovin), as applovin calls it.
// No ad service is reached: an interstitial is preloaded a frame after InitializeSdk, and each
// call prints what it does. Only the members that the game calls are here.
using UnityEngine;
using UnityHost;

public static class AppLovin
{
    static bool initialized;

    public static void SetSdkKey(string key) { Debug.Log("APPLOVIN: sdk key " + key); }

    public static void InitializeSdk()
    {
        Debug.Log("APPLOVIN: initialize");
        initialized = false;
        Host.Post(() => initialized = true);
    }

    public static void ShowAd(float x, float y) { Debug.Log("APPLOVIN: show banner at (" + x + ", " + y + ")"); }

    public static void HideAd() { Debug.Log("APPLOVIN: hide banner"); }

    public static bool HasPreloadedInterstitial() { return initialized; }
}
