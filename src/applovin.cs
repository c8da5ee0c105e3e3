/*
 * Starts the AppLovin SDK with the key from ads_1_data_v2, so that class's Awake must already have
 * set its data. It shows or hides the banner, choosing its vertical position from
 * is_banner_bottom.
 */
using UnityEngine;
//* DOC https://applovinmax.readme.io/docs/unity-plugin
using UnityEngine.UI;


public class applovin : MonoBehaviour {
    void Start() {
        AppLovin.SetSdkKey(ads_1_data_v2.applovin_key);
        AppLovin.InitializeSdk();
    }
    // Update is called once per frame
    void Update() {

    }
    public void show_banner() {
        float yPos = ads_1_data_v2.is_banner_bottom ? -50000f : -40000f;
        AppLovin.ShowAd(-10000f, yPos);
    }

    public void hide_banner() {
        AppLovin.HideAd();
    }

    public bool is_interstitial_ready {
        get {
            return AppLovin.HasPreloadedInterstitial();
        }
    }
    public void show_interstitial() {
    }
    public void test() {

    }
}
