/*
 * Lets the directional and select buttons from Controls move a highlight through the
 * SimpleFileBrowser window instead of a pointer. It collects quick-link and file-item Selectables
 * as the browser announces them, and each move follows Unity's Selectable navigation. It scrolls
 * the file list when the target item nears the top or bottom edge and forwards selections to the
 * browser. Every highlight change goes through HighlightCurrentSelectable, which clears the
 * previous look, moves the EventSystem selection and applies the new highlight at end of frame.
 * All subscriptions exist only between OnEnable and OnDisable, so FileBrowserModule turns
 * navigation on and off by enabling this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FileBrowserNavigator : MonoBehaviour
{
    public SimpleFileBrowser.FileBrowser m_FileBrowser;
    public EventSystem m_EventSystem;

    public ScrollRect m_FileItemsScrollRect;
    public Transform m_FilesContainer;

    [Space(10)]
    public Selectable m_UpButtonSelectable;
    public Selectable m_ForwardButtonSelectable;
    public Selectable m_BackButtonSelectable;
    public Selectable m_FilterDropdownSelectable;
    public Selectable m_SubmitButtonSelectable;
    public Selectable m_CancelButtonSelectable;

    [Header("Output")]
    public List<Selectable> m_QuickLinkSelectableList;
    public List<Selectable> m_FileBrowserItemSelectableList;

    [Space(10)]
    public Selectable m_CurrentHighlightedSelectable;
    public Selectable m_LastHighlightedSelectable;
    /// <summary>
    /// Updated whenever the highlight leaves a file item; this class never reads it.
    /// </summary>
    public Selectable m_LastHighlightedFileBrowserItemSelectable;

    /// <summary>
    /// Raising this re-highlights the first item while this component is enabled.
    /// </summary>
    public static Action OnBackFromFileImportSelectCategory;

    /// <summary>
    /// Compared against the target item's world-space y to decide when the file list scrolls.
    /// </summary>
    float upThreshold = 0.11f;
    float downThreshold = 0.011f;
    void OnEnable()
    {
        SimpleFileBrowser.FileBrowser.OnShowFileBrowser += OnShowFileBrowser;
        SimpleFileBrowser.FileBrowser.OnRefreshList += RefreshHighlight;
        SimpleFileBrowser.FileBrowser.OnAddQuickLink += AddQuickLinkSelectable;
        SimpleFileBrowser.FileBrowser.OnAddFileItemLink += AddFileItemSelectable;
        SimpleFileBrowser.FileBrowser.OnPointerEnter += UpdateHighlight;

        OnBackFromFileImportSelectCategory += HighlightFileBrowserItem;

        Controls.UpButtonPressedAction += MoveUp;
        Controls.DownButtonPressedAction += MoveDown;
        Controls.LeftButtonPressedAction += MoveLeft;
        Controls.RightButtonPressedAction += MoveRight;
        Controls.SelectionButtonPressedAction += Select;
        Controls.DoubleTapSelectionButtonPressedAction += DoubleTapSelect;
    }

    void OnDisable()
    {
        SimpleFileBrowser.FileBrowser.OnShowFileBrowser -= OnShowFileBrowser;
        SimpleFileBrowser.FileBrowser.OnRefreshList -= RefreshHighlight;
        SimpleFileBrowser.FileBrowser.OnAddQuickLink -= AddQuickLinkSelectable;
        SimpleFileBrowser.FileBrowser.OnAddFileItemLink -= AddFileItemSelectable;
        SimpleFileBrowser.FileBrowser.OnPointerEnter -= UpdateHighlight;

        OnBackFromFileImportSelectCategory -= HighlightFileBrowserItem;

        Controls.UpButtonPressedAction -= MoveUp;
        Controls.DownButtonPressedAction -= MoveDown;
        Controls.LeftButtonPressedAction -= MoveLeft;
        Controls.RightButtonPressedAction -= MoveRight;
        Controls.SelectionButtonPressedAction -= Select;
        Controls.DoubleTapSelectionButtonPressedAction -= DoubleTapSelect;
    }

    /// <summary>
    /// A pointer entering a file item moves the button-driven highlight to it, so the pointer and
    /// the buttons share one highlight.
    /// </summary>
    void UpdateHighlight(SimpleFileBrowser.FileBrowserItem fileBrowserItem)
    {
        HighlightCurrentSelectable(fileBrowserItem.GetComponent<Selectable>());
    }

    /// <summary>
    /// Scrolls only when the target is a file item, the current element is not a quick link, and
    /// the target's world y is above upThreshold. For example, a target at y 0.2 exceeds 0.11, so
    /// the content moves from local y 480 to 320 over 0.09 s, scrolling a vertical ScrollRect
    /// toward its top.
    /// </summary>
    void MoveUp()
    {
        if (m_CurrentHighlightedSelectable)
        {
            var _navigatableSelectable = m_CurrentHighlightedSelectable.FindSelectableOnUp();
            SimpleFileBrowser.FileBrowserItem fileBrowserItem = null;

            if (_navigatableSelectable)
            {
                fileBrowserItem = _navigatableSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>();
            }

            if (_navigatableSelectable)
            {
                if (fileBrowserItem && !m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserQuickLink>() && m_CurrentHighlightedSelectable.FindSelectableOnUp().GetComponent<RectTransform>().position.y > upThreshold)
                {
                    m_FileItemsScrollRect.content.transform.DOLocalMoveY(m_FileItemsScrollRect.content.transform.localPosition.y - 160, 0.09f);
                }

                HighlightCurrentSelectable(m_CurrentHighlightedSelectable.FindSelectableOnUp());
            }
        }
    }

    /// <summary>
    /// Mirrors MoveUp: a file-item target whose world y is below 0.011 moves the content up 160
    /// units. Unlike MoveUp, the move scrolls even when it starts from a quick link.
    /// </summary>
    void MoveDown()
    {
        if (m_CurrentHighlightedSelectable)
        {
            if (m_CurrentHighlightedSelectable.FindSelectableOnDown() != null)
            {
                if (m_CurrentHighlightedSelectable.FindSelectableOnDown().GetComponent<SimpleFileBrowser.FileBrowserItem>() != null)
                {
                    if (m_CurrentHighlightedSelectable.FindSelectableOnDown().GetComponent<RectTransform>().position.y < downThreshold)
                    {
                        m_FileItemsScrollRect.content.transform.DOLocalMoveY(m_FileItemsScrollRect.content.transform.localPosition.y + 160, 0.09f);
                    }
                }

                HighlightCurrentSelectable(m_CurrentHighlightedSelectable.FindSelectableOnDown());
            }
        }
    }

    /// <summary>
    /// Does nothing when there is no current element or nothing lies to its left.
    /// </summary>
    void MoveLeft()
    {
        if (m_CurrentHighlightedSelectable)
        {
            if (m_CurrentHighlightedSelectable.FindSelectableOnLeft() != null)
            {
                HighlightCurrentSelectable(m_CurrentHighlightedSelectable.FindSelectableOnLeft());
            }
        }
    }

    void MoveRight()
    {
        if (m_CurrentHighlightedSelectable)
        {
            // Any file item directly under m_FilesContainer jumps straight to the filter dropdown.
            // The check below then runs against the dropdown, so if the dropdown has a right
            // neighbour the highlight moves on to it.
            if (m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>() && m_CurrentHighlightedSelectable.transform.parent == m_FilesContainer)
            {
                HighlightCurrentSelectable(m_FilterDropdownSelectable);
                m_FilterDropdownSelectable.Select();
            }

            if (m_CurrentHighlightedSelectable.FindSelectableOnRight() != null)
            {
                HighlightCurrentSelectable(m_CurrentHighlightedSelectable.FindSelectableOnRight());
            }
        }
    }

    /// <summary>
    /// A file item is marked selected and reported to the browser. A Toggle, such as a dropdown
    /// option, sends focus back to the filter dropdown. That assignment bypasses
    /// HighlightCurrentSelectable, so the last element is neither recorded nor de-highlighted.
    /// </summary>
    void Select()
    {
        if (m_CurrentHighlightedSelectable)
        {
            SimpleFileBrowser.FileBrowserItem _fileBrowserItem = m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>();
            Toggle _dropdownToggle = m_CurrentHighlightedSelectable.GetComponent<Toggle>();

            if (_fileBrowserItem != null)
            {
                _fileBrowserItem.SetSelected(true);

                m_FileBrowser.OnItemSelected(_fileBrowserItem);
            }

            if (_dropdownToggle != null)
            {
                m_CurrentHighlightedSelectable = m_FilterDropdownSelectable;
            }

            m_CurrentHighlightedSelectable.Select();
        }
    }

    /// <summary>
    /// Same as Select for file items, but passes true to OnItemSelected and has no dropdown-toggle
    /// case.
    /// </summary>
    void DoubleTapSelect()
    {
        if (m_CurrentHighlightedSelectable)
        {
            SimpleFileBrowser.FileBrowserItem _fileBrowserItem = m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>();

            if (_fileBrowserItem != null)
            {
                _fileBrowserItem.SetSelected(true);

                m_FileBrowser.OnItemSelected(_fileBrowserItem, true);
            }

            m_CurrentHighlightedSelectable.Select();
        }
    }

    void AddQuickLinkSelectable(Selectable quickLinkSelectable)
    {
        m_QuickLinkSelectableList.Add(quickLinkSelectable);
    }

    void AddFileItemSelectable(Selectable fileItemSelectable)
    {

        m_FileBrowserItemSelectableList.Add(fileItemSelectable);
    }

    /// <summary>
    /// Prefers the first file item and falls back to the first quick link; with both lists empty,
    /// nothing is highlighted.
    /// </summary>
    void HighlightFileBrowserItem()
    {
        if (m_FileBrowserItemSelectableList.Count > 0)
        {
            m_EventSystem.firstSelectedGameObject = m_FileBrowserItemSelectableList[0].gameObject;
            m_EventSystem.SetSelectedGameObject(m_FileBrowserItemSelectableList[0].gameObject);
            HighlightCurrentSelectable(m_FileBrowserItemSelectableList[0]);
            return;
        }

        if (m_QuickLinkSelectableList.Count > 0)
        {
            m_EventSystem.firstSelectedGameObject = m_QuickLinkSelectableList[0].gameObject;
            m_EventSystem.SetSelectedGameObject(m_QuickLinkSelectableList[0].gameObject);
            HighlightCurrentSelectable(m_QuickLinkSelectableList[0]);
        }
    }

    /// <summary>
    /// Also registers the file browser menu as MenuController's current menu.
    /// </summary>
    void OnShowFileBrowser()
    {
        HighlightFileBrowserItem();

        MenuController.Instance.SetCurrentMenu(MenuController.Instance.m_FileBrowserMenu);
    }

    /// <summary>
    /// First resets the three navigation buttons to their normal colour and removes the highlight
    /// from the dropdown, submit and cancel controls. The list counts as empty only if no item in
    /// it is active. The non-empty case highlights the first stored file-item Selectable, which
    /// need not be one of the active items passed in.
    /// </summary>
    void RefreshHighlight(List<SimpleFileBrowser.FileBrowserItem> fileBrowserItems)
    {


        bool isEmpty = true;

        m_UpButtonSelectable.GetComponent<Button>().image.color = m_UpButtonSelectable.GetComponent<Button>().colors.normalColor;
        m_ForwardButtonSelectable.GetComponent<Button>().image.color = m_ForwardButtonSelectable.GetComponent<Button>().colors.normalColor;
        m_BackButtonSelectable.GetComponent<Button>().image.color = m_BackButtonSelectable.GetComponent<Button>().colors.normalColor;

        m_FilterDropdownSelectable.GetComponent<UI_Highlight>().DeHighlight();
        m_SubmitButtonSelectable.GetComponent<UI_Highlight>().DeHighlight();
        m_CancelButtonSelectable.GetComponent<UI_Highlight>().DeHighlight();

        foreach (SimpleFileBrowser.FileBrowserItem item in fileBrowserItems)
        {
            if (item.gameObject.activeSelf)
            {
                isEmpty = false;
            }
        }

        if (isEmpty)
        {
            if (m_QuickLinkSelectableList.Count > 0)
            {
                HighlightCurrentSelectable(m_QuickLinkSelectableList[0]);
            }
        }
        else
        {
            if (m_FileBrowserItemSelectableList.Count > 0)
            {
                HighlightCurrentSelectable(m_FileBrowserItemSelectableList[0]);
            }
        }
    }

    /// <summary>
    /// The first matching component type wins, in this order: file item, quick link, UI_Highlight,
    /// plain Button. A Button is reset by restoring its normal colour.
    /// </summary>
    void DeHighlightLastSelectable()
    {
        if (m_LastHighlightedSelectable)
        {
            if (m_LastHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>())
            {
                m_LastHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>().DeHighlight();
            }

            else if (m_LastHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserQuickLink>())
            {
                m_LastHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserQuickLink>().DeHighlight();
            }

            else if (m_LastHighlightedSelectable.GetComponent<UI_Highlight>())
            {
                m_LastHighlightedSelectable.GetComponent<UI_Highlight>().DeHighlight();
            }

            else if (m_LastHighlightedSelectable.GetComponent<Button>())
            {
                m_LastHighlightedSelectable.GetComponent<Button>().image.color = m_LastHighlightedSelectable.GetComponent<Button>().colors.normalColor;
            }
        }
    }

    /// <summary>
    /// Every highlight change comes through here: record the old element, clear its look, then
    /// select the new one.
    /// </summary>
    void HighlightCurrentSelectable(Selectable currentSelectable)
    {
        m_LastHighlightedSelectable = m_CurrentHighlightedSelectable;

        if (m_LastHighlightedSelectable && m_LastHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>())
        {
            m_LastHighlightedFileBrowserItemSelectable = m_LastHighlightedSelectable;
        }

        DeHighlightLastSelectable();

        m_CurrentHighlightedSelectable = currentSelectable;

        // currentSelectable must not be null, or this line throws.
        m_EventSystem.SetSelectedGameObject(m_CurrentHighlightedSelectable.gameObject);

        // Each call starts its own coroutine, and every coroutine highlights whatever is current
        // when it runs. Several calls in one frame therefore all highlight the last target.
        StartCoroutine(HighlightCurrentSelectableAfterDelay());
    }

    /// <summary>
    /// Plain Buttons get no highlight call here; they show only the EventSystem selection.
    /// </summary>
    IEnumerator HighlightCurrentSelectableAfterDelay()
    {
        yield return new WaitForEndOfFrame();

        if (m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>())
        {
            m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserItem>().Highlight();
        }

        else if (m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserQuickLink>())
        {
            m_CurrentHighlightedSelectable.GetComponent<SimpleFileBrowser.FileBrowserQuickLink>().Highlight();
        }

        else if (m_CurrentHighlightedSelectable.GetComponent<UI_Highlight>())
        {
            m_CurrentHighlightedSelectable.GetComponent<UI_Highlight>().Highlight();
        }
    }
}
