/*
 * Plays through the game's UI pieces and effects: the message and loading popups, the zoom, shake
 * and coin-turn effects, the fuel bar's colours, the level list's kept scroll position, and
 * GUI_manager's single instance. Most tests start the game, click or slide a control, then step
 * frames with Host.Frame or play.wait. They read back scale, angles, sprite names and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

public class popup_effect_tests
{
	const string POPUP = "Canvas/message_popup(Clone)";

	[Fact]
	public void a_message_popup_shows_its_text_hides_the_share_buttons_and_closes_with_ok_or_escape()
	{
		play.start();
		play.wait(0.1f);
		play.click("Canvas/menu/test_btn");
		// The test message popup hides every share, rate and close control, leaving only ok.
		Assert.Equal("test message", play.message());
		foreach (string hidden in new[] { "close_btn", "share_btn", "fb_btn", "youtube_btn", "rate_btn", "more_img" }) {
			Assert.Null(play.find(POPUP + "/" + hidden));
		}
		play.click(POPUP + "/ok_btn");
		// Pressing ok brings up the welcome gift message, which was waiting behind the test
		// message.
		Assert.Equal("+50 diamonds.\nWelcome GIFT from Lanvodex Game.", play.message());
		game_controller.Instance.show_message(string.Empty);
		Host.Frame();
		// An empty text makes the popup show "Message".
		Assert.Equal("Message", play.message());
		Host.PressKey(KeyCode.Escape);
		// Escape is pressed and two frames run before the popup is expected to be gone.
		Host.Frame();
		Host.Frame();
		Assert.Null(play.find(POPUP));
	}

	[Fact]
	public void the_loading_popup_shows_its_message_or_only_locks_the_screen()
	{
		play.start();
		play.click("Canvas/menu/loading_btn");
		Assert.Equal("Loading...", play.text("Canvas/loading_popup(Clone)/Text"));
		play.click("Canvas/menu/hide_loading_btn");
		Assert.Null(play.find("Canvas/loading_popup(Clone)"));

		// In lock-only mode the popup has no text and a transparent image, so it only blocks
		// input.
		game_controller.Instance.loading_popup.GetComponent<loading_obj>().is_lock_UI_only = true;
		play.click("Canvas/menu/loading_btn");
		Assert.Null(play.find("Canvas/loading_popup(Clone)/Text"));
		Assert.Equal(0, play.find("Canvas/loading_popup(Clone)").GetComponent<Image>().color.a);
	}

	[Fact]
	public void the_scene_effects_run_their_course()
	{
		play.start();
		Transform coin = play.find("Canvas/coin").transform;
		// The hint starts at zero scale and the logo starts below 0.2 of its size.
		Assert.Equal(Vector3.zero, play.find("Canvas/hint_img").transform.localScale);
		Assert.True(play.find("Canvas/logo").transform.localScale.x < 0.2f);
		play.wait(0.6f);
		Assert.Equal(Vector3.one, play.find("Canvas/logo").transform.localScale);
		// By 0.6 seconds the zoom has finished at full scale and removed its own component.
		Assert.Null(play.find("Canvas/logo").GetComponent<effect_zoom>());
		Assert.InRange(play.find("Canvas/shield").transform.localEulerAngles.y, 3f, 4f);

		// The gift button shakes once the server's time has come: about 10 degrees each way.
		float max_left = 0, max_right = 0;
		int coin_steps = 0, frames_without_step = 0, longest_pause = 0;
		float coin_y = coin.localEulerAngles.y;
		// Runs 120 frames. Angles below 180 count as a left tilt; angles above 180 count as a
		// right tilt of 360 - z. Frames without the gift button count as 0.
		for (int frame = 0; frame < 120; frame++) {
			Host.Frame();
			GameObject gift = play.find("Canvas/gift_btn");
			float z = gift == null ? 0 : gift.transform.localEulerAngles.z;
			max_left = z < 180 ? System.Math.Max(max_left, z) : max_left;
			max_right = z > 180 ? System.Math.Max(max_right, 360 - z) : max_right;
			if (coin.localEulerAngles.y != coin_y) {
				// The coin turns in steps of 60 degrees. Adding 360 before % keeps a wrap
				// positive: 330 to 30 gives (30 - 330 + 360) % 360 = 60.
				Assert.Equal(60, Mathf.Round((coin.localEulerAngles.y - coin_y + 360) % 360));
				coin_y = coin.localEulerAngles.y;
				coin_steps++;
				longest_pause = System.Math.Max(longest_pause, frames_without_step);
				frames_without_step = 0;
			} else {
				frames_without_step++;
			}
		}
		Assert.Equal(11, max_left);
		Assert.Equal(11, max_right);
		// At least 7 steps, with some gap of 30 or more frames between two steps.
		Assert.True(coin_steps >= 7 && longest_pause >= 30, coin_steps + " steps, pause " + longest_pause);
		// The hint becomes visible and its hide_seconds component is gone by then.
		Assert.Equal(Vector3.one, play.find("Canvas/hint_img").transform.localScale);
		Assert.Null(play.find("Canvas/hint_img").GetComponent<hide_seconds>());

		// Once shaking ends, the gift button is back at zero rotation and the shake component has
		// been removed.
		Assert.Equal(Vector3.zero, play.find("Canvas/gift_btn").transform.localEulerAngles);
		Assert.Null(play.find("Canvas/gift_btn").GetComponent<effect_shake>());
		Assert.NotNull(play.find("Canvas/toast_txt"));
		play.wait(0.5f);
		Assert.Null(play.find("Canvas/toast_txt"));
		play.click("Canvas/close_tip_btn");
		Assert.Null(play.find("Canvas/tip_txt"));
		Assert.Null(GameObject.Find("tip_txt"));
	}

	[Fact]
	public void the_fuel_bar_turns_orange_above_15_and_green_above_50()
	{
		play.start();
		// Each pair reads a value and the sprite it needs: 51 is green but 50 orange, and 16 is
		// orange but 15 red. Each threshold is exclusive.
		float[] values = { 51, 50, 16, 15 };
		string[] colours = { "bg_green", "bg_orange", "bg_orange", "bg_red" };
		for (int i = 0; i < values.Length; i++) {
			Assert.True(Host.Slide("Canvas/fuel_slider", values[i]));
			Host.Frame();
			Assert.Equal(colours[i], play.find("Canvas/fuel_bar").GetComponent<Image>().sprite.name);
		}
	}

	[Fact]
	public void the_level_list_snaps_to_the_kept_level_at_the_next_start()
	{
		// The same prefs are used for both starts, so the clicked level is kept across the
		// restart.
		string prefs = play.new_prefs();
		play.start(prefs);
		play.click("Canvas/levels/Content/Item3");
		play.start(prefs);
		// The third item puts the content at y = 300 on the next start.
		Assert.Equal(new Vector2(0, 300), play.find("Canvas/levels/Content").GetComponent<RectTransform>().anchoredPosition);

		GameObject other = new GameObject("maps", typeof(RectTransform));
		other.AddComponent<ScrollRect>();
		selected_item_scrollview other_list = other.AddComponent<selected_item_scrollview>();
		other_list.scrollRect = other.GetComponent<ScrollRect>();
		other_list.contentPanel = new GameObject("Content", typeof(RectTransform));
		other_list.mark_selected(1);
		// The value read here is the one kept under the levels list's key.
		Assert.Equal(3, PlayerPrefs.GetInt("SELECTED_MAP_FIELDlevelsContent"));
	}

	[Fact]
	public void only_the_first_gui_manager_stays()
	{
		play.start();
		GUI_manager first = GUI_manager.Instance;
		GameObject second = new GameObject("Canvas 2");
		second.AddComponent<GUI_manager>();
		Host.Frame();
		Assert.Same(first, GUI_manager.Instance);
		// Unity's == reports a destroyed object as null, so the second manager has removed itself.
		Assert.True(second == null);
	}
}
