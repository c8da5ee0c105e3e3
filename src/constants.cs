/*
 * Holds game-wide settings as members of a MonoBehaviour: the interstitial threshold, daily reward
 * amounts, the ad-removal price, store and social links, rates and bonuses, and three in-app
 * products built from the imported product type.
 */
using UnityEngine;
using product = Stores.GoogleIn_App.product;

public class constants : MonoBehaviour {
    #region DEVICE
    public const int AMOUNT_GAME_SUCCESS_FOR_SHOW_INTERSTITIAL = 7;
    #endregion


    #region DAILY REWARDS
    public const float DAILY_REWARD_PRICE_DAY_1 = 0.04f;
    public const float DAILY_REWARD_PRICE_DAY_2 = 0.049999997f;
    public const float DAILY_REWARD_PRICE_DAY_3 = 0.06f;
    public const float DAILY_REWARD_PRICE_DAY_4_PLUS = 0.08f;
    #endregion

    #region STORE
    public const float REMOVE_ADS_PRICE = 5;
    #endregion


    #region PATT LINKS
    public const string URL_STORE_IOS = "";
    /// <summary>
    /// Built on each read from Application.identifier, so the link always points at the package
    /// that is running.
    /// </summary>
    public static string URL_STORE_ANDROID {
        get {
            return "https://play.google.com/store/apps/details?id=" + Application.identifier;
        }
    }
    public static string URL_STORE_AMAZON {
        get {
            return "https://www.amazon.com/gp/mas/dl/android?p=" + Application.identifier;
        }
    }
    public const string URL_PAGE_FB = "https://www.facebook.com/000000000000000";
    public const string URL_DEVELOPER_ANDROID = "http://play.google.com/store/apps/dev?id=0000000000000000000";
    public const string URL_DEVELOPER_IOS = "http://studio.example";
    /// <summary>
    /// Unlike the web links above, this uses the amzn scheme and adds showAll=1.
    /// </summary>
    public static string URL_DEVELOPER_AMAZON {
        get {
            return string.Format("amzn://apps/android?p={0}&showAll=1", Application.identifier);
        }
    }
    #endregion
    /// <summary>
    /// These are static fields rather than constants, so any code may change them at runtime;
    /// WIN_BONUS cannot change.
    /// </summary>
    public static float RATE_USD_UNIT = 100;
    public static float BONUS_VIDEO = 0.25f;
    public static float BONUS_NEW_USER = 0.5f;
    public const float WIN_BONUS = 0.01f;
    public static float RATE_UNIT_STARS = 10;

    #region IN APP PURCHASE
    /// <summary>
    /// Each product is given an id, a whole-number amount and a verbatim string.
    /// </summary>
    public static product product_1_usd = new product(
       "1usd", 1,
       @"..."
   );

    public static product product_5_usd = new product(
    "5usd", 5,
    @"..."
    );

    public static product product_50_usd = new product(
   "50usd", 50,
   @"..."
   );
    #endregion
}
