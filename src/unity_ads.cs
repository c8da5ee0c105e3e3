/*
 * Initializes Unity Ads at Start with the platform key from ads_1_data_v2 and shows an ad on
 * request, rewarding the player only when the ad finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
//** DOC: https://unity3d.com/learn/tutorials/topics/ads/integrating-unity-ads
public class unity_ads: MonoBehaviour
{
    void Start()
    {
        Advertisement.Initialize(ads_1_data_v2.unity_key);
    }
    public void ShowAd(string zone = "") {
        // An empty zone becomes null so that the default placement is used.
        if (string.Equals(zone, string.Empty)) {
            zone = null;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;
        if (Advertisement.IsReady(zone)) {
            Advertisement.Show(zone, options);
            StartCoroutine(WaitForAd());
        }
    }

    void AdCallbackHandler(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                game_controller.instance().popup_bonus_video();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    System.Collections.IEnumerator WaitForAd() {
        float currentTimeScale = Time.timeScale;
        // Game time is frozen while the ad shows. One frame is yielded before polling so that
        // isShowing can become true, and afterwards the saved time scale is restored rather than
        // 1.
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
    public bool is_ready() {
        return Advertisement.IsReady();
    }
}
