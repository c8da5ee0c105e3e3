/*
 * Every frame, swaps its own Image sprite by the fuel slider's value: green above 50, orange above
 * 15 up to 50, red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class progress_bar_color_helper : MonoBehaviour
{
    public Sprite bg_green;
    public Sprite bg_orange;
    public Sprite bg_red;

    public Slider fuel_slider;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        float value = fuel_slider.value;

        // The raw slider.value is compared, not the normalized value, so exactly 50 shows orange
        // and exactly 15 shows red.
        if (value > 50)
        {
            this.gameObject.GetComponent<Image>().sprite = bg_green;
        }
        else if (value > 15)
        {
            this.gameObject.GetComponent<Image>().sprite = bg_orange;
        }
        else
        {
            this.gameObject.GetComponent<Image>().sprite = bg_red;
        }
    }
}
