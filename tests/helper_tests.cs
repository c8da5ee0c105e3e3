/*
 * Unit checks for the helper class and the game record: random ranges, sprite-corner arithmetic,
 * number and colour formatting, base64, child lookup, GUI_top and store links. Tests that need
 * scene objects call play.start first; the others call helper directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class helper_tests
{
	[Fact]
	public void random_stays_in_its_range_and_random_not_duplicate_never_repeats()
	{
		HashSet<int> seen = new HashSet<int>();
		int last = -1;
		for (int i = 0; i < 300; i++) {
			// Both bounds are included, and 300 draws must hit all three values 1, 2 and 3.
			int v = helper.random(1, 3);
			Assert.InRange(v, 1, 3);
			seen.Add(v);
			// With two choices and no repeat allowed, the results must alternate 0, 1, 0, … after
			// the first.
			int n = helper.random_not_duplicate(0, 1);
			Assert.NotEqual(last, n);
			last = n;
		}
		Assert.Equal(3, seen.Count);
		// A range with one value returns that value every time, repeat or not.
		Assert.Equal(5, helper.random_not_duplicate(5, 5));
		Assert.Equal(5, helper.random_not_duplicate(5, 5));
	}

	[Fact]
	public void corners_and_shifts_follow_the_sprite_bounds()
	{
		play.start();
		GameObject player = GameObject.Find("player");
		player.transform.localPosition = new Vector3(1, 1, 0);
		// Position (1, 1) with a 2 × 4 sprite gives half extents 1 and 2. The top-left corner is
		// then (1-1, 1+2) = (0, 3) and the bottom-right is (2, -1).
		player.GetComponent<SpriteRenderer>().sprite.size = new Vector2(2, 4);
		Assert.Equal(new Vector3(0, 3, 0), helper.get_corner_top_left(player));
		Assert.Equal(new Vector3(2, -1, 0), helper.get_corner_bottom_right(player));
		// From a corner at zero, the centre lies half a width right and half a height down: (1,
		// -2). From the bottom-right corner it lies at (-1, 2).
		Assert.Equal(new Vector3(1, -2, 0), helper.position_from_corner_top_left(player, Vector3.zero));
		Assert.Equal(new Vector3(-1, 2, 0), helper.position_from_corner_bottom_right(player, Vector3.zero));
		Assert.Equal(new Vector3(-2, 0, 0), helper.shift_position_left(Vector3.zero, 2));
		Assert.Equal(new Vector3(0, -2, 0), helper.shift_position_bottom(Vector3.zero, 2));
	}

	[Fact]
	public void numbers_colours_and_base64_are_formatted_as_the_game_shows_them()
	{
		Assert.Equal(2.3f, helper.round_1_decimal(2.345f));
		// 0.25 gives 0.2, not 0.3, so a half is not rounded up.
		Assert.Equal(0.2f, helper.round_1_decimal(0.25f));
		// The eighth and ninth hex digits give alpha: 0x80 / 255 = 0.5019608. With six digits,
		// alpha is 1.
		Assert.Equal(new Color(1, 0, 0, 0.5019608f), helper.color_from_hex("#ff000080"));
		Assert.Equal(new Color(0, 0, 1, 1), helper.color_from_hex("#0000ff"));
		// An unparsable string must not give grey.
		Assert.NotEqual(Color.grey, helper.color_from_hex("blue-ish"));
		Assert.Equal("1 234 567", helper.format_thousand_space(1234567));
		Assert.Equal("0", helper.format_thousand_space(0));
		// Encoding then decoding returns the same text, and bad input throws FormatException.
		Assert.Equal("com.mega.four|3", helper.decode64(helper.encode64("com.mega.four|3")));
		Assert.Equal("Mw==", helper.encode64("3"));
		Assert.Throws<FormatException>(() => helper.decode64("not base64!"));
	}

	[Fact]
	public void children_are_found_by_exact_or_partial_name_and_gui_top_moves_a_copy_last()
	{
		play.start();
		GameObject menu = GameObject.Find("Canvas/menu");
		// get_child needs the exact name; get_child_contains takes the first child whose name
		// holds the text.
		Assert.Null(helper.get_child(menu, "rate"));
		Assert.Equal("rate_btn", helper.get_child_contains(menu, "rate").name);
		Assert.Equal("shop_btn", helper.get_child_contains(menu, "_btn").name);
		GameObject canvas = GameObject.Find("Canvas");
		// GUI_top returns a copy named like the original, placed as the canvas's last child so it
		// draws on top.
		GameObject top = helper.GUI_top(GameObject.Find("Canvas/menu/shop_btn").transform.parent.gameObject);
		Assert.Equal("menu", top.name);
		Assert.Same(top.transform, canvas.transform.GetChild(canvas.transform.childCount - 1));
		// After a frame the original is gone, so the path finds only the copy.
		UnityHost.Host.Frame();
		Assert.Same(top, GameObject.Find("Canvas/menu"));
	}

	[Fact]
	public void a_game_is_its_bundle_id_with_its_store_pages_and_logo()
	{
		// Games compare by bundle id alone; title and description play no part.
		game g = new game("com.mega.two", "Racing", description: "Race");
		Assert.Equal(new game("com.mega.two"), g);
		Assert.NotEqual(new game("com.mega.four"), g);
		Assert.False(g.Equals(null));
		Assert.True(g.is_ios_not_available);
		Assert.Equal("https://play.google.com/store/apps/details?id=com.mega.two", g.google_play_url);
		Assert.Equal("https://www.amazon.com/gp/mas/dl/android?p=com.mega.two", g.amazon_app_store_url);
		Assert.Equal("com.mega.two", g.logo.name);
		// An id with no logo sprite gives a null logo.
		Assert.Null(new game("com.unknown").logo);
	}
}
