/*
 * Checks what a launch does with stored prefs and the server. A first run grants 50 welcome gems,
 * stores them under Coins, gets a nonzero device ID and shows a shaking gift button. A second run
 * on the same prefs grants nothing and reuses the ID. Games found on a device leave the
 * cross-promotion list, and without a server the game still starts with ID 0.
 */
using UnityEngine;
using Xunit;

public class startup_tests
{
	[Fact]
	public void first_run_welcomes_and_a_second_run_grants_nothing()
	{
		// Both starts use these prefs, so the second launch sees what the first one saved.
		string prefs = play.new_prefs();
		play.start(prefs);
		play.wait(2);
		Assert.Equal("+50 diamonds.\nWelcome GIFT from Lanvodex Game.", play.message());
		Assert.Equal(50, (int)Master.Stats.Gem);
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("us", string_localized.language_selected);
		int id = device.ID;
		Assert.NotEqual(0, id);
		Assert.DoesNotContain(new game("com.mega.four"), ads_games.list);
		GameObject gift = play.find("Canvas/gift_btn");
		Assert.Equal(Vector3.one, gift.transform.localScale);
		Assert.NotNull(gift.GetComponent<effect_shake>());

		play.start(prefs);
		play.wait(2);
		Assert.Null(play.message());
		Assert.Equal(50, (int)Master.Stats.Gem);
		Assert.Equal(id, device.ID);
		// The ID was kept from the first run, so no device ID request shows in the output.
		Assert.DoesNotContain("api/device_id", play.output.ToString());
		Assert.True(play.find("Canvas/gift_btn").activeSelf);
	}

	[Fact]
	public void games_installed_on_the_device_leave_the_cross_promotion_list()
	{
		// The first launch runs as com.mega.two on this device, so the second launch on the same
		// device lists it as installed alongside com.mega.four.
		play.start(identifier: "com.mega.two", device: "device-with-two-games");
		play.wait(1);
		play.start(device: "device-with-two-games");
		play.wait(1);
		Assert.DoesNotContain(new game("com.mega.two"), ads_games.list);
		Assert.DoesNotContain(new game("com.mega.four"), ads_games.list);
		Assert.Equal(3, ads_games.list.Count);
		Assert.Equal("com.mega.two|com.mega.four", string.Join("|", ads_games.LIST_INSTALLED_GAMES_ID));
	}

	[Fact]
	public void without_a_server_the_game_still_starts()
	{
		play.start(with_server: false);
		play.wait(2);
		// With no server there is no ID and no gift button, but the welcome gems are still granted
		// and nothing throws.
		Assert.Equal(0, device.ID);
		Assert.Null(GameObject.Find("Canvas/gift_btn"));
		Assert.Equal("+50 diamonds.\nWelcome GIFT from Lanvodex Game.", play.message());
		Assert.DoesNotContain("Exception", play.output.ToString());
	}
}
