/*
 * Sells ad removal for in-game money and keeps the purchased state in PlayerPrefs as 1 or 0.
 */
using UnityEngine;

public class remove_ads : MonoBehaviour {
    const string REMOVE_ADS_FIELD = "REMOVE_ADS_FIELD";

    public static bool is_remove_ads {
        set {
            PlayerPrefs.SetInt(REMOVE_ADS_FIELD, value ? 1 : 0);
        }
        get {
            return PlayerPrefs.GetInt(REMOVE_ADS_FIELD, 0) == 1;
        }
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// One less than the rounded product of the two constants; for a product of 5.2, RoundToInt
    /// gives 5 and the price is 4.
    /// </summary>
    public static int price_unit {
        get {
            //5 - 99 cents
            return Mathf.RoundToInt(constants.REMOVE_ADS_PRICE * constants.RATE_USD_UNIT) - 1;
        }
    }
    public static void work() {
        var gc = game_controller.instance();
        // With enough money, the negative price is passed to set_money_unit, the flag is saved and
        // the button is removed; otherwise the shop opens.
        if (gc.get_money_unit() >= price_unit) {
            gc.set_money_unit(-price_unit);
            remove_ads.is_remove_ads = true;
            string s = string_localized.remove_ads() + ": " + string_localized.successful();

            gc.show_message(s);
            Destroy(helper.get_child(gc.play_popup_clone, "remove_ads_btn"));

            analytics.ADS("REMOVED");
        } else {
            gc.shop("remove_ads");
        }

    }

}
