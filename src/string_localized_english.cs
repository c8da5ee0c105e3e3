/*
 * Holds the English side of string_localized. LANGUAGE_INIT builds the list of supported languages
 * and picks the one kept in PlayerPrefs, and each static method returns one fixed English text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The language list and the game's texts in English, the default language.
/// </summary>
public partial class string_localized
{
	/// <summary>
	/// Fills the language list and selects the kept language (English by default); language_selected
	/// holds its code.
	/// </summary>
	public static void LANGUAGE_INIT()
	{
		// Each entry pairs a language constant with a short code. The first entry, EN, also serves
		// as the fallback below.
		LIST_LANGUAGE_OBJ = new List<language_obj>() {
			new language_obj(EN, "us"), new language_obj(RU, "ru"), new language_obj(PO, "pt"),
			new language_obj(VN, "vn"), new language_obj(TR, "tr"), new language_obj(DE, "de"),
			new language_obj(FR, "fr"), new language_obj(ES, "es"), new language_obj(KR, "kr"),
			new language_obj(JP, "jp"), new language_obj(CN, "cn"), new language_obj(TW, "tw"),
			new language_obj(IT, "it"), new language_obj(ID, "id")
		};
		// The stored setting holds one of the language constants; EN is used when nothing was
		// stored.
		string name = PlayerPrefs.GetString(SETTING_LANGUAGE, EN);
		// A stored value that matches none of the fourteen names falls back to index 0, the EN
		// entry, instead of failing.
		language_obj selected = LIST_LANGUAGE_OBJ.Find(l => l.name == name) ?? LIST_LANGUAGE_OBJ[0];
		language_selected = selected.code;
	}

	/// <summary>
	/// Each text is a method named after its English wording, with spaces and punctuation turned
	/// into underscores: your_best_ gives "Your best:", and no_internet_connection__please_check___
	/// gives the text ending in three dots.
	/// </summary>
	public static string best_score() { return "Best score"; }
	public static string challenge_me_() { return "Challenge me!"; }
	public static string click_to_get() { return "Click to get"; }
	public static string click_to_receive() { return "Click to receive"; }
	public static string come_and_catch_me_() { return "Come and catch me!"; }
	public static string come_and_grab_sweets_() { return "Come and grab sweets!"; }
	public static string come_catch_it___() { return "Come catch it!!!"; }
	public static string congratulations_() { return "Congratulations!"; }
	public static string day() { return "Day"; }
	public static string free() { return "Free"; }
	public static string get() { return "Get"; }
	public static string good_job() { return "Good job"; }
	public static string great_() { return "Great!"; }
	public static string my_god__you_re_so_lucky_() { return "My god, you're so lucky!"; }
	public static string new_game_play__absolutely_addictive_() { return "New game play, absolutely addictive!"; }
	public static string no_internet_connection__please_check___() { return "No internet connection, please check..."; }
	public static string remove_ads() { return "Remove ads"; }
	public static string reward() { return "Reward"; }
	public static string successful() { return "Successful"; }
	public static string tap_to_play() { return "Tap to play"; }
	public static string thank_you() { return "thank you"; }
	public static string today_s_gift() { return "Today's gift"; }
	public static string unlocked_successfully_() { return "Unlocked successfully!"; }
	public static string waiting_for_you_() { return "Waiting for you!"; }
	public static string well_done() { return "Well done"; }
	public static string well_played() { return "Well played"; }
	public static string you_ve_received_rewards_today() { return "You've received rewards today"; }
	public static string your_best_() { return "Your best:"; }
}
