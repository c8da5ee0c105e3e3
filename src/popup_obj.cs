/*
 * Configures a popup from its direct children by name when it starts. It fills the message text,
 * routes the close and OK buttons and the Escape key to back, and shows the share, like, video and
 * rate buttons only when is_share is set. The share button picks an image index and a
 * call-to-action text and sends them with share_txt to game_controller. back destroys the popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class popup_obj : MonoBehaviour
{
    public string message = string.Empty;
    public bool is_share;
    public bool is_success;
    public string share_txt = string.Empty;
    public Sprite more_img;
    public string analytics_refer = "refer_popup";

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            // An empty message keeps whatever text the prefab already holds.
            if (gameObject.transform.GetChild(i).name == "message_txt" && message.Length > 0)
            {
                gameObject.transform.GetChild(i).GetComponent<Text>().text = message;
            }

            // The close button is hidden but still wired to back, in case something shows it
            // later.
            if (gameObject.transform.GetChild(i).name == "close_btn")
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(false);

                gameObject.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(back);
            }

            if (gameObject.transform.GetChild(i).name == "ok_btn")
            {
               gameObject.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(back);
            }

            if (gameObject.transform.GetChild(i).name == "share_btn")
            {
                // Existing listeners are cleared first so the share lambda is the only handler on
                // this button.
                gameObject.transform.GetChild(i).gameObject.SetActive(is_share);
                gameObject.transform.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
                gameObject.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
                {

                    int share_index = 0;
                    // 1: level, 0: car. random(0, 1) makes 0 about twice as likely as 1, so the car
                    // branch is chosen more often. Cars share from index 50 upward, levels below it.
                    int share_type = helper.random_not_duplicate(0, 1);
                    // random_not_duplicate rejects its previous result. Once last_random holds 0
                    // or 1, this call returns the other value, so level and car shares alternate
                    // unless another caller changed last_random in between.
                    Debug.Log(share_type);
                    if(share_type == 1)
                    {
                        // A level share uses the stored level number as its index (default 1). A
                        // car share uses the car number plus 50, so the default of 0 gives 50.
                        share_index = PlayerPrefs.GetInt("SelectedLevel", 1);
                    }
                    else
                    {
                        share_index = PlayerPrefs.GetInt("SelectedCar", 0) + 50;
                    }
                    string txt = string.Empty;
                    // random(1, 2) favours case 1, so tap_to_play is chosen two times in three.
                    switch (helper.random(1, 2))
                    {
                        case 1:
                            txt = string_localized.tap_to_play();
                            break;
                        default:
                            txt = string_localized.challenge_me_();
                            break;
                    }

                    game_controller.instance().share(share_txt, string.Empty, txt, share_index);
                });
            }

            if (gameObject.transform.GetChild(i).name == "fb_btn")
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(is_share);

                gameObject.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
                {
                    game_controller.Instance.like();
                });
            }

            if (gameObject.transform.GetChild(i).name == "youtube_btn")
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(is_share);
            }

            if (gameObject.transform.GetChild(i).name == "rate_btn")
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(is_share);

                gameObject.transform.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
                {
                    game_controller.Instance.rate();
                });
            }

            if (gameObject.transform.GetChild(i).name == "more_img")
            {
                // The extra image child shows only when a sprite is assigned.
                bool can_active = more_img != null;
                gameObject.transform.GetChild(i).gameObject.SetActive(can_active);

                if (can_active)
                {
                    gameObject.transform.GetChild(i).GetComponent<Image>().sprite = more_img;
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape, which is also the Android back key, closes the popup the same way the buttons
        // do.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            back();
        }
    }

    public void back()
    {
        Destroy(gameObject);
    }
}
