using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup's video button: shown only while the home video button is, and a click plays the video.
/// </summary>
public class video_btn_popup_obj : MonoBehaviour {
	GameObject video_btn;

	public static void init(GameObject popup, GameObject video_btn, bool is_reward_life, string refer) {
		video_btn_popup_obj obj = popup.AddComponent<video_btn_popup_obj>();
		obj.video_btn = video_btn;
		video_btn.GetComponent<Button>().onClick.AddListener(delegate() {
			game_controller.Instance.show_video_ads(is_reward_life, refer);
		});
		obj.Update();
	}

	void Update() {
		video_btn.SetActive(game_controller.Instance.is_video_ready_for_popup());
	}
}
