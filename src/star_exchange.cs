/*
 * Builds a gem-for-stars exchange list. For each item it derives a gem price and a star amount
 * from its USD price and fills the labels. It enables and brightens the buy button only when the
 * player has enough gems. A purchase changes Master.Stats.Gem; Update notices the new total on the
 * next frame and reruns init, so every item's affordability refreshes.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class star_exchange : MonoBehaviour
{
    public List<GameObject> items;
    public List<float> list_prices;
    public List<Sprite> list_star_img;


    private void init()
    {
        print(list_star_img.Count);
        // items, list_prices and list_star_img are read by the same index, so each list needs at
        // least as many entries as items.
        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = items[i];
            float price_average_usd = list_prices[i];
            Sprite stars = list_star_img[i];
            // Each amount is rounded separately from the unrounded product, so stars need not
            // equal gems times RATE_UNIT_STARS. For example, a product of 12.4 with a star rate of
            // 10 costs 12 gems for 124 stars.
            int amount_unit = Mathf.RoundToInt(price_average_usd * constants.RATE_USD_UNIT);
            int amount_stars = Mathf.RoundToInt(price_average_usd * constants.RATE_USD_UNIT *
                                                constants.RATE_UNIT_STARS);

            helper.get_child(helper.get_child(item, "Value"), "ValueLabel").GetComponent<UILabel>().text =
                helper.format_thousand_space(amount_stars);
            var priceObject = helper.get_child(helper.get_child(item, "Price"), "PriceLabel");
            var bg = helper.get_child(helper.get_child(item, "Price"), "BG");
            priceObject.GetComponent<UILabel>().text = amount_unit.ToString();

            bool can = Master.Stats.Gem >= amount_unit;


            // The click handler is replaced only for affordable items. Unaffordable ones rely on
            // the button being disabled below.
            if (can)
            {
                bg.GetComponent<UIButton>().onClick.Clear();
                // Each closure captures this iteration's own locals, so every button charges its
                // own price and grants its own stars.
                bg.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
                {
                    print("ex change star");
                    Master.Stats.Gem = Master.Stats.Gem - amount_unit;
                    Master.Stats.Star = Master.Stats.Star + amount_stars;
                    string msg = "+" + helper.format_thousand_space(amount_stars)
                                 + " stars.";
                    game_controller.Instance.show_message(msg,
                        img_more: stars);
                    Master.Audio.PlaySound("snd_getReward");
                    analytics.FINANCIAL("stars", amount_stars.ToString(), string.Empty);
                }));
            }

            helper.get_child(helper.get_child(item, "Price"), "BG").GetComponent<UIButton>().enabled = can;

            if (helper.get_child(helper.get_child(item, "Price"), "BG").GetComponent<TweenColor>() != null)
            {
                helper.get_child(helper.get_child(item, "Price"), "BG").GetComponent<TweenColor>().enabled = can;
            }

            // Unaffordable prices are drawn with reduced alpha.
            var color = can ? helper.color_from_hex("#ffffffff") : helper.color_from_hex("#ffffff79");
            helper.get_child(helper.get_child(item, "Price"), "BG").GetComponent<UITexture>().color = color;
            helper.get_child(helper.get_child(item, "Price"), "PriceLabel").GetComponent<UILabel>().color = color;
            helper.get_child(helper.get_child(item, "Price"), "Icon").GetComponent<UITexture>().color = color;
        }
    }

    // Use this for initialization
    void Start()
    {
        init();
        last_unit = Master.Stats.Gem;
    }

    /// <summary>
    /// Static, so every star_exchange instance shares the last seen gem total.
    /// </summary>
    private static ObscuredInt last_unit;

    // Update is called once per frame
    void Update()
    {
        if (Master.Stats.Gem != last_unit)
        {
            last_unit = Master.Stats.Gem;
            print("DETECT CHANGE DIAMONDS");
            init();
        }
    }
}
