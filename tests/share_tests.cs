/*
 * Checks how the game shares and opens links: score, unit, enemy and level shares sent to
 * play.server and opened on Facebook, the server's refusal and the no-connection message, store,
 * page and developer links, the cross-promotion panel and the Amazon device check. Host.OpenedUrls
 * records opened links, and last_share reads what the server kept. share clicks a button, then
 * waits until no request is in flight.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

public class share_tests
{
	/// <summary>
	/// The last share that the server stand-in kept: title, character index, language.
	/// </summary>
	static string[] last_share()
	{
		// The server keeps its shares in a private field, so it is read by reflection, and under a
		// lock on play.server.
		List<string[]> shares = (List<string[]>)typeof(game_server.server).GetField("shares", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(play.server);
		lock (play.server) {
			return shares[shares.Count - 1];
		}
	}

	static string last_url()
	{
		return Host.OpenedUrls[Host.OpenedUrls.Count - 1];
	}

	static void share(string path)
	{
		play.click(path);
		// Waits at least three 0.05 s steps and keeps waiting while a request is in flight, for at
		// most 100 steps (5 seconds).
		for (int i = 0; i < 100 && (Host.RequestsInFlight > 0 || i < 3); i++) {
			play.wait(0.05f);
		}
	}

	[Fact]
	public void sharing_the_score_opens_facebook_with_the_servers_link()
	{
		play.start();
		share("Canvas/menu/share_btn");
		string[] kept = last_share();
		// The kept title is one of the random phrasings around a score of -1, and the language is
		// "us".
		Assert.Matches(@"^(GREAT!|WELL DONE!|GOOD JOB!|WELL PLAYED!) (Your best:|Best score) -1 - (TAP TO PLAY|CHALLENGE ME!)$", kept[0]);
		Assert.Equal("-1", kept[1]);
		Assert.Equal("us", kept[2]);
		Assert.StartsWith("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(play.server.url + "/share/"), last_url());
	}

	[Fact]
	public void a_refused_share_shows_the_servers_answer_and_no_server_shows_no_internet()
	{
		play.start();
		// An empty language makes the server refuse. Its error text is shown, and no link is
		// opened.
		string_localized.language_selected = "";
		share("Canvas/menu/share_btn");
		Assert.Contains("missing field: language", play.message());
		Assert.Empty(Host.OpenedUrls);

		// Without a server the game shows its no-connection message.
		play.start(with_server: false);
		share("Canvas/menu/share_btn");
		Assert.Equal("No internet connection, please check...", play.message());
	}

	[Fact]
	public void units_and_enemies_share_with_their_names_and_indexes()
	{
		play.start();
		share("Canvas/unlock_panel/share_unit_btn");
		Assert.Contains("CONGRATULATIONS! Unlocked successfully! Unit 2 - ", last_share()[0]);
		Assert.Equal("1", last_share()[1]);
		share("Canvas/unlock_panel/share_zombie_btn");
		Assert.Contains("Unlocked successfully! Zombie 3 - ", last_share()[0]);
		Assert.Equal("52", last_share()[1]);
		for (int i = 0; i < 10; i++) {
			share("Canvas/unlock_panel/share_score_btn");
			int index = int.Parse(last_share()[1]);
			// Ten score shares must each pick an index from 0 to 4 or from 50 to 54.
			Assert.True(index >= 0 && index <= 4 || index >= 50 && index <= 54, "index " + index);
		}
	}

	[Fact]
	public void a_share_popup_shares_the_level_or_car_likes_rates_and_gives_the_youtube_bonus()
	{
		play.start(play.prefs_with("SelectedLevel", 3, "SelectedCar", 2));
		play.click("Canvas/menu/game_over_btn");
		play.wait(0.1f);
		share("Canvas/message_popup(Clone)/share_btn");
		// The shared index is either 3 or 52.
		Assert.Contains(last_share()[1], new[] { "3", "52" });
		Assert.StartsWith("I COMPLETED LEVEL 3  - ", last_share()[0]);
		play.click("Canvas/message_popup(Clone)/fb_btn");
		Assert.Equal(constants.URL_PAGE_FB, last_url());
		play.click("Canvas/message_popup(Clone)/rate_btn");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.mega.four", last_url());
		play.click("Canvas/message_popup(Clone)/youtube_btn");
		// 50 + 2 for the YouTube visit = 52.
		Assert.Equal(52, (int)Master.Stats.Gem);
		Assert.Equal("+2 coins \nReward visit Youtube channel.", play.message());
	}

	[Fact]
	public void more_games_opens_the_developer_page_and_quit_ends_the_game()
	{
		play.start();
		play.click("Canvas/menu/more_game_btn");
		Assert.Equal(constants.URL_DEVELOPER_ANDROID, last_url());
		play.click("Canvas/menu/quit_btn");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void the_cross_promotion_panel_turns_through_the_other_games_and_opens_their_store()
	{
		play.start();
		play.wait(0.3f);
		List<string> names = new List<string>();
		for (int i = 0; i < 5; i++) {
			play.click("Canvas/next_ad_btn");
			names.Add(play.text("Canvas/ads_panel/name_txt"));
		}
		// Five clicks go through the four other games in order, then wrap back to the first.
		Assert.Equal(new[] { "Puzzle ABC VIP: Learn Alphabet", "Puzzle ABC: Learn Alphabet", "Racing Climb Mountain", "Puzzle ABC: Princess", "Puzzle ABC VIP: Learn Alphabet" }, names);
		Assert.Equal("com.alphabet.princess.VIP", play.find("Canvas/ads_panel/logo_img").GetComponent<UnityEngine.UI.Image>().sprite.name);
		play.click("Canvas/ads_panel");
		Assert.Equal("https://play.google.com/store/apps/details?id=com.alphabet.princess.VIP", last_url());
		Assert.Contains("ANALYTICS MARKETING: com.alphabet.princess.VIP", play.output.ToString());

		// An Amazon Fire model makes the panel open the Amazon store link instead of Google Play.
		Host.DeviceManufacturer = "Amazon";
		Host.DeviceModel = "KFAUWI";
		play.click("Canvas/ads_panel");
		Assert.Equal("https://www.amazon.com/gp/mas/dl/android?p=com.alphabet.princess.VIP", last_url());

		// With no games left, the next click removes the panel.
		ads_games.list.Clear();
		play.click("Canvas/next_ad_btn");
		Assert.Null(play.find("Canvas/ads_panel"));
	}

	[Fact]
	public void only_an_amazon_fire_device_counts_as_amazon()
	{
		// Both manufacturer and model count: Amazon with AFTMM passes, but Amazon with Echo and a
		// KF model from Google do not.
		Host.DeviceManufacturer = "Amazon";
		Host.DeviceModel = "AFTMM";
		Assert.True(helper.is_amazon);
		Host.DeviceModel = "Echo";
		Assert.False(helper.is_amazon);
		Host.DeviceManufacturer = "Google";
		Host.DeviceModel = "KF-phone";
		Assert.False(helper.is_amazon);
	}
}
