/*
 * Drives the running game through the play helper to check the shop and star panels. Each test
 * starts a fresh game, reads labels and clicks price buttons by scene path, then checks the gem
 * balance in Master.Stats and the popup message. UnityPurchasing test switches decide whether a
 * purchase is declined, paid, or the store never initializes. The gem figures build on the 50 gems
 * a fresh game already holds.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class shop_tests
{
	const string ITEM_1 = "Canvas/shop_panel/item_1_usd";

	/// <summary>
	/// Pauses 0.2 seconds, then clicks the menu's shop button; every test except the star-panel one
	/// calls this right after play.start.
	/// </summary>
	static void open_shop()
	{
		play.wait(0.2f);
		play.click("Canvas/menu/shop_btn");
	}

	[Fact]
	public void the_shop_shows_the_store_prices_and_an_unpaid_purchase_gives_nothing()
	{
		play.start();
		open_shop();
		Assert.Equal("25", play.label("Canvas/shop_panel/item_free/Value/ValueLabel"));
		Assert.Equal("100", play.label(ITEM_1 + "/Value/ValueLabel"));
		Assert.Equal("$1.00", play.label(ITEM_1 + "/Price/PriceLabel"));
		Assert.Equal("5 000", play.label("Canvas/shop_panel/item_50_usd/Value/ValueLabel"));
		Assert.Equal("$50.00", play.label("Canvas/shop_panel/item_50_usd/Price/PriceLabel"));
		// TestPays is not set here, so the click ends in a declined payment and the balance stays
		// at the 50 starting gems.
		play.click(ITEM_1 + "/Price/BG");
		play.wait(0.2f);
		Assert.Equal("Purchase failed: PaymentDeclined", play.message());
		Assert.Equal(50, (int)Master.Stats.Gem);
	}

	[Fact]
	public void a_paid_purchase_adds_the_pack_and_thanks_the_player()
	{
		play.start();
		open_shop();
		// Set after startup and before the click, so only this purchase is paid; 550 below is the
		// 50 starting gems plus the 500-diamond pack.
		UnityPurchasing.TestPays = true;
		play.click("Canvas/shop_panel/item_5_usd/Price/BG");
		play.wait(0.2f);
		Assert.Equal(550, (int)Master.Stats.Gem);
		Assert.Equal("+500 diamonds.\nThank You!", play.message());
		Assert.Equal("diamond_3", play.find("Canvas/message_popup(Clone)/more_img").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void a_store_that_fails_to_start_leaves_the_price_tags_and_buys_nothing()
	{
		// The switch is set through the start callback, so the store fails while the game
		// launches; price labels then keep their placeholder while the values still show.
		play.start(switches: () => UnityPurchasing.TestFailInitialize = true);
		open_shop();
		Assert.Equal("...", play.label(ITEM_1 + "/Price/PriceLabel"));
		Assert.Equal("100", play.label(ITEM_1 + "/Value/ValueLabel"));
		play.click(ITEM_1 + "/Price/BG");
		Assert.Equal("Purchase failed: PurchasingUnavailable", play.message());
	}

	[Fact]
	public void refreshing_the_shop_replaces_the_buy_action()
	{
		play.start();
		open_shop();
		// Rebuilding the shop a second time must leave exactly one onClick entry on the button,
		// not a stacked second one.
		game_controller.Instance.init_or_update_shop(true);
		Assert.Single(play.find(ITEM_1 + "/Price/BG").GetComponent<UIButton>().onClick);
	}

	[Fact]
	public void a_star_pack_takes_its_gems_and_the_packs_follow_what_the_player_can_afford()
	{
		play.start();
		play.wait(0.2f);
		Assert.Equal("500", play.label("Canvas/star_panel/star_2/Value/ValueLabel"));
		Assert.True(play.find("Canvas/star_panel/star_2/Price/BG").GetComponent<UIButton>().enabled);
		// Star pack 3 is out of reach for 50 gems, so its button and tween are off and its texture
		// takes the dimmed color.
		UIButton dear = play.find("Canvas/star_panel/star_3/Price/BG").GetComponent<UIButton>();
		Assert.False(dear.enabled);
		Assert.False(dear.GetComponent<TweenColor>().enabled);
		Assert.Equal(helper.color_from_hex("#ffffff79"), dear.GetComponent<UITexture>().color);

		// Pack 1 takes 10 gems (50 to 40) and gives 100 stars; after 0.1 seconds pack 2, enabled
		// before, is disabled and its price label dimmed.
		play.click("Canvas/star_panel/star_1/Price/BG");
		Assert.Equal(40, (int)Master.Stats.Gem);
		Assert.Equal(100, (int)Master.Stats.Star);
		Assert.Equal("+100 stars.", play.message());
		play.wait(0.1f);
		Assert.False(play.find("Canvas/star_panel/star_2/Price/BG").GetComponent<UIButton>().enabled);
		Assert.Equal(helper.color_from_hex("#ffffff79"), play.find("Canvas/star_panel/star_2/Price/PriceLabel").GetComponent<UILabel>().color);
	}
}
