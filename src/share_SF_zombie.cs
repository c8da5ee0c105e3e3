/*
 * Share actions for a score, a unit or an enemy. Each one plays a click sound, picks localized
 * cheer and call-to-action texts at random, sends them with an image index to
 * game_controller.share and logs an analytics event. The static IDs and game_over_result must be
 * set before these are called. Unit images start at index 0 and enemy images at
 * SHARE_INDEX_INCREASE, each 1-based ID shifted down by one.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class share_SF_zombie : MonoBehaviour
{
    public static string game_over_result = string.Empty;
    public static string unitSelectedID = "-1";
    public static string enemyID = "-1";
    private const int SHARE_INDEX_INCREASE = 50;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    int get_random_share_index
    {
        get
        {
            // An even draw from 1 to 10 picks a unit. The next draw shares last_random, so it
            // never equals this number: after a 4, unit index 4 is skipped that time. A list with
            // one entry gives index 0 directly.
            var is_unit = helper.random_not_duplicate(1, 10) % 2 == 0;
            print(is_unit);
            if (is_unit)
            {
                return helper.random_not_duplicate(0, Master.UnitData.listUnitData.Count - 1);
            }

            return SHARE_INDEX_INCREASE + helper.random_not_duplicate(0, Master.EnemyData.listEnemyData.Count - 1);
        }
    }

    public void share_score()
    {
        Master.Audio.PlaySound("snd_click", 0.3f);
        print("share score");
        string cheer = string.Empty;
        // random(1, 4) maps five equal draws to 1, 1, 2, 3 and 4, so great_ comes up two times in
        // five.
        switch (helper.random(1, 4))
        {
            case 1:
                cheer = string_localized.great_();
                break;
            case 2:
                cheer = string_localized.well_done() + "!";
                break;
            case 3:
                cheer = string_localized.good_job() + "!";
                break;
            default:
                cheer = string_localized.well_played() + "!";
                break;
        }

        string txt = string.Empty;
        switch (helper.random(1, 2))
        {
            case 1:
                txt = string_localized.tap_to_play();
                break;
            default:
                txt = string_localized.challenge_me_();
                break;
        }

        game_controller.instance().share(cheer, game_over_result, txt, get_random_share_index);

        analytics.UI("share", "score", string.Empty);
    }


    /// <summary>
    /// IDs are 1-based and read with int.Parse, which throws on non-numeric text. Unit "3" shares
    /// index 2.
    /// </summary>
    private int unit_share_index => int.Parse(unitSelectedID) - 1;

    public void share_unit()
    {
        Master.Audio.PlaySound("snd_click", 0.3f);

        print("share unit");

        var selectedUnit = Master.UnitData.GetUnitDataWithUpgradeByID(unitSelectedID);
        var message = string_localized.unlocked_successfully_() + " " + selectedUnit.UnitName;
        string txt = string.Empty;
        // Cannot repeat the value of the last random_not_duplicate call made anywhere. So when no
        // other draw came between, the text differs from the previous unit or enemy share.
        switch (helper.random_not_duplicate(1, 3))
        {
            case 1:
                txt = string_localized.tap_to_play();
                break;
            case 2:
                txt = string_localized.click_to_get();
                break;
            case 3:
                txt = string_localized.click_to_receive();
                break;
            default:
                txt = string_localized.challenge_me_();
                break;
        }

        game_controller.instance().share(string_localized.congratulations_(), message, txt, unit_share_index);

        analytics.UI("share", "unit", unitSelectedID);
    }

    /// <summary>
    /// Enemy "3" shares index 50 + 3 - 1 = 52.
    /// </summary>
    private int zombie_share_index => SHARE_INDEX_INCREASE + int.Parse(enemyID) - 1;


    public void share_zombie()
    {
        Master.Audio.PlaySound("snd_click", 0.3f);

        print("share zombie");


        var selectedEnemy = Master.EnemyData.GetEnemyDataByID(enemyID);
        var message = string_localized.unlocked_successfully_() + " " + selectedEnemy.EnemyName;
        string txt = string.Empty;
        switch (helper.random_not_duplicate(1, 3))
        {
            case 1:
                txt = string_localized.tap_to_play();
                break;
            case 2:
                txt = string_localized.click_to_get();
                break;
            case 3:
                txt = string_localized.click_to_receive();
                break;
            default:
                txt = string_localized.challenge_me_();
                break;
        }

        game_controller.instance().share(string_localized.congratulations_(), message, txt, zombie_share_index);

        analytics.UI("share", "zombies", enemyID);
    }
}
