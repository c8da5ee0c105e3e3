using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityHost;
using Xunit;

public class ads_tests
{
	/// <summary>
	/// The button is instantiated at runtime, hence the (Clone) suffix, so play.find gives null
	/// whenever no video is offered.
	/// </summary>
	const string VIDEO_BTN = "Canvas/video_btn(Clone)";

	[Fact]
	public void a_rewarded_video_gives_25_diamonds_and_its_button_comes_back()
	{
		play.start();
		play.wait(1);
		// At one second no video is offered yet; by 2.5 seconds the button must exist.
		Assert.Null(play.find(VIDEO_BTN));
		play.wait(1.5f);
		play.click(VIDEO_BTN);
		// The button goes away on the click itself, before the stub's posted frames bring the
		// reward.
		Assert.Null(play.find(VIDEO_BTN));
		play.wait(0.3f);
		// The starting balance is 50 (a_life_reward_grants_no_diamonds keeps it), so one reward
		// gives 50 + 25 = 75.
		Assert.Equal(75, (int)Master.Stats.Gem);
		Assert.Equal("+25 diamonds \nReward video!", play.message());
		Assert.Equal(1, PlayerPrefs.GetInt("QUEST_PROGRESS_07"));
		// After this wait the button must be offered again for the next video.
		play.wait(2.5f);
		Assert.NotNull(play.find(VIDEO_BTN));

		// A newly loaded scene's controller copy gives the kept controller a new button, which works.
		UnityEngine.Object.Destroy(play.find(VIDEO_BTN));
		// Object.Destroy takes effect at the end of a frame, so a frame runs before a second
		// game_controller is created.
		Host.Frame();
		new GameObject("game_controller").AddComponent<game_controller>();
		play.wait(2.5f);
		play.click(VIDEO_BTN);
		play.wait(0.3f);
		// 75 + 25 = 100 shows that the new button pays out through the controller that was kept.
		Assert.Equal(100, (int)Master.Stats.Gem);
	}

	[Fact]
	public void without_admob_the_gift_popup_video_plays_through_unity_ads_and_only_a_finished_ad_rewards()
	{
		// Every AdMob load fails, so the gift popup's video has to go through Unity Ads.
		play.start(switches: () => MobileAds.TestFailLoads = true);
		play.wait(2.5f);
		play.click("Canvas/gift_btn");
		play.click("Canvas/gift_popup(Clone)/video_btn");
		Assert.True(Advertisement.isShowing);
		// The game is paused while the Unity ad shows, and time scale returns to 1 once it ends.
		Assert.Equal(0, Time.timeScale);
		play.wait(0.3f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(75, (int)Master.Stats.Gem);
		Assert.Contains("ANALYTICS UI: video|refer_gift|", play.output.ToString());

		// A skipped Unity ad must leave the balance at 75.
		Advertisement.TestShowResult = ShowResult.Skipped;
		play.wait(2.5f);
		play.click(VIDEO_BTN);
		play.wait(0.3f);
		Assert.Equal(75, (int)Master.Stats.Gem);
	}

	[Fact]
	public void a_life_reward_grants_no_diamonds()
	{
		play.start();
		play.wait(2.5f);
		// The true argument asks for a life reward instead of diamonds.
		game_controller.Instance.show_video_ads(true, "level");
		play.wait(0.3f);
		Assert.Equal(50, (int)Master.Stats.Gem);
		// The AdMob video did play to its end, so the unchanged 50 comes from the reward kind and
		// not from a failed ad.
		Assert.Contains("ADMOB: rewarded video watched to the end", play.output.ToString());
	}

	[Fact]
	public void every_seventh_call_shows_an_interstitial_unless_ads_are_removed()
	{
		play.start();
		play.wait(0.5f);
		// The first six calls only count up. The seventh shows the ad and resets the counter to 0.
		for (int i = 0; i < 6; i++) {
			play.click("Canvas/menu/interstitial_btn");
		}
		Assert.DoesNotContain("ADMOB: show interstitial", play.output.ToString());
		play.click("Canvas/menu/interstitial_btn");
		Assert.Contains("ADMOB: show interstitial", play.output.ToString());
		Assert.Equal(0, game_controller.count_interstitial);

		// A hidden interstitial is replaced by a new one for the next call.
		game_controller.Instance.GetComponent<admob_v4>().hide_ads_interstitial();
		play.wait(0.2f);
		// Setting the counter to 6 makes the next click the seventh call.
		game_controller.count_interstitial = 6;
		// Output is cleared so that the next Contains check sees only this click.
		play.output.GetStringBuilder().Clear();
		play.click("Canvas/menu/interstitial_btn");
		Assert.Contains("ADMOB: show interstitial", play.output.ToString());

		// With ads removed, the seventh call is logged as blocked and nothing is shown.
		remove_ads.is_remove_ads = true;
		play.wait(0.2f);
		game_controller.count_interstitial = 6;
		play.output.GetStringBuilder().Clear();
		play.click("Canvas/menu/interstitial_btn");
		Assert.Contains("ANALYTICS ADS: interstitial|remove|blocked", play.output.ToString());
		Assert.DoesNotContain("ADMOB: show interstitial", play.output.ToString());
	}

	[Fact]
	public void the_banner_waits_for_admob_and_falls_back_to_applovin()
	{
		play.start();
		play.click("Canvas/menu/banner_async_btn");
		// The async banner waits for AdMob instead of showing at once, and the AdMob banner
		// appears at the bottom by 1.2 seconds.
		Assert.DoesNotContain("ADMOB: show banner", play.output.ToString());
		play.wait(1.2f);
		Assert.Contains("ADMOB: show banner (Bottom)", play.output.ToString());
		play.click("Canvas/menu/hide_banner_btn");
		// Hiding the banner also reaches AppLovin, even though AdMob's banner is the one showing.
		Assert.Contains("APPLOVIN: hide banner", play.output.ToString());

		// With AdMob loads failing, the delayed banner falls back to AppLovin. That happens
		// between 0.5 and 1.2 seconds.
		play.start(switches: () => MobileAds.TestFailLoads = true);
		play.click("Canvas/menu/banner_delay_btn");
		play.wait(0.5f);
		Assert.DoesNotContain("APPLOVIN: show banner", play.output.ToString());
		play.wait(0.7f);
		Assert.Contains("APPLOVIN: show banner at (-10000, -50000)", play.output.ToString());

		remove_ads.is_remove_ads = true;
		play.click("Canvas/menu/banner_btn");
		Assert.Contains("ANALYTICS ADS: banner|remove|blocked", play.output.ToString());
	}

	[Fact]
	public void removing_ads_takes_499_diamonds_or_opens_the_shop()
	{
		// Coins 449 plus the 50 welcome diamonds make exactly 499, so buying ad removal leaves 0.
		play.start(play.prefs_with("Coins", 449));
		play.wait(1.2f);
		play.click("Canvas/play_popup(Clone)/remove_ads_btn");
		Assert.Equal(0, (int)Master.Stats.Gem);
		Assert.True(remove_ads.is_remove_ads);
		Assert.Equal("Remove ads: Successful", play.message());
		Assert.Null(play.find("Canvas/play_popup(Clone)/remove_ads_btn"));

		// With 448 coins the balance of 498 is one short: nothing is spent, and the shop panel
		// opens instead.
		play.start(play.prefs_with("Coins", 448));
		play.wait(1.2f);
		Assert.Null(play.find("Canvas/shop_panel"));
		play.click("Canvas/play_popup(Clone)/remove_ads_btn");
		Assert.Equal(498, (int)Master.Stats.Gem);
		Assert.False(remove_ads.is_remove_ads);
		Assert.NotNull(play.find("Canvas/shop_panel"));
	}

	[Fact]
	public void ad_keys_follow_the_identifier_and_an_unknown_one_takes_the_first_games()
	{
		// This identifier picks the second set of keys and a top banner.
		play.start(identifier: "com.alphabet.princess");
		Host.Frame();
		Assert.Contains("ADMOB: load banner ADMOB_ANDROID_BANNER_ID_2 (Top)", play.output.ToString());
		Assert.Contains("UNITY ADS: initialize UNITY_ANDROID_GAME_ID_2", play.output.ToString());

		play.start(identifier: "com.unknown.game");
		Host.Frame();
		// An unknown identifier logs a warning and falls back to the first game's keys.
		Assert.Contains("WARNING: NO ADS DATA", play.output.ToString());
		Assert.Contains("ADMOB: load banner ADMOB_ANDROID_BANNER_ID_1 (Top)", play.output.ToString());
	}
}
