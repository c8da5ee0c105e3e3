/*
 * Tracks a daily reward streak in PlayerPrefs as a '|'-joined list of up to four dd_MM_yyyy dates
 * taken from the server-supplied date. The is_* queries compare today and yesterday with the last
 * stored date, and save_reward then either extends the list or restarts it at today. Claims on day
 * four or later have a separate counter under its own key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class daily_reward: MonoBehaviour
{
	const string DAILY_REWARD_DATA = "DAILY_REWARD_DATA";
	public static DateTime today_month_year_server;

	// Use this for initialization
	private void Start()
	{
		print(string.Format("is_available: {0}, rewarded: {1}, is day 2: {2}, is day 3: {3}, is day 4+: {4}",
				is_available(), !is_available(), is_day_2(), is_day_3(), is_day_4_plus()));
		print(string.Join("|", get_list_days().ToArray()));
	}

	// Update is called once per frame
	private void Update()
	{
	}

	static string today_month_year()
	{
		// Uses the server date, so today_month_year_server must be set before any streak check.
		return today_month_year_server.ToString("dd_MM_yyyy");
	}

	static string yesterday_month_year()
	{
		return today_month_year_server.AddDays(-1).ToString("dd_MM_yyyy");
	}

	static string last_day_month_year()
	{
		List<string> list_days = get_list_days();

		if (list_days.Count == 0)
			return string.Empty;

		return list_days[list_days.Count - 1];
	}

	static List<string> get_list_days()
	{
		// Split always returns at least one element, so the list has one entry even when nothing
		// has been stored yet.
		string[] list_days_data = PlayerPrefs.GetString(DAILY_REWARD_DATA, string.Empty).Split('|');

		return new List<string>(list_days_data);
	}

	const string COUNT_DAY_4_PLUS = "COUNT_DAY_4_PLUS";

	public static void save_reward()
	{
		List<string> list_days_to_save = new List<string>();

		// A consecutive day keeps the newest three stored dates and appends today, which caps the
		// list at four; for example a|b|c|d with d as yesterday becomes b|c|d|today. A broken
		// streak restarts the list with today alone.
		if (is_day_2())
		{
			List<string> list_days = get_list_days();

			if (list_days.Count >= 3)
				list_days_to_save.Add(list_days[list_days.Count - 3]);

			if (list_days.Count >= 2)
				list_days_to_save.Add(list_days[list_days.Count - 2]);

			if (list_days.Count >= 1)
				list_days_to_save.Add(list_days[list_days.Count - 1]);

			list_days_to_save.Add(today_month_year());
		} else
		{
			list_days_to_save.Add(today_month_year());
		}

		PlayerPrefs.SetString(DAILY_REWARD_DATA, string.Join("|", list_days_to_save.ToArray()));
	}

	public static bool is_available()
	{
		return !today_month_year().Equals(last_day_month_year());
	}

	public static bool is_rewarded()
	{
		return !is_available();
	}

	public static bool is_day_2()
	{
		// Once today is claimed, the list already ends with today, so two or more entries means
		// that claim continued a streak.
		if (is_rewarded())
			return (get_list_days().Count >= 2);

		return yesterday_month_year().Equals(last_day_month_year());
	}

	public static bool is_day_3()
	{
		if (is_rewarded())
			return (get_list_days().Count >= 3);

		// Before claiming, a yesterday match plus at least two stored entries means today's claim
		// would be the third date in a row.
		return (is_day_2() && (get_list_days().Count >= 2));
	}

	public static bool is_day_4_plus()
	{
		if (is_rewarded())
			return (get_list_days().Count >= 4);

		return (is_day_2() && (get_list_days().Count >= 3));
	}

	public static void count_day_4_plus()
	{
		int count_day_4 = PlayerPrefs.GetInt(COUNT_DAY_4_PLUS, 0) + 1;

		PlayerPrefs.SetInt(COUNT_DAY_4_PLUS, count_day_4);
	}

	public static void reset_day_4_plus()
	{
		PlayerPrefs.SetInt(COUNT_DAY_4_PLUS, 0);
	}

	public static int get_count_day_4_plus()
	{
		return PlayerPrefs.GetInt(COUNT_DAY_4_PLUS, 0);
	}
}
