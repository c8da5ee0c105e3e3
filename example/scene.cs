/*
 * Builds the game's scene in code at startup. load makes every object between Host.BeginScene and
 * Host.FinishLoading. It fills the component fields an editor would keep, and wires each button's
 * click to a game_controller method or to a local delegate. Every object comes from make, which
 * gives it a RectTransform, parents it without moving it and then adds the listed components; text
 * and button add labels and listeners on top. Templates go under the inactive prefabs root, and
 * live UI goes under the Canvas kept in the static canvas field.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// Does Unity's part: builds the game's one scene in code, with the prefabs, inspector fields and
/// OnClick wiring that the editor would hold. Prefabs live under the inactive root "prefabs".
/// </summary>
public static class scene
{
	public static GameObject canvas;

	public static void load()
	{
		Host.BeginScene();
		GameObject camera = make("Main Camera", null, typeof(Camera));
		// Camera.main is assigned by hand, so later reads of Camera.main return this camera.
		Camera.main = camera.GetComponent<Camera>();
		Camera.main.orthographicSize = 5;
		// 0.5625 is 9/16, a portrait view: with orthographicSize 5 the camera sees 10 units high
		// and 10 × 0.5625 = 5.625 units wide.
		Camera.main.aspect = 0.5625f;
		GameObject player = make("player", null, typeof(SpriteRenderer));
		player.GetComponent<SpriteRenderer>().sprite = sprite("player");

		GameObject prefabs = make("prefabs", null);
		// Made inactive before anything is put under it, so every child has activeInHierarchy
		// false. GameObject.Find, by name or by path, and FindObjectOfType then pass over these
		// templates.
		prefabs.SetActive(false);
		canvas = make("Canvas", null, typeof(Canvas), typeof(GUI_manager), typeof(notes));
		canvas.GetComponent<notes>().note = "The game's one scene, built by the example.";

		//--------------------------------------SHOP (NGUI)
		GameObject shop_panel = make("shop_panel", canvas);
		shop_bridge bridge = make("shop_bridge", canvas, typeof(shop_bridge)).GetComponent<shop_bridge>();
		bridge.item_free = shop_item("item_free", shop_panel, false);
		bridge.item_1_usd = shop_item("item_1_usd", shop_panel, false);
		bridge.item_5_usd = shop_item("item_5_usd", shop_panel, false);
		bridge.item_50_usd = shop_item("item_50_usd", shop_panel, false);
		// The panel is hidden only after its items are built and assigned, so the items start
		// hidden with it while the bridge keeps its references.
		shop_panel.SetActive(false);
		bridge.gift_btn = make("gift_btn", canvas, typeof(UIButton));

		//--------------------------------------GAME CONTROLLER
		GameObject controller = make("game_controller", null, typeof(game_controller), typeof(ads_1_data_v2),
			typeof(admob_v4), typeof(unity_ads), typeof(applovin), typeof(fb), typeof(IAP));
		// All the service components share this object, whose name must stay game_controller:
		// IAP.instance finds the IAP component by looking up that name.
		game_controller gc = controller.GetComponent<game_controller>();
		gc.message_popup = message_popup(prefabs);
		gc.gift_popup = gift_popup(prefabs);
		gc.loading_popup = make("loading_popup", prefabs, typeof(loading_obj), typeof(Image));
		gc.loading_popup.GetComponent<loading_obj>().message = "Loading...";
		text("Text", gc.loading_popup, "");
		gc.btn_video_prefab = button("video_btn", prefabs, "Free x25", null).GetComponent<Button>();
		gc.diamond_img = sprite("diamond");
		gc.diamond_2_img = sprite("diamond_2");
		gc.diamond_3_img = sprite("diamond_3");
		gc.diamond_4_img = sprite("diamond_4");

		//--------------------------------------MENU
		GameObject menu = make("menu", canvas, typeof(UIControllerFirstMenu));
		GameObject play_popup = make("play_popup", prefabs, typeof(Image));
		button("remove_ads_btn", play_popup, "Remove ads", null);
		menu.GetComponent<UIControllerFirstMenu>().play_popup = play_popup;
		make("skip_scene", canvas, typeof(skip_scene)).GetComponent<skip_scene>().UIController = menu;
		// A delegate is needed where the method takes an argument, here the "menu" place name.
		// Parameterless void methods such as gc.rate are passed as method groups.
		button("shop_btn", menu, "Shop", delegate() { gc.shop("menu"); });
		button("rate_btn", menu, "Rate", gc.rate);
		button("like_btn", menu, "Like", gc.like);
		button("more_game_btn", menu, "More games", gc.more_game);
		button("share_btn", menu, "Share", gc.share_score);
		// The game-over screen of the game shows a share popup.
		button("game_over_btn", menu, "Game over", delegate() { gc.show_message("Level 3 completed!", true, null, "I completed level 3"); });
		button("banner_btn", menu, "Banner", delegate() { gc.show_ads_banner(); });
		// Coroutine methods only run through StartCoroutine on gc. The controller is an active
		// root object, so the start is not refused the way it is on an inactive object.
		button("banner_async_btn", menu, "Banner async", delegate() { gc.StartCoroutine(gc.show_ads_banner_async()); });
		button("banner_delay_btn", menu, "Banner delay", delegate() { gc.StartCoroutine(gc.show_ads_banner_delay()); });
		button("hide_banner_btn", menu, "Hide banner", gc.hide_ads_banner);
		button("interstitial_btn", menu, "Interstitial", gc.show_ads_interstitial);
		button("interstitial_delay_btn", menu, "Interstitial delay", delegate() { gc.StartCoroutine(gc.show_ads_interstitial_delay()); });
		button("loading_btn", menu, "Loading", delegate() { gc.show_loading_popup(); });
		button("hide_loading_btn", menu, "Hide loading", gc.hide_loading_popup);
		button("test_btn", menu, "Test", gc.test);
		button("quit_btn", menu, "Quit", gc.quit);

		//--------------------------------------SHARES OF THE UNLOCK SCREEN
		share_SF_zombie.unitSelectedID = "2";
		share_SF_zombie.enemyID = "3";
		share_SF_zombie sf = make("unlock_panel", canvas, typeof(share_SF_zombie)).GetComponent<share_SF_zombie>();
		button("share_score_btn", sf.gameObject, "Share score", sf.share_score);
		button("share_unit_btn", sf.gameObject, "Share unit", sf.share_unit);
		button("share_zombie_btn", sf.gameObject, "Share zombie", sf.share_zombie);

		//--------------------------------------STAR EXCHANGE (NGUI)
		GameObject star_panel = make("star_panel", canvas);
		// The three lists line up by index: star_1 pairs with sprite stars_1 and price 0.1, and
		// star_3 pairs with stars_3 and 2. The lists are created first because the loop below only
		// adds to them.
		star_exchange stars = star_panel.AddComponent<star_exchange>();
		stars.items = new System.Collections.Generic.List<GameObject>();
		stars.list_star_img = new System.Collections.Generic.List<Sprite>();
		stars.list_prices = new System.Collections.Generic.List<float>() { 0.1f, 0.5f, 2f };
		for (int i = 1; i <= 3; i++) {
			stars.items.Add(shop_item("star_" + i, star_panel, true));
			stars.list_star_img.Add(sprite("stars_" + i));
		}

		//--------------------------------------CROSS PROMOTION
		GameObject ads_panel = make("ads_panel", canvas, typeof(ads_games), typeof(Button), typeof(Image));
		make("logo_img", ads_panel, typeof(Image));
		text("name_txt", ads_panel, "");
		text("description_txt", ads_panel, "");
		make("store_btn", ads_panel, typeof(Image));
		button("next_ad_btn", canvas, "Next game", ads_panel.GetComponent<ads_games>().refresh);

		//--------------------------------------FUEL BAR
		GameObject fuel_slider = make("fuel_slider", canvas, typeof(Slider));
		fuel_slider.GetComponent<Slider>().value = 100;
		progress_bar_color_helper fuel = make("fuel_bar", canvas, typeof(Image), typeof(progress_bar_color_helper)).GetComponent<progress_bar_color_helper>();
		fuel.bg_green = sprite("bg_green");
		fuel.bg_orange = sprite("bg_orange");
		fuel.bg_red = sprite("bg_red");
		fuel.fuel_slider = fuel_slider.GetComponent<Slider>();

		//--------------------------------------LEVEL LIST
		GameObject levels = make("levels", canvas, typeof(ScrollRect), typeof(selected_item_scrollview));
		GameObject content = make("Content", levels);
		selected_item_scrollview list = levels.GetComponent<selected_item_scrollview>();
		list.scrollRect = levels.GetComponent<ScrollRect>();
		list.contentPanel = content;
		for (int i = 0; i < 5; i++) {
			// index copies i on each pass. Delegates capture variables, not values, so capturing i
			// itself would give every button the value after the loop, 5, instead of 0 to 4.
			int index = i;
			// Items are stacked 100 units apart going down: Item0 at y 0 and Item4 at y -400, with
			// labels counting from Level 1.
			button("Item" + i, content, "Level " + (i + 1), delegate() { list.mark_selected(index); }).transform.localPosition = new Vector3(0, -100 * i, 0);
		}

		//--------------------------------------EFFECTS
		make("coin", canvas, typeof(Image), typeof(coin_rotator));
		make("shield", canvas, typeof(Image), typeof(CodeStage.AntiCheat.Examples.ActRotatorExample));
		make("logo", canvas, typeof(Image), typeof(effect_zoom));
		make("hint_img", canvas, typeof(Image), typeof(hide_seconds)).GetComponent<hide_seconds>().seconds_wait = 2;
		text("toast_txt", canvas, "Tap a level to play").gameObject.AddComponent<destroy_after_seconds>().seconds_wait = 5;
		GameObject tip = text("tip_txt", canvas, "Tip: collect the daily gift").gameObject;
		// close_tip_btn only deactivates the tip, which carries destroy_when_inactive; the tip
		// variable is captured by the close delegate.
		tip.AddComponent<destroy_when_inactive>();
		button("close_tip_btn", canvas, "Close tip", delegate() { tip.SetActive(false); });

		Host.FinishLoading();
	}

	//--------------------------------------PREFABS
	static GameObject message_popup(GameObject prefabs)
	{
		GameObject popup = make("message_popup", prefabs, typeof(popup_obj), typeof(Image));
		text("message_txt", popup, "Message");
		button("close_btn", popup, "X", null);
		button("ok_btn", popup, "OK", null);
		button("share_btn", popup, "Share", null);
		button("fb_btn", popup, "Like", null);
		// The YouTube delegate looks up game_controller.Instance at click time, because this
		// method cannot see load's local gc.
		button("youtube_btn", popup, "YouTube", delegate() { game_controller.Instance.bonus_visit_youtube(); });
		button("rate_btn", popup, "Rate", null);
		make("more_img", popup, typeof(Image));
		return popup;
	}

	static GameObject gift_popup(GameObject prefabs)
	{
		GameObject popup = make("gift_popup", prefabs, typeof(Image));
		text("title_txt", popup, "");
		// Four day slots with the same child names. The names repeat only under different item_
		// parents, so each child is told apart by its parent.
		for (int i = 1; i <= 4; i++) {
			GameObject item = make("item_" + i, popup, typeof(Image));
			button("get_btn", item, "", null);
			text("unit_txt", item, "");
			text("day_txt", item, "");
			make("check_img", item, typeof(Image));
			text("waiting_txt", item, "");
		}
		GameObject video_btn = button("video_btn", popup, "", null);
		text("amount_txt", video_btn, "");
		text("message_txt", popup, "");
		make("message_panel", popup, typeof(Image));
		button("close_btn", popup, "X", null);
		return popup;
	}

	/// <summary>
	/// An NGUI shop item: Value/ValueLabel, Price/PriceLabel and Price/BG; star packs add Price/Icon.
	/// </summary>
	static GameObject shop_item(string name, GameObject parent, bool is_star_pack)
	{
		GameObject item = make(name, parent);
		make("ValueLabel", make("Value", item), typeof(UILabel)).GetComponent<UILabel>().text = "...";
		GameObject price = make("Price", item);
		make("PriceLabel", price, typeof(UILabel)).GetComponent<UILabel>().text = "...";
		GameObject bg = make("BG", price, typeof(UIButton), typeof(UITexture));
		if (is_star_pack) {
			bg.AddComponent<TweenColor>();
			make("Icon", price, typeof(UITexture));
		}
		return item;
	}

	//--------------------------------------BUILDING BLOCKS
	static GameObject make(string name, GameObject parent, params Type[] components)
	{
		// Every object gets a RectTransform, even the camera and the player, because make always
		// asks for one.
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) {
			// false keeps the new object's local position, zero, instead of converting its world
			// position under the parent.
			go.transform.SetParent(parent.transform, false);
		}
		// Components are added after parenting, so each one is attached to an object already in
		// its final place, including the inactive spots under prefabs.
		foreach (Type t in components) {
			go.AddComponent(t);
		}
		return go;
	}

	static Text text(string name, GameObject parent, string value)
	{
		Text t = make(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = value;
		return t;
	}

	/// <summary>
	/// A UI button with its label in a child "Text"; on_click is wired as the inspector's OnClick.
	/// </summary>
	static GameObject button(string name, GameObject parent, string label, UnityAction on_click)
	{
		GameObject go = make(name, parent, typeof(Image), typeof(Button));
		text("Text", go, label);
		if (on_click != null) {
			go.GetComponent<Button>().onClick.AddListener(on_click);
		}
		return go;
	}

	static Sprite sprite(string name)
	{
		return new Sprite(name);
	}
}
