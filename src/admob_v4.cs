using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.UI;
//**DOC plugin admob: https://developers.google.com/admob/unity/start
public class admob_v4 : MonoBehaviour {
    /// <summary>
    /// This is true while a banner load is pending. Both load callbacks clear it.
    /// </summary>
    [HideInInspector]
    public bool is_banner_request = true;
    [HideInInspector]
    public bool is_banner_ready;
    BannerView bannerView;
    public Text test_txt;
    [HideInInspector]
    public bool is_video_ready;
    /// <summary>
    /// The SDK singleton is shared and not owned by this component. See the handler flag below.
    /// </summary>
    RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// This stops the rewarded handlers from being added to the singleton more than once.
    /// </summary>
    bool rewardBasedEventHandlersSet;
    InterstitialAd interstitial;

    // Returns an ad request with custom ad targeting.
    AdRequest get_ad_request_with_test_devices_and_COPPA_child() {
        // Every request in this class is built here, so the child-directed tag and the test
        // devices apply to banner, interstitial and rewarded ads alike.
        AdRequest.Builder builder= new AdRequest.Builder();           
        builder.TagForChildDirectedTreatment(ads_1_data_v2.IS_FOR_CHILD_COPPA);
       
        foreach (string id in ads_1_data_v2.ADMOB_TEST_DEVICE) {
            builder.AddTestDevice(id);
        }
        AdRequest request = builder.Build();
        print("COPPA " + request.TagForChildDirectedTreatment);
        return request;
    }
    public void hide_ads_banner() {
        if (bannerView != null) {
            bannerView.Hide();
            Debug.Log("hide ads banner");
        }
    }
    public void show_ads_banner() {
        if (bannerView != null) {
            bannerView.Show();
            Debug.Log("show ads banner");
        }
    }
    /// <summary>
    /// The SDK is initialized with the per-game app id before any ad is requested.
    /// ads_1_data_v2.Awake must already have set its data, or these reads throw.
    /// </summary>
    void Start() {
        MobileAds.Initialize(ads_1_data_v2.admob_id);
        RequestBanner();
        RequestRewardBasedVideo();
        RequestInterstitial();
    }
    void OnDestroy() {
        // Dispose of banner ad when the scene is destroyed

        if (bannerView != null) {
            bannerView.Destroy();
        }
        // Dispose of interstitial ad when the scene is destroyed
        if (interstitial != null) {
            interstitial.Destroy();
        }
        // The rewarded singleton outlives this component. Its handlers are removed here so no
        // callback reaches a destroyed object.
        if (rewardBasedVideo != null) {
            // Called when an ad request has successfully loaded.
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            // Called when the ad is showing.
            rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
            // Called when the ad click caused the user to leave the application.
            rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
        }
    }
    #region BANNER
    /// <summary>
    /// Each call builds a new BannerView from the current platform's key and the configured
    /// position.
    /// </summary>
    private void RequestBanner() {
        string adId = ads_1_data_v2.admob_banner_key;
        AdPosition position = ads_1_data_v2.is_banner_bottom ? AdPosition.Bottom : AdPosition.Top;
        bannerView = new BannerView(adId, AdSize.Banner, position);

        AdRequest request = get_ad_request_with_test_devices_and_COPPA_child();

        bannerView.OnAdFailedToLoad += onbannerview_fail_to_load;
        bannerView.OnAdLoaded += onbannerview_loaded;
        bannerView.LoadAd(request);
        is_banner_request = true;
        is_banner_ready = false;
    }
    public void onbannerview_fail_to_load(object sender, AdFailedToLoadEventArgs args) {
        is_banner_request = false;
        is_banner_ready = false;
        if (test_txt != null) {
            test_txt.text = "failure: " + args.Message;
        }
    }
    public void onbannerview_loaded(object sender, EventArgs args) {        
        is_banner_request = false;
        is_banner_ready = true;
        // The banner stays hidden once loaded. Callers check is_banner_ready and call
        // show_ads_banner to reveal it.
        hide_ads_banner();

    }
    #endregion
    #region REWARD VIDEO
    public void show_ads_video() {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
            // This is cleared at once so the same ad is not offered twice. The close handler
            // requests the next one.
            is_video_ready = false;
        }
    }
    void RequestRewardBasedVideo() {
        is_video_ready = false;
        string adUnitId = ads_1_data_v2.admob_video_key;

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Instance returns the same object on every call. Without this flag, each reload after a
        // close would add another set of handlers and grant the bonus several times for one video.
        if (!rewardBasedEventHandlersSet) {
            // Called when an ad request has successfully loaded.
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // Called when the ad is showing.
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            // Called when the ad click caused the user to leave the application.
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            rewardBasedEventHandlersSet = true;

        }
        AdRequest request = get_ad_request_with_test_devices_and_COPPA_child();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
        is_video_ready = true;
    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        is_video_ready = false;
        if (test_txt != null) {
            test_txt.text += args.Message;
        }
    }
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {

    }
    public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {

    }
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        // The next video is loaded as soon as one closes, so is_video_ready can become true again.
        RequestRewardBasedVideo();//khi xem xong video yeu cau load cai moi!!!
    }
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        // The bonus is granted on the reward event, not on close, so closing early gives nothing.
        game_controller.instance().popup_bonus_video();
    }
    #endregion
    #region INTERSTITIAL
    public bool is_interstitial_ready {
        get {
            if (interstitial == null) {
                return false;
            }
            return interstitial.IsLoaded();
        }

    }
    public void hide_ads_interstitial() {
        if (interstitial != null) {
            interstitial.Destroy();
            Debug.Log("hide ads interstitial");
            RequestInterstitial();
        }
    }
    public void show_ads_interstitial() {
        if (interstitial != null) {
            if (interstitial.IsLoaded()) {
                InterstitialAd shown = interstitial;
                shown.OnAdClosed += delegate (object sender, EventArgs args) { shown.Destroy(); };
                interstitial.Show();
                print("show ads interstitial");
                // A new interstitial is requested right after Show, so one is loading for the next
                // call.
                RequestInterstitial();//SHOW XONG THI REQUEST INTERTIAL CAI MOI!!!

            } else {
                print("ads interstitial not loaded ");
            }
        }
    }
    void RequestInterstitial() {
        string adUnitId = ads_1_data_v2.admob_interstitial_key;
        interstitial = new InterstitialAd(adUnitId);
        AdRequest request = get_ad_request_with_test_devices_and_COPPA_child();
        // Only failure is handled here. Success is read through IsLoaded in is_interstitial_ready.
        interstitial.OnAdFailedToLoad += interstitial_FailedToLoad;
        interstitial.LoadAd(request);
    }
    public void interstitial_FailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        if (test_txt != null) {
            test_txt.text += args.Message;
        }

    }
    #endregion
}
