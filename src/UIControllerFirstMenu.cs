using UnityEngine;
using UnityEngine.UI;

public class UIControllerFirstMenu : MonoBehaviour {
	public GameObject play_popup;

	/// <summary>
	/// Opens the play popup under the GUI; its remove_ads_btn removes ads with diamonds.
	/// </summary>
	public void go_play() {
		GameObject play_popup_clone = Instantiate(play_popup, game_controller.Instance.GUI.transform);
		play_popup_clone.SetActive(true);
		game_controller.Instance.play_popup_clone = play_popup_clone;
		helper.get_child(play_popup_clone, "remove_ads_btn").GetComponent<Button>().onClick.AddListener(remove_ads.work);
	}
}
