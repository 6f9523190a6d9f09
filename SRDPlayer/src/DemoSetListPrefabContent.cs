/*
 * Backs one demo-set entry in a list: it records its position, toggles delete and play/edit
 * selections with their icons, and handles mouse highlighting. A static index shared by all
 * entries remembers the last highlighted one, so hovering a new entry un-highlights the previous
 * one before highlighting itself and passing its index to DynamicDemoSetList.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoSetListPrefabContent : MonoBehaviour
{
    public int itemIndex;

    public bool exclusionPlayAndEditFlag = true;
    [Space(10)]
    public Image highlightImage;
    public RawImage thumbnail2DImage;
    public Image selectedFadeImage;
    public Image deleteIconImage;
    public Image selcetIconImage;
    public Text demoNameText;

    [Header("Delete check")]
    public bool canDelete;

    [Header("Play and Edit check")]
    public bool canPlayAndEdit;

    public bool selectedIconFlag;

    [Header("Highlight GO")]
    public GameObject Highlight_GO;

    /// <summary>
    /// Shared by all instances; it starts at 0 and is checked against the list length before use.
    /// </summary>
    static int lastHighlightedIndex;

    public void Highlight()
    {
        Highlight_GO.SetActive(true);
        DynamicDemoSetList.Instance.currentHighlightedIndex = itemIndex;
    }

    public void DeHighlight()
    {
        Highlight_GO.SetActive(false);
    }

    public void OnListItemSelectedToDelete()
    {
        if (!canDelete)
        {
            canDelete = true;
        }
        else
        {
            canDelete = false;
        }
    }

    /// <summary>
    /// Toggles the selection and shows or hides the fade overlay and the select icon to match it.
    /// </summary>
    public void OnListItemSelectedToPlayAndEdit()
    {
        if (!canPlayAndEdit)
        {
            selectedFadeImage.enabled = true;
            selcetIconImage.enabled = true;
            canPlayAndEdit = true;
        }
        else
        {
            selectedFadeImage.enabled = false;
            selcetIconImage.enabled = false;
            canPlayAndEdit = false;
        }
    }

    public void OnPointerEnterHighlight()
    {
        // Hover handling runs only when the mouse pointer is in use, so keyboard or controller
        // focus is left alone.
        if (Controls.Instance.m_mousePointerFlag)
        {
            selectedIconFlag = true;

            if(lastHighlightedIndex < DynamicDemoSetList.Instance.demoListItems.Count)
            {
                DynamicDemoSetList.Instance.demoListItems[lastHighlightedIndex].GetComponent<DemoSetListPrefabContent>().DeHighlight();
            }
            Highlight();
            thumbnail2DImage.GetComponent<Button>().Select();
            lastHighlightedIndex = itemIndex;
        }
    }

    public void OnPointerExitSelectedIconFlag()
    {
        if (Controls.Instance.m_mousePointerFlag)
        {
            selectedIconFlag = false;
        }
    }
}
