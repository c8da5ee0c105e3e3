/*
 * Checks the daily gift: the popup opened from gift_btn, the diamonds for each day of a streak,
 * and how daily_reward keeps claimed days. DAILY_REWARD_DATA holds dates in dd_MM_yyyy form joined
 * by '|'. COUNT_DAY_4_PLUS counts claims made on day 4 or later. The first two tests play through
 * the popup. The last two call daily_reward directly after Host.Reset, setting
 * today_month_year_server so that the server's date is the one compared.
 */
using System;
using UnityEngine;
using UnityHost;
using Xunit;

public class gift_tests
{
	/// <summary>
	/// Formats a date relative to today as the game stores it: day(-1) is yesterday, day(0) today.
	/// </summary>
	static string day(int offset)
	{
		return DateTime.Today.AddDays(offset).ToString("dd_MM_yyyy");
	}

	static void open_gift()
	{
		// The gift button is clicked only after 2.5 seconds of play.
		play.wait(2.5f);
		play.click("Canvas/gift_btn");
	}

	[Fact]
	public void claiming_day_1_adds_the_diamonds_keeps_the_day_and_closes_the_offer()
	{
		// A stale day-4+ count of 5 with no saved days: claiming day 1 must reset it to 0.
		play.start(play.prefs_with("COUNT_DAY_4_PLUS", 5));
		open_gift();
		Assert.Equal("TODAY'S GIFT", play.text("Canvas/gift_popup(Clone)/title_txt"));
		Assert.Equal("Day 4+", play.text("Canvas/gift_popup(Clone)/item_4/day_txt"));
		Assert.Equal("+8", play.text("Canvas/gift_popup(Clone)/item_4/unit_txt"));
		// Only the current day's item has a get button.
		Assert.Null(play.find("Canvas/gift_popup(Clone)/item_2/get_btn"));
		play.click("Canvas/gift_popup(Clone)/item_1/get_btn");

		Assert.Null(play.find("Canvas/gift_popup(Clone)"));
		Assert.Equal("+4 diamonds \nDay 1", play.message());
		// 50 starting diamonds + 4 for day 1 = 54.
		Assert.Equal(54, (int)Master.Stats.Gem);
		Assert.Equal(day(0), PlayerPrefs.GetString("DAILY_REWARD_DATA"));
		Assert.Equal(0, daily_reward.get_count_day_4_plus());
		// After a claim the gift button stays at half scale.
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), play.find("Canvas/gift_btn").transform.localScale);

		// Reopening on the same day shows a message instead of get buttons.
		play.click("Canvas/gift_btn");
		Assert.Equal("You've received rewards today", play.text("Canvas/gift_popup(Clone)/message_txt"));
		Assert.NotNull(play.find("Canvas/gift_popup(Clone)/message_panel"));
		Assert.Null(play.find("Canvas/gift_popup(Clone)/item_1/get_btn"));
		play.click("Canvas/gift_popup(Clone)/close_btn");
		Assert.Null(play.find("Canvas/gift_popup(Clone)"));
	}

	[Fact]
	public void the_fourth_day_in_a_row_counts_up_the_day_4_plus_claims()
	{
		// Three saved days in a row up to yesterday make today day 4+, so the count goes from 2 to
		// 3 and is reported to analytics.
		play.start(play.prefs_with("DAILY_REWARD_DATA", day(-3) + "|" + day(-2) + "|" + day(-1), "COUNT_DAY_4_PLUS", 2));
		open_gift();
		Assert.Null(play.find("Canvas/gift_popup(Clone)/item_3/get_btn"));
		play.click("Canvas/gift_popup(Clone)/item_4/get_btn");
		Assert.Equal("+8 diamonds \nDay 4+", play.message());
		Assert.Equal(3, daily_reward.get_count_day_4_plus());
		Assert.Contains("ANALYTICS FRAUD: gift|day_4_plus|3", play.output.ToString());
	}

	[Fact]
	public void the_streak_grows_to_day_4_plus_and_keeps_four_days()
	{
		Host.Reset(null);
		// The saved date is the device's today but the server says tomorrow, so the streak counts
		// from the server's date.
		daily_reward.today_month_year_server = DateTime.Today.AddDays(1);
		PlayerPrefs.SetString("DAILY_REWARD_DATA", day(0));
		Assert.True(daily_reward.is_day_2(), "the server's day, not the device's, comes after yesterday");
		daily_reward.today_month_year_server = DateTime.Today;
		PlayerPrefs.SetString("DAILY_REWARD_DATA", day(-1));
		Assert.True(daily_reward.is_day_2() && !daily_reward.is_day_3());
		PlayerPrefs.SetString("DAILY_REWARD_DATA", day(-2) + "|" + day(-1));
		Assert.True(daily_reward.is_day_3() && !daily_reward.is_day_4_plus());
		// Four saved days: saving today's claim drops the oldest and keeps four dates, and today
		// is then no longer available.
		PlayerPrefs.SetString("DAILY_REWARD_DATA", day(-4) + "|" + day(-3) + "|" + day(-2) + "|" + day(-1));
		Assert.True(daily_reward.is_available() && daily_reward.is_day_4_plus());
		daily_reward.save_reward();
		Assert.Equal(day(-3) + "|" + day(-2) + "|" + day(-1) + "|" + day(0), PlayerPrefs.GetString("DAILY_REWARD_DATA"));
		Assert.False(daily_reward.is_available());
		Assert.True(daily_reward.is_day_4_plus());
	}

	[Fact]
	public void a_missed_day_starts_again_at_day_1()
	{
		Host.Reset(null);
		daily_reward.today_month_year_server = DateTime.Today;
		// Days -3 and -2 leave yesterday out, so the streak is broken and saving keeps only today.
		PlayerPrefs.SetString("DAILY_REWARD_DATA", day(-3) + "|" + day(-2));
		Assert.True(daily_reward.is_available());
		Assert.False(daily_reward.is_day_2() || daily_reward.is_day_3() || daily_reward.is_day_4_plus());
		daily_reward.save_reward();
		Assert.Equal(day(0), PlayerPrefs.GetString("DAILY_REWARD_DATA"));
	}
}
