using UnityEngine;

/// <summary>
/// Holds the scene's shop items and gift button, so the persistent game_controller picks them up
/// in its Awake.
/// </summary>
public class shop_bridge : MonoBehaviour {
	public GameObject item_free;
	public GameObject item_1_usd;
	public GameObject item_5_usd;
	public GameObject item_50_usd;
	public GameObject gift_btn;

	public static shop_bridge instance(){
		return FindObjectOfType<shop_bridge> ();
	}
}
