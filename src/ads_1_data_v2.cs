/*
 * Holds the ad network settings for whichever app is running. Awake matches Application.identifier
 * against four known bundle identifiers, builds one ads_game_data record with that app's Unity
 * Ads, AdMob and AppLovin values, COPPA flag and banner side, and stores it in a static field. The
 * static getters pick the iOS or Android string from that record through helper.is_ios, so callers
 * such as admob_v4 read one key per ad type without checking the platform themselves. Because the
 * record is static and set only in Awake, every getter needs Awake to have run first; until then
 * the field is null and any getter throws NullReferenceException. The test device list is filled
 * by the static constructor instead and does not depend on Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class ads_1_data_v2 : MonoBehaviour {
    /// <summary>
    /// The one record every static getter reads; only Awake assigns it, and a later Awake on
    /// another instance replaces it.
    /// </summary>
    static ads_game_data agd;

    /// <summary>
    /// Named values passed as IS_FOR_CHILD_COPPA, so each case below reads as a choice between the
    /// two rather than a bare true or false.
    /// </summary>
    const bool FOR_CHILD_COPPA = true;
    const bool FOR_EVERYONE = false;
    /// <summary>
    /// Read by the AdMob request builder to set child-directed treatment; it throws if read before
    /// Awake has set agd.
    /// </summary>
    public static bool IS_FOR_CHILD_COPPA { get { return agd.IS_FOR_CHILD_COPPA; } }

    //BANNER POSITION
    const bool BANNER_BOTTOM = true;
    /// <summary>
    /// BANNER_BOTTOM stands for true and BANNER_TOP for false in the is_banner_bottom argument,
    /// which admob_v4 turns into AdPosition.Bottom or Top and applovin into one of two vertical
    /// position values.
    /// </summary>
    const bool BANNER_TOP = false;


    /// <summary>
    /// Device ids added as test devices to every AdMob request; the static constructor fills it
    /// before any static member of this class can be used.
    /// </summary>
    public static List<string> ADMOB_TEST_DEVICE;

    /// <summary>
    /// Must run before any ad component reads a key in its Start, since every read goes through
    /// agd.
    /// </summary>
    private void Awake() {       

        // Exact, case-sensitive match on the running app's bundle identifier; each case supplies
        // the full set of keys for one app. Cases that pass string.Empty for the iOS AdMob fields
        // make the iOS getters return an empty string for that app.
        switch (Application.identifier) {
            case "com.alphabet.puzzleforkidspro":
                agd = new ads_game_data(game_id: "com.alphabet.puzzleforkidspro",
                                        IS_FOR_CHILD_COPPA: FOR_CHILD_COPPA,
                                        unity_android: "UNITY_ANDROID_GAME_ID_1",
                                        unity_ios: "UNITY_IOS_GAME_ID_1",
                                        admob_android_id: "ADMOB_ANDROID_APP_ID_1",
                                        admob_android_banner: "ADMOB_ANDROID_BANNER_ID_1",
                                        admob_android_interstitial: "ADMOB_ANDROID_INTERSTITIAL_ID_1",
                                        admob_android_video: "ADMOB_ANDROID_VIDEO_ID_1",
                                        admob_ios_id: string.Empty,
                                        admob_ios_banner: string.Empty,
                                        admob_ios_interstitial: string.Empty,
                                        admob_ios_video: string.Empty,
                                        applovin_key: "APPLOVIN_SDK_KEY",
                                        is_banner_bottom: BANNER_TOP);
                break;
            case "com.alphabet.princess":
                agd = new ads_game_data(game_id: "com.alphabet.princess",
                                        IS_FOR_CHILD_COPPA: FOR_CHILD_COPPA,
                                        unity_android: "UNITY_ANDROID_GAME_ID_2",
                                        unity_ios: "UNITY_IOS_GAME_ID_2",
                                        admob_android_id: "ADMOB_ANDROID_APP_ID_2",
                                        admob_android_banner: "ADMOB_ANDROID_BANNER_ID_2",
                                        admob_android_interstitial: "ADMOB_ANDROID_INTERSTITIAL_ID_2",
                                        admob_android_video: "ADMOB_ANDROID_VIDEO_ID_2",
                                        admob_ios_id: "ADMOB_IOS_APP_ID_2",
                                        admob_ios_banner: "ADMOB_IOS_BANNER_ID_2",
                                        admob_ios_interstitial: "ADMOB_IOS_INTERSTITIAL_ID_2",
                                        admob_ios_video: "ADMOB_IOS_VIDEO_ID_2",
                                        applovin_key: "APPLOVIN_SDK_KEY",
                                        is_banner_bottom: BANNER_TOP);
                break;
            case "com.mega.two":
                agd = new ads_game_data(game_id: "com.mega.two",
                                        IS_FOR_CHILD_COPPA: FOR_EVERYONE,
                                        unity_android: "UNITY_ANDROID_GAME_ID_3",
                                        unity_ios: "UNITY_IOS_GAME_ID_3",
                                        admob_android_id: "ADMOB_ANDROID_APP_ID_3",
                                        admob_android_banner: "ADMOB_ANDROID_BANNER_ID_3",
                                        admob_android_interstitial: "ADMOB_ANDROID_INTERSTITIAL_ID_3",
                                        admob_android_video: "ADMOB_ANDROID_VIDEO_ID_3",
                                        admob_ios_id: string.Empty,
                                        admob_ios_banner: string.Empty,
                                        admob_ios_interstitial: string.Empty,
                                        admob_ios_video: string.Empty,
                                        applovin_key: "APPLOVIN_SDK_KEY",
                                        is_banner_bottom: BANNER_BOTTOM);
                break;
            case "com.mega.four":
                agd = new ads_game_data(game_id: "com.mega.four",
                                        IS_FOR_CHILD_COPPA: FOR_EVERYONE,
                                        unity_android: "UNITY_ANDROID_GAME_ID_4",
                                        unity_ios: "UNITY_IOS_GAME_ID_4",
                                        admob_android_id: "ADMOB_ANDROID_APP_ID_4",
                                        admob_android_banner: "ADMOB_ANDROID_BANNER_ID_4",
                                        admob_android_interstitial: "ADMOB_ANDROID_INTERSTITIAL_ID_4",
                                        admob_android_video: "ADMOB_ANDROID_VIDEO_ID_4",
                                        admob_ios_id: string.Empty,
                                        admob_ios_banner: string.Empty,
                                        admob_ios_interstitial: string.Empty,
                                        admob_ios_video: string.Empty,
                                        applovin_key: "APPLOVIN_SDK_KEY",
                                        is_banner_bottom: BANNER_BOTTOM);
                break;
            // An unmatched identifier prints a warning and reuses the first case's values, so the
            // getters still have a record to read.
            default:

                print("WARNING: NO ADS DATA");
                agd = new ads_game_data(game_id: "com.alphabet.puzzleforkidspro",
                                        IS_FOR_CHILD_COPPA: FOR_CHILD_COPPA,
                                        unity_android: "UNITY_ANDROID_GAME_ID_1",
                                        unity_ios: "UNITY_IOS_GAME_ID_1",
                                        admob_android_id: "ADMOB_ANDROID_APP_ID_1",
                                        admob_android_banner: "ADMOB_ANDROID_BANNER_ID_1",
                                        admob_android_interstitial: "ADMOB_ANDROID_INTERSTITIAL_ID_1",
                                        admob_android_video: "ADMOB_ANDROID_VIDEO_ID_1",
                                        admob_ios_id: string.Empty,
                                        admob_ios_banner: string.Empty,
                                        admob_ios_interstitial: string.Empty,
                                        admob_ios_video: string.Empty,
                                        applovin_key: "APPLOVIN_SDK_KEY",
                                        is_banner_bottom: BANNER_TOP);
                break;

        }

        // Logs the chosen record in the ToString format defined below.
        helper.LOG_EDITOR(agd.ToString());
    }
    void Update() {
        
    }
    /// <summary>
    /// Each platform getter returns the iOS field when helper.is_ios is true and the Android field
    /// otherwise; there is no third branch, so every non-iOS platform gets the Android values.
    /// </summary>
    public static string unity_key {
        get {
            return helper.is_ios ? agd.unity_ios : agd.unity_android;
        }
    }
    public static string admob_id {
        get {
            return helper.is_ios ? agd.admob_ios_id : agd.admob_android_id;
        }
    }
    public static string admob_banner_key {
        get {
            return helper.is_ios ? agd.admob_ios_banner : agd.admob_android_banner;
        }
    }
    public static string admob_interstitial_key {
        get {
            return helper.is_ios ? agd.admob_ios_interstitial : agd.admob_android_interstitial;
        }
    }
    public static string admob_video_key {
        get {
            return helper.is_ios ? agd.admob_ios_video : agd.admob_android_video;
        }
    }
    /// <summary>
    /// The AppLovin key and the banner side have one value per app, shared by both platforms.
    /// </summary>
    public static string applovin_key {
        get {
            return agd.applovin_key;
        }
    }
    public static bool is_banner_bottom {
        get {
            return agd.is_banner_bottom;
        }
    }
    /// <summary>
    /// Plain data record for one app's ad settings; the constructor sets every field once and the
    /// outer class's getters read them.
    /// </summary>
    class ads_game_data {
        public string game_id;
        public bool IS_FOR_CHILD_COPPA;
        public string unity_android;
        public string unity_ios;
        public string admob_android_id;
        public string admob_android_banner;
        public string admob_android_interstitial;
        public string admob_android_video;
        public string admob_ios_id;
        public string admob_ios_banner;
        public string admob_ios_interstitial;
        public string admob_ios_video;
        public string applovin_key;
        public bool is_banner_bottom;

        public ads_game_data(string game_id,
                            bool IS_FOR_CHILD_COPPA,
                            string unity_android,
                            string unity_ios,
                            string admob_android_id,
                            string admob_android_banner,
                            string admob_android_interstitial,
                            string admob_android_video,
                            string admob_ios_id,
                            string admob_ios_banner,
                            string admob_ios_interstitial,
                            string admob_ios_video,
                            string applovin_key,
                            bool is_banner_bottom) {
            this.game_id = game_id;
            this.IS_FOR_CHILD_COPPA = IS_FOR_CHILD_COPPA;
            this.unity_android = unity_android;
            this.unity_ios = unity_ios;
            this.admob_android_id = admob_android_id;
            this.admob_android_banner = admob_android_banner;
            this.admob_android_interstitial = admob_android_interstitial;
            this.admob_android_video = admob_android_video;
            this.admob_ios_id = admob_ios_id;
            this.admob_ios_banner = admob_ios_banner;
            this.admob_ios_interstitial = admob_ios_interstitial;
            this.admob_ios_video = admob_ios_video;
            this.applovin_key = applovin_key;
            this.is_banner_bottom = is_banner_bottom;
        }
        public override string ToString() {

            // Formats every field except the banner side, one per line, with the COPPA flag
            // upper-cased, so true prints as TRUE; the Unity iOS key is listed before the Android
            // one.
            return string.Format("ADS GAME: {0}\n" +
                "CHILD: {1}\n" +
                "UNITY ios: {2}\n" +
                "UNITY android: {3}\n" +
                "ADMOB android id: {4}\n" +
                "ADMOB android banner: {5}\n" +
                "ADMOB android interstitital: {6}\n" +
                "ADMOB android video: {7}\n" +
                "ADMOB ios id: {8}\n" +
                "ADMOB ios banner: {9}\n" +
                "ADMOB ios interstitial: {10}\n" +
                "ADMOB ios video: {11}\n" +
                "APPLOVIN: {12}",

              game_id,
              IS_FOR_CHILD_COPPA.ToString().ToUpper(),
              unity_ios,
              unity_android,
              admob_android_id,
              admob_android_banner,
              admob_android_interstitial,
              admob_android_video,
              admob_ios_id,
              admob_ios_banner,
              admob_ios_interstitial,
              admob_ios_video,
              applovin_key);
        }

    }
    /// <summary>
    /// Runs once, before the first use of any static member, so ADMOB_TEST_DEVICE already holds its
    /// eight entries when admob_v4 builds a request.
    /// </summary>
    static ads_1_data_v2() {
        ADMOB_TEST_DEVICE = new List<string>()
        {
            "TEST_DEVICE_ID_1",
            "TEST_DEVICE_ID_2",
            "TEST_DEVICE_ID_3",
            "TEST_DEVICE_ID_4",
            "TEST_DEVICE_ID_5",
            "TEST_DEVICE_ID_6",
            "TEST_DEVICE_ID_7",
            "TEST_DEVICE_ID_8"
        };
    }
}
