/*
 * Sets up a loading overlay at start. With is_lock_UI_only it hides every child and makes its own
 * Image fully transparent, leaving an invisible panel in place. In both modes, any direct child
 * named exactly "Text" gets message.
 */
using UnityEngine;
using UnityEngine.UI;

public class loading_obj : MonoBehaviour
{
    public bool is_lock_UI_only;
    public string message;

    // Use this for initialization
    void Start()
    {
        if (is_lock_UI_only)
        {
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }

            gameObject.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        }

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (gameObject.transform.GetChild(i).name.Equals("Text"))
            {
                gameObject.transform.GetChild(i).GetComponent<Text>().text = message;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
