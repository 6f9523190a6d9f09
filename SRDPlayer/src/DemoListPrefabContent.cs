/*
 * Drives one entry of an on-screen demo list and keeps a shared DemoListReorder singleton in step
 * with it. Pointer, select and delete events call into the entry. The entry then shows or hides
 * its own highlight, cursor, fade and delete-icon images and writes the hovered, picked and cursor
 * positions into the singleton. A reorder takes two selections in reorder mode: the first picks
 * the item and switches the singleton into cursor mode, and the second moves the item to the
 * cursor position. DemoListItems is a serializable pair of thumbnail texture and model name.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoListPrefabContent : MonoBehaviour
{
    /// <summary>
    /// Cached copy of this entry's sibling position under its parent, set by UpdateItemIndex; it
    /// goes stale after the hierarchy is reordered until that method runs again.
    /// </summary>
    public int itemIndex;
    [Space(10)]
    public Image highlightImage;
    public RawImage thumbnail2DImage;
    public Image selectedFadeImage;
    public Image deleteIconImage;
    public Image cursorImageLeft;
    public Image cursorImageRight;
    public Text modelNameText;

    /// <summary>
    /// Toggled only by OnListItemSelectedToDelete while the singleton is in delete mode; it tracks
    /// whether the fade and delete icon are shown.
    /// </summary>
    [Header("Delete check")]
    public bool canDelete;

    /// <summary>
    /// Shown as the normal highlight when no reorder is in progress; during a reorder the right
    /// cursor image is used instead.
    /// </summary>
    [Header("Highlight GO")]
    public GameObject Highlight_GO;

    
    public void Start()
    {
        UpdateItemIndex();

    }
    /// <summary>
    /// Reads the live sibling index, so it must be called again after ReorderList or any other
    /// parent reshuffle for itemIndex to match the hierarchy.
    /// </summary>
    public void UpdateItemIndex()
    {
        itemIndex = this.gameObject.transform.GetSiblingIndex();
    }
    /// <summary>
    /// During a reorder this shows only the right cursor, marking the drop point after this entry.
    /// Otherwise it also records this entry as the singleton's highlighted index.
    /// </summary>
    public void Highlight()
    {

        if (Singleton<DemoListReorder>.Instance.reOrderStarted)
        {

            cursorImageRight.enabled = true;

        }
        else
        {
            Singleton<DemoListReorder>.Instance.currentHighlightedIndex = itemIndex;

            Highlight_GO.SetActive(true);

        }

    }

    public void MouseHighlight()
    {
        if (Singleton<Controls>.Instance.m_mousePointerFlag)
        {
            if (Singleton<DemoListReorder>.Instance.reOrderStarted)
            {
                Singleton<DemoListReorder>.Instance.DeHighlightAllElements();

                // Cursor positions are insertion points one past the hovered entry: hovering
                // sibling 2 gives cursorIndex 3, and cursorIndex - 1 addresses sibling 2 again so
                // its right cursor appears.
                Singleton<DemoListReorder>.Instance.cursorIndex = this.gameObject.transform.GetSiblingIndex() + 1;

                if (Singleton<DemoListReorder>.Instance.cursorIndex == 0)
                {
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.cursorIndex - 1].GetComponent<DemoListPrefabContent>().Highlight();
                }
                else
                {

                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.cursorIndex - 1].GetComponent<DemoListPrefabContent>().Highlight();
                }


            }

            else
            {
               
                Singleton<DemoListReorder>.Instance.DeHighlightAllElements();
                Highlight();
                // Outside a reorder, hovering also makes this entry the candidate that a following
                // reorder selection will pick.
                SetReorderIndex();
                if (Singleton<DemoListReorder>.Instance.itemIndex == 0)
                {

                    Singleton<DemoListReorder>.Instance.addButtonFlag = true;

                }

                else
                {

                    Singleton<DemoListReorder>.Instance.addButtonFlag = false;
                }

            }

            // Gives the hovered entry's button UI focus so keyboard or controller navigation
            // continues from here; it uses the cached itemIndex as the list position.
            Singleton<DemoListReorder>.Instance.demoListItems[itemIndex].transform.GetComponentInChildren<Button>().Select();

        }
    }

    public void ExitPointerHighlight()
    {
        if (Singleton<Controls>.Instance.m_mousePointerFlag)
        {

            if (Singleton<DemoListReorder>.Instance.itemIndex == 0)
            {
                Singleton<DemoListReorder>.Instance.addButtonFlag = false;
            }
        }
    }

    public void SetReorderIndex()
    {
        // Once a reorder has started, the picked item's index is frozen so hovering elsewhere
        // cannot change which item moves.
        if (!Singleton<DemoListReorder>.Instance.reOrderStarted)
        {
            Singleton<DemoListReorder>.Instance.itemIndex = itemIndex;
        }
    }

    public void DeHighlight()
    {
        if (Singleton<DemoListReorder>.Instance.reOrderStarted)
        {

            cursorImageRight.enabled = false;

        }
        else
        {
            Highlight_GO.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing outside delete mode; inside it, each call flips the entry between marked and
    /// unmarked.
    /// </summary>
    public void OnListItemSelectedToDelete()
    {
        if (Singleton<DemoListReorder>.Instance.DeleteMode)
        {

            if (!canDelete)
            {
                selectedFadeImage.enabled = true;
                deleteIconImage.enabled = true;
                canDelete = true;
            }
            else
            {
                selectedFadeImage.enabled = false;
                deleteIconImage.enabled = false;
                canDelete = false;
            }

        }
    }

    public void OnReorderListObjectSelected()
    {


        if (Singleton<DemoListReorder>.Instance.reOrderMode)
        {
            if (!Singleton<DemoListReorder>.Instance.reOrderStarted)
            {

                selectedFadeImage.enabled = true;
                // DeHighlight runs before the flag is set, so it hides the normal highlight;
                // Highlight runs after, so it shows the right cursor instead.
                DeHighlight();
                Singleton<DemoListReorder>.Instance.reOrderStarted = true;
                Highlight();

            }
            else
            {
                selectedFadeImage.enabled = false;

                // A cursor of 0 has no entry before it, so entry 0 is cleared instead of index -1.
                if (Singleton<DemoListReorder>.Instance.cursorIndex < 1)
                {
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.cursorIndex].GetComponent<DemoListPrefabContent>().DeHighlight();
                }
                else
                {
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.cursorIndex - 1].GetComponent<DemoListPrefabContent>().DeHighlight();
                }

                

                Singleton<DemoListReorder>.Instance.reOrderStarted = false;

                // Moving up: the cursor is the new index. Example: item 3 with cursor 1 calls
                // ReorderList(3, 1).
                if (Singleton<DemoListReorder>.Instance.cursorIndex < Singleton<DemoListReorder>.Instance.itemIndex)
                {
                    Singleton<DemoListReorder>.Instance.ReorderList(Singleton<DemoListReorder>.Instance.itemIndex, Singleton<DemoListReorder>.Instance.cursorIndex);
                    Singleton<DemoListReorder>.Instance.itemIndex = Singleton<DemoListReorder>.Instance.cursorIndex;
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.itemIndex].transform.GetComponentInChildren<Button>().Select();
                }
                else if (Singleton<DemoListReorder>.Instance.cursorIndex > Singleton<DemoListReorder>.Instance.itemIndex)
                {
                    Singleton<DemoListReorder>.Instance.ReorderList(Singleton<DemoListReorder>.Instance.itemIndex, Singleton<DemoListReorder>.Instance.cursorIndex - 1);
                    Singleton<DemoListReorder>.Instance.itemIndex = Singleton<DemoListReorder>.Instance.cursorIndex - 1;
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.itemIndex].transform.GetComponentInChildren<Button>().Select();
                }
                else if (Singleton<DemoListReorder>.Instance.cursorIndex == Singleton<DemoListReorder>.Instance.itemIndex)
                {
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.itemIndex].GetComponent<DemoListPrefabContent>().Highlight();
                    Singleton<DemoListReorder>.Instance.demoListItems[Singleton<DemoListReorder>.Instance.itemIndex].transform.GetComponentInChildren<Button>().Select();
                };
                // Clears the singleton's edgeCase flag after any finished reorder, whichever
                // branch ran.
                Singleton<DemoListReorder>.Instance.edgeCase = false;
            }
        }
    }

}

/// <summary>
/// Inspector-editable record of one list entry's thumbnail and displayed model name.
/// </summary>
[System.Serializable]
public class DemoListItems
{
    public Texture thumbnail2D;

    public string ModelName;
}
