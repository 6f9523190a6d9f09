/*
 * Drives one panel in a chain of menus from gamepad input. Every enabled Menu subscribes to the
 * static Controls button actions, and only menus whose mActive is set react, moving
 * m_CurrentSelectable along Unity's navigation links and highlighting file browser items. Activate
 * shows the panel after a short coroutine delay, selects the first object, registers with
 * MenuController and fires transition events chosen from its last category and flags. DeActivate
 * fades the panel out and clears the selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SimpleFileBrowser;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

public class Menu : MonoBehaviour
{
    // The button that will be initially selected when activating the UI panel
    public GameObject m_FirstSelectedGameObject;
    /// <summary>
    /// Every navigation handler starts from this. It is set by UpdateFirstSelectable, by the
    /// handlers themselves and by DropdownNavigator, and cleared on deactivation, after which the
    /// handlers do nothing.
    /// </summary>
    public Selectable m_CurrentSelectable;
    public List<Selectable> m_SelectableList = new List<Selectable>();
    public GameObject m_Panel;
    /// <summary>
    /// This is the menu opened by GoToChildMenu. Start and SetChild make this menu its parent, so
    /// GoToParentMenu can come back.
    /// </summary>
    public Menu m_ChildMenu;
    /// <summary>
    /// When true, GoToChildMenu starts this menu's deactivation before activating the child.
    /// </summary>
    public bool m_CloseOnChildActivation;
    /// <summary>
    /// Compared with MenuController's active and last categories to decide visibility at start, the
    /// activation delay and which transition events fire.
    /// </summary>
    public MenuCategory m_MenuCategory;

    [Space]
    public DialogBoxFader _dialogBoxFader;

    [Space]
    [SerializeField] private bool mActive;
    [SerializeField] private Menu mParentMenu;

    public bool Active
    {
        get { return mActive; }
        set { mActive = value; }
    }

    [Space]
    public UnityEvent m_OnActivateEvent, m_OnDeactivateEvent;

    private void ActivationEventLog()
    {
 
    }

    private void Start()
    {
        // Hides the panel unless this menu belongs to the category that MenuController currently
        // shows.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory != m_MenuCategory)
        {
            if (m_Panel)
            {
                m_Panel.SetActive(false);
            }
        }

        if (m_ChildMenu)
        {
            m_ChildMenu.mParentMenu = this;
        }
    }

    /// <summary>
    /// The Controls actions are static, so each enabled Menu gets every press and mActive decides
    /// which one responds. OnDisable removes the same handlers, so a disabled or destroyed menu is
    /// no longer called.
    /// </summary>
    private void OnEnable()
    {
        Controls.UpButtonPressedAction += OnUpButtonPressed;
        Controls.DownButtonPressedAction += OnDownButtonPressed;
        Controls.LeftButtonPressedAction += OnLeftButtonPressed;
        Controls.RightButtonPressedAction += OnRightButtonPressed;
        Controls.SelectionButtonPressedAction += OnSelectButtonPressed;
        Controls.DoubleTapSelectionButtonPressedAction += OnDoubleTapSelectButtonPressed;
        m_OnActivateEvent.AddListener(ActivationEventLog);
    }

    private void OnDisable()
    {
        Controls.UpButtonPressedAction -= OnUpButtonPressed;
        Controls.DownButtonPressedAction -= OnDownButtonPressed;
        Controls.LeftButtonPressedAction -= OnLeftButtonPressed;
        Controls.RightButtonPressedAction -= OnRightButtonPressed;
        Controls.SelectionButtonPressedAction -= OnSelectButtonPressed;
        Controls.DoubleTapSelectionButtonPressedAction -= OnDoubleTapSelectButtonPressed;
        m_OnActivateEvent.RemoveListener(ActivationEventLog);
    }

    /// <summary>
    /// Selects m_FirstSelectedGameObject both in the EventSystem and as the local navigation start.
    /// That object must carry a Selectable, since the result is used without a check.
    /// </summary>
    public void UpdateFirstSelectable()
    {
        if (GameController.Instance)
        {
            GameController.Instance.m_EventSystem.SetSelectedGameObject(m_FirstSelectedGameObject);
            GameController.Instance.m_EventSystem.firstSelectedGameObject = m_FirstSelectedGameObject;
        }

        m_CurrentSelectable = m_FirstSelectedGameObject.GetComponent<Selectable>();
        m_CurrentSelectable.Select();
    }

    /// <summary>
    /// instantActivation skips the coroutine and its delay, so the menu is active before this call
    /// returns.
    /// </summary>
    public void Activate(bool instantActivation=false)
    {
        if (instantActivation)
        {
            ActivateMenu();
            return;
        }

        StartCoroutine(ActivateAfterDelay());
    }

    private void ActivateMenu()
    {
        if (m_Panel)
        {
            var HighlightedObjs = m_Panel.gameObject.GetComponentsInChildren<UI_Highlight>();
            foreach (var hObj in HighlightedObjs)
            {
                hObj.DeHighlight();
            }
                
            m_Panel.SetActive(true);

            if (_dialogBoxFader)
            {
                _dialogBoxFader.FadeIn();
            }
        }

        if (m_FirstSelectedGameObject)
        {
            UpdateFirstSelectable();
        }

        if (Singleton<MenuController>.Instance)
        {
            Singleton<MenuController>.Instance.SetCurrentMenu(this);
        }

        mActive = true;
        m_OnActivateEvent?.Invoke();
        
        // With the copy stored at the end of this block, a cancel suppresses the
        // Explore-to-SingleView events for one activation only. While flag_AddModelCancel is true,
        // no event fires and the stored flag becomes true. On the next activation that stored true
        // clears flag_AddModelCancel, so the event can fire again.
        if (Singleton<MenuController>.Instance.flag_LastAddModelCancel) { Singleton<MenuController>.Instance.flag_AddModelCancel = false; }
        if (!Singleton<MenuController>.Instance.flag_AddModelCancel && Singleton<MenuController>.Instance && Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.EXPLORE &&  m_MenuCategory == MenuCategory.SINGLEVIEW)
        {
            // The diorama variant fires only when a diorama prefab was selected and no model is
            // being added; otherwise the plain event fires.
            if (Singleton<MenuController>.Instance.flag_SelectDioramaPrefab && !Singleton<MenuController>.Instance.flag_AddModel)
            {
                MenuController.OnSwitchedFromExploreToSingleViewEvenForDiorama?.Invoke();
            }
            else { MenuController.OnSwitchedFromExploreToSingleViewEvent?.Invoke(); }
        }
        Singleton<MenuController>.Instance.flag_LastAddModelCancel = Singleton<MenuController>.Instance.flag_AddModelCancel;

        // All three branches make the same call. They reload the current demo models when this
        // SINGLEVIEW menu opens in the DEMOPLAY scene, coming from the DEMOPLAY, SINGLEVIEW or
        // DEMOPREVIEW category.
        if (Singleton<MenuController>.Instance && Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.DEMOPLAY &&  m_MenuCategory == MenuCategory.SINGLEVIEW &&
            Singleton<MenuController>.Instance.ActiveScene == ActiveScene.DEMOPLAY)
        {
            Singleton<LayoutDataHandler>.Instance.LoadModelsFromList(Singleton<DemoPlay>.Instance.currentDataTuple);
        }else if (Singleton<MenuController>.Instance && Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.SINGLEVIEW &&  m_MenuCategory == MenuCategory.SINGLEVIEW &&
            Singleton<MenuController>.Instance.ActiveScene == ActiveScene.DEMOPLAY)
        {
            Singleton<LayoutDataHandler>.Instance.LoadModelsFromList(Singleton<DemoPlay>.Instance.currentDataTuple);
        }else if (Singleton<MenuController>.Instance && Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.DEMOPREVIEW &&  m_MenuCategory == MenuCategory.SINGLEVIEW &&
                  Singleton<MenuController>.Instance.ActiveScene == ActiveScene.DEMOPLAY)
        {
            Singleton<LayoutDataHandler>.Instance.LoadModelsFromList(Singleton<DemoPlay>.Instance.currentDataTuple);
        }
        if (Singleton<MenuController>.Instance.LastMenuCategory == MenuCategory.FILEIMPORTSELECTCATEGORY)
        {
            FileBrowserNavigator.OnBackFromFileImportSelectCategory?.Invoke();
        }
        
    }

    IEnumerator ActivateAfterDelay()
    {
        // && binds tighter than ||. So LIGHTADJUSTMENTMENU always waits 0.51 s, LIGHTHOMEMENU
        // waits 0.51 s only when the active category is not SINGLEVIEWOPTIONSMENU, and every other
        // case waits 0.1 s. 0.51 s is just over DeactivateCoroutine's 0.5 s fade wait.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory != MenuCategory.SINGLEVIEWOPTIONSMENU && m_MenuCategory == MenuCategory.LIGHTHOMEMENU || m_MenuCategory == MenuCategory.LIGHTADJUSTMENTMENU)
        {
            yield return new WaitForSeconds(0.51f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }

        ActivateMenu();
    }

    public void DeActivate()
    {
        StartCoroutine(DeactivateCoroutine());
    }

    /// <summary>
    /// Runs as a coroutine so the fade-out can finish before the panel is hidden; without a fader
    /// the panel is hidden in the same frame.
    /// </summary>
    IEnumerator DeactivateCoroutine()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW)
        {
            Singleton<ViewerDisplayParent>.Instance.ResetPositionAndScaleVDP();
        }

        if (m_Panel)
        {
            if (_dialogBoxFader)
            {
                _dialogBoxFader.FadeOut();
                yield return new WaitForSeconds(0.5f);
            }
            m_Panel.SetActive(false);
        }

        // Clears both the local and the EventSystem selection, so the handlers stop at their null
        // check and no control on the hidden panel stays selected.
        m_CurrentSelectable = null;
        GameController.Instance.m_EventSystem.SetSelectedGameObject(null);
        m_OnDeactivateEvent?.Invoke();
        
        // The category is read again after any fade wait, so it reflects the state at the end of
        // the deactivation, not at its start.
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEW)
        {
            MenuController.OnSwitchedFromSingleViewToExploreEvent?.Invoke();
        }
        
        mActive = false;
    }

    IEnumerator DeselectAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);
        GameController.Instance.m_EventSystem.SetSelectedGameObject(null);
    }

    /// <summary>
    /// Both calls only start coroutines, so neither waits for the other; the child's delay and this
    /// menu's fade run at the same time.
    /// </summary>
    public void GoToChildMenu()
    {
        if (m_CloseOnChildActivation)
        {
            DeActivate();
        }
        
        if (m_ChildMenu)
        {
            m_ChildMenu.Activate();
        }
    }

    public void GoToParentMenu()
    {
        if (mParentMenu)
        {
            // StartCoroutine cannot run on an inactive GameObject, so the parent is re-enabled
            // before its Activate starts the delay coroutine. Does nothing when no parent is
            // linked.
            if (!mParentMenu.gameObject.activeSelf)
            {
                mParentMenu.gameObject.SetActive(true);
            }
            DeActivate();
            mParentMenu.Activate();
        }
    }

    internal void SetChild(Menu menu)
    {
        m_ChildMenu = menu;
        m_ChildMenu.mParentMenu = this;
    }

    #region GAMEPAD_INPUT
    private void OnUpButtonPressed()
    {
        if (mActive)
        {
            if (m_CurrentSelectable != null)
            {
                // On a Dropdown, Up moves only in the same three-child case that
                // OnDownButtonPressed treats as an open dropdown. This branch skips the activeSelf
                // check and de-highlights nothing on the item it leaves.
                if (m_CurrentSelectable.GetComponent<Dropdown>())
                {
                    if (m_CurrentSelectable.transform.childCount == 3 && m_CurrentSelectable.navigation.selectOnUp)
                    {
                        m_CurrentSelectable = m_CurrentSelectable.navigation.selectOnUp;
                        m_CurrentSelectable.Select();
                        if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                            m_CurrentSelectable.GetComponent<FileBrowserItem>().Highlight();
                    }
                }
                else if (m_CurrentSelectable.navigation.selectOnUp)
                {
                    // A target whose own GameObject is inactive blocks the move, so the press is
                    // ignored instead of selecting a hidden entry. activeSelf does not look at
                    // parents.
                    if (m_CurrentSelectable.navigation.selectOnUp.gameObject.activeSelf)
                    {
                        if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                            m_CurrentSelectable.GetComponent<FileBrowserItem>().DeHighlight();
                        m_CurrentSelectable = m_CurrentSelectable.navigation.selectOnUp;
                        m_CurrentSelectable.Select();
                        if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                            m_CurrentSelectable.GetComponent<FileBrowserItem>().Highlight();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Down navigation on non-dropdown selectables runs only while this is false.
    /// </summary>
    private bool mCurrentDropDownOpen = false;

    private void OnDownButtonPressed()
    {
        if (mActive)
        {
            if (m_CurrentSelectable != null)
            {
                if (m_CurrentSelectable.GetComponent<Dropdown>())
                {
                    //When its an open dropdown:
                    if (m_CurrentSelectable.transform.childCount == 3 && m_CurrentSelectable.navigation.selectOnDown)
                    {
                        m_CurrentSelectable = m_CurrentSelectable.navigation.selectOnDown;
                        m_CurrentSelectable.Select();
                        return;
                    }
                }
                else
                {
                    //If its Menu but not Dropdown Menu
                    if (!mCurrentDropDownOpen)
                    {
                        if (m_CurrentSelectable.navigation.selectOnDown)
                        {
                            if (m_CurrentSelectable.navigation.selectOnDown.gameObject.activeSelf)
                            {
                                if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                                    m_CurrentSelectable.GetComponent<FileBrowserItem>().DeHighlight();
                                m_CurrentSelectable = m_CurrentSelectable.navigation.selectOnDown;
                                m_CurrentSelectable.Select();
                                if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                                    m_CurrentSelectable.GetComponent<FileBrowserItem>().Highlight();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The current file browser item is de-highlighted before the neighbour check, so it loses its
    /// highlight even when nothing lies to the left. The left target is not checked for activeSelf.
    /// </summary>
    private void OnLeftButtonPressed()
    {
        if (mActive)
        {
            if (m_CurrentSelectable != null)
            {
                if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                    m_CurrentSelectable.GetComponent<FileBrowserItem>().DeHighlight();
                if (m_CurrentSelectable.navigation.selectOnLeft)
                {
                    m_CurrentSelectable = m_CurrentSelectable.navigation.selectOnLeft;
                    m_CurrentSelectable.Select();
                    if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                        m_CurrentSelectable.GetComponent<FileBrowserItem>().Highlight();
                }
            }
        }
    }

    private void OnRightButtonPressed()
    {
        if (mActive)
        {
            if (m_CurrentSelectable != null )
            {
                if (m_CurrentSelectable.navigation.selectOnRight)
                {
                    if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                        m_CurrentSelectable.GetComponent<FileBrowserItem>().DeHighlight();
                    m_CurrentSelectable = m_CurrentSelectable.navigation.selectOnRight;
                    m_CurrentSelectable.Select();
                    if(m_CurrentSelectable.GetComponent<FileBrowserItem>())
                        m_CurrentSelectable.GetComponent<FileBrowserItem>().Highlight();
                }
            }
        }
    }

    /// <summary>
    /// Only file browser items react to Select. Single presses pass false and double taps pass true
    /// to OnItemSelected.
    /// </summary>
    private void OnSelectButtonPressed()
    {
        if (mActive && m_CurrentSelectable && m_CurrentSelectable.GetComponent<FileBrowserItem>())
        {
            Singleton<FileBrowserModule>.Instance.m_FileBrowser.OnItemSelected(m_CurrentSelectable.GetComponent<FileBrowserItem>(), false);
        }
    }
    
    private void OnDoubleTapSelectButtonPressed()
    {
        if (mActive && m_CurrentSelectable && m_CurrentSelectable.GetComponent<FileBrowserItem>())
        {
            Singleton<FileBrowserModule>.Instance.m_FileBrowser.OnItemSelected(m_CurrentSelectable.GetComponent<FileBrowserItem>(),true);
        }
    }
}
#endregion
