/*
 * Scrolls a list to a remembered item when the scene starts. The index lives in PlayerPrefs under
 * a key built from the scroll rect and content object names, so each pair keeps its own selection.
 * mark_selected only stores the index; the snap happens on the next Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class selected_item_scrollview : MonoBehaviour
{
    public ScrollRect scrollRect;
    public GameObject contentPanel;
    string SELECTED_MAP_FIELD => "SELECTED_MAP_FIELD" + scrollRect.gameObject.name + contentPanel.name;

    void Start()
    {
        SnapTo();
    }

    // Update is called once per frame
    void Update()
    {
    }


    void SnapTo()
    {
        GameObject go = null;
        var map_index = get_selected();
        for (int i = 0; i < contentPanel.transform.childCount; i++)
        {
            // Only the child at the stored index counts, and only if its name contains "Item";
            // otherwise nothing moves.
            if (contentPanel.transform.GetChild(i).name.Contains("Item") && i == map_index)
            {
                go = contentPanel.transform.GetChild(i).gameObject;
                break;
            }
        }

        if (go == null) return;
        // Forces layout first so the positions read are current. It then sets the content position
        // from the item's offset relative to the content, both measured in scroll rect space, so
        // the chosen item scrolls into view.
        Canvas.ForceUpdateCanvases();
        contentPanel.GetComponent<RectTransform>().anchoredPosition =
            (Vector2) scrollRect.transform.InverseTransformPoint(contentPanel.GetComponent<RectTransform>().position)
            - (Vector2) scrollRect.transform.InverseTransformPoint(go.GetComponent<RectTransform>().position);
    }

    public void mark_selected(int index)
    {
        PlayerPrefs.SetInt(SELECTED_MAP_FIELD, index);
    }

    private int get_selected()
    {
        return PlayerPrefs.GetInt(SELECTED_MAP_FIELD, 0);
    }
}
