/*
 * Routes controller and mouse input to whatever the active menu category does, and moves the app
 * between the explore grid, single view, demo creation, demo play and diorama editing. Handlers
 * subscribed to the static Controls actions switch on mActiveMenuCategory. Transition methods
 * deactivate the current Menu, activate the next one and record the coarse scene in mActiveScene.
 * Scene changes pair LightFadingController fades with Invoke or coroutine delays of about half a
 * second, so the menu swap lands after the fade-out has started. Diorama selection fills shared
 * name and grid-index lists that the explore-to-single-view event handler reads and then empties.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SimpleFileBrowser;
using SRDPlayer.Theme;
using SRDPlayer.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds serialized references to every Menu, panel and helper it switches between. Most transition
/// methods dereference these without checks, so they must be assigned in the scene.
/// </summary>
public class MenuController : Singleton<MenuController>
{
    /// <summary>
    /// Category of the active menu. Every input handler switches on it, and a category with no case
    /// in a handler makes that button do nothing.
    /// </summary>
    [Space]
    [SerializeField]
    private MenuCategory mActiveMenuCategory;

    /// <summary>
    /// Category before the latest change. The toggle handler reads it to decide whether closing the
    /// global menu reactivates mLastMenu or returns to demo play after the password menu.
    /// </summary>
    [SerializeField]
    private MenuCategory mLastMenuCategory;

    [SerializeField]
    private Menu mCurrentMenu;

    /// <summary>
    /// The menu that closing the global menu reactivates. Paths that set mCurrentMenu directly,
    /// such as the file browser category jump, set this too.
    /// </summary>
    [SerializeField]
    private Menu mLastMenu;

    /// <summary>
    /// Coarse scene that survives menu changes. CloseSettings and FileBrowserCancel use it to
    /// choose where to return, and GoToExploreMenu reads its old value before overwriting it.
    /// </summary>
    [SerializeField]
    private ActiveScene mActiveScene;

    public MenuCategory ActiveMenuCategory => mActiveMenuCategory;
    public ActiveScene ActiveScene => mActiveScene;
    public Menu CurrentMenu => mCurrentMenu;
    public Menu LastMenu => mLastMenu;
    public MenuCategory LastMenuCategory => mLastMenuCategory;

    /// <summary>
    /// One-shot flag shared by GoToDemoCreationMenu and GoToExploreMenuDemoPlay. Whichever of them
    /// calls SetRestGrid first clears it, so the rest grid is prepared once unless the flag is set
    /// true again.
    /// </summary>
    [HideInInspector]
    public bool initCreateGrid = true;
    /// <summary>
    /// Name of the diorama being opened. SelectDioramaPrefab fills it from the thumbnail's save
    /// data, and orientation data is applied by this name on entering single view. GoToExploreMenu
    /// blanks it when single view is left outside the add-model flow.
    /// </summary>
    public string now_DioramaName = "";
    /// <summary>
    /// Holds one grid index per diorama model name, in name order. gridIndex_ConvertThumb holds the
    /// distinct indices that are still thumbnails needing conversion. FindGridIndexThumbModel
    /// appends to both lists, and WentFromExploreToSingleViewForDiorama clears them.
    /// </summary>
    public List<int> gridIndex_Model_OnDiorama = new List<int>();
    public List<int> gridIndex_ConvertThumb = new List<int>();

    /// <summary>
    /// Names of the models that make up the current diorama, matched against grid elements by name.
    /// The list is cleared after the diorama loads or when one of its models is missing from the
    /// grid.
    /// </summary>
    public List<string> modelName_OnDiorama = new List<string>();

    #region Global Menu

    [Space]
    [Header("Menus Browser")]
    public GameObject RemovePopUpPanel;

    /// <summary>
    /// Only its Length is read here, as the upper bound for currentOptionIndex when moving right.
    /// </summary>
    public GameObject[] GlobalMenuOptions;

    /// <summary>
    /// Selected global menu entry, kept between 0 and GlobalMenuOptions.Length - 1.
    /// OnSelectButtonPressed maps 0 to explore, 1 to the file browser, 2 to demo mode, 3 to
    /// settings and 4 to the manual.
    /// </summary>
    public int currentOptionIndex;

    #endregion Global Menu

    #region File Browser

    [Header("File Browser")]
    public FileBrowserModule m_FileBrowserModule;

    public ShowWarningOnce m_FileBrowserWarning;

    #endregion File Browser

    #region Grid Page Manager

    [Header("Grid Page Manager")]
    public GameObject gridPageManager;

    #endregion Grid Page Manager

    #region Sort and Filter

    private Dictionary<int, System.Action> sortDropdownOptions;
    private Dictionary<int, System.Action> filterDropdownActions;
    private Dictionary<int, GameObject> filterUIParents;
    private HashSet<string> extensionFilters;

    #endregion  Sort and Filter


    [Space(10)]
    public GameObject m_AnimationControlMenuGo;

    #region Explore, Single View and Demo Options Menus

    [Space(10)]

    public Menu m_ExploreMenu;
    public Menu m_ExploreOptionsMenu;
    public Menu m_SingleViewMenu;
    public Menu m_SingleViewOptionsMenu;
    public Menu m_DemoPlayOptionsMenu;

    #endregion Explore, Single View and Demo Options Menus
    public Menu m_GlobalMenu;

    public Menu m_CreateDemo;
    public Menu m_DemoPlay;

    public Menu m_SearchMenu;

    public Menu m_SortMenu;

    public LayoutHandler m_LayoutHandler;



    public Menu m_AdjustOrientationMenu;

    public Menu m_AdjustOrientationAdjustPositionMenu;

    public Menu m_AdjustOrientationAdjustScaleMenu;

    public Menu m_AdjustOrientationPreviewMenu;

    public Menu m_AnimationControlMenu;

    public Menu m_LightingHomeMenu;

    public Menu m_LightingAdjustMenu;

    public Menu m_LightingPreviewMenu;

    public Menu m_MaterialSettingMenu;

    public Menu m_SettingsMenu;

    public Menu m_ManualMenu;

    public Menu m_EditTagMenu;

    public Menu m_ThemesMenu;

    public Menu m_PasswordMenu;

    public Menu m_NewPasswordMenu;

    public Menu m_RetypeNewPasswordMenu;

    public Menu m_DeletePasswordMenu;

    public Menu m_SameModelLoadedMenu;

    [Header("SRD Setting menus")]
    [SerializeField]
    private Menu srdUsageEnvMenu;

    [SerializeField]
    private Menu srdCrosstalkMenu;

    [SerializeField]
    private Menu srdRealityCreationMenu;

    #region Demo Mode Written

    [Space(10)]
    [Header("Demo Mode")]
    public Menu m_DemoMode;

    public Menu m_DemoReorderList;

    public Menu m_DemoPreview;

    public Menu m_DemoSettings;


    #endregion Demo Mode Written

    #region Common Classed for activation

    [Space(10)]
    public globalMenuScript2 m_GlobalMenuGlobalMenu;

    public commonListScriptv1 m_ExploreOptionsCommonList;

    public commonListScriptv1 m_SingleViewOptionsCommonList;

    public commonListScriptv1 m_DemoPlayOptionsCommonList;
    #endregion

    public List<GameObject> m_ExploreOptionsItemObjectList;
    public List<GameObject> m_SingleViewOptionsItemObjectList;
    public List<GameObject> m_DemoPlayOptionsItemObjectList;

    public int menuObjectCount;

    #region test

    public GameObject m_ExplorerViewOptionsPanel;

    public GameObject m_SingleViewOptionsPanel;

    #endregion test

    [Space(10)]
    public Menu m_FileBrowserMenu;

    public Menu m_FileBrowserSelectCategoryMenu;

    [Space(10)]
    public OptionsMenuOperations m_OptionsMenuOperations;

    public GameObject m_UnsupportedModelCanvas;

    public GameObject m_NotFoundFileCanvas;

    public GameObject m_GridElements;

    #region Demo Mode Related Functions

    /// <summary>
    /// These events are static, so any code can raise them. This instance handles them only while
    /// enabled, between RegisterEvents and DeRegisterEvents.
    /// </summary>
    public static System.Action OnSwitchedFromExploreToSingleViewEvent;
    public static System.Action OnSwitchedFromExploreToSingleViewEvenForDiorama;
    public static System.Action OnSwitchedFromSingleViewToExploreEvent;

    #endregion

    // Fade UI elements
    public static bool fadeUI = false;

    private Coroutine fadeCoroutine;

    #region Fading Refrences

    public nUtil.fadeClass2 focusLightFade;
    public lightDefocusScript _exploreDimmer;
    public LightFadingController lightFadingController;
    public MaterialParamController m_MaterialParamController;
    public TextAnimation textAnimation;

    #endregion



    public static bool selectThumbnail = false;

    #region Option Animation Panel

    [Header("Option Animation Panel")]
    public nUtil.textFader_tm textFader_tm_animPanel1;
    public nUtil.textFader_tm textFader_tm_animPanel2;

    #endregion

    #region Remove Confiramtion Canvas

    [Header("Remove Confiramtion Canvas")]
    public GameObject removeConfirmationCanvas;

    #endregion

    #region Progress bar

    [Header("Progress bar")]
    [SerializeField]
    public ModelLoadingProgress progressBar;
    public Text legacyText;

    #endregion Progress bar

    #region Model Loading Cancellation

    [Header("Loading Cancelled")]
    [SerializeField]
    public GameObject loadingCancelledToastMessage;

    #endregion Model Loading Cancellation

    #region Toast Messages

    [Header("Toast Messages")]
    public GameObject setModelCompositionToast;

    #endregion Toast Messages

    /// <summary>
    /// Pending delayed select started by a grid click. It is kept so that a newer click can stop
    /// it, which lets only the latest click reach OnSelectButtonPressed.
    /// </summary>
    private Coroutine openModelInSingleViewCoroutine;

    #region For Diorama Mode

    /// <summary>
    /// flag_AddModel or flag_SelectDioramaPrefab means diorama mode, as check_DioramaMode reports.
    /// flag_HideDiroramaThumb keeps GoToExploreMenu from resetting diorama state. flag_EditDiorama
    /// sends Back in single view to the save panel and blocks the global menu toggle.
    /// </summary>
    [Header("For Diorama mode")]
    public bool flag_AddModel = false;
    public bool flag_HideDiroramaThumb = false;
    public bool flag_SelectDioramaPrefab = false;
    public bool flag_first_add = false;
    public bool flag_EditDiorama = false;
    public bool flag_AddModelCancel = false;
    public bool flag_LastAddModelCancel = false;

    #endregion

    #region Infomation Panel
    [Header("Infomation Panel")]
    [SerializeField]
    public Menu infomationPanel;

    #endregion

    public FilterControlPanel filterControlPanel;

    /// <summary>
    /// All three sizes are re-checked after every options button press, whichever menu that press
    /// opened or closed.
    /// </summary>
    [Header("OptionMenuSize")]
    [SerializeField]
    public SR12OptionSize ExploreOption;
    [SerializeField]
    public SR12OptionSize DemoOption;
    [SerializeField]
    public SR12OptionSize SingleOption;

    /// <summary>
    /// Its direct children are hidden on entering demo play, except a child named exactly "light".
    /// </summary>
    [SerializeField]
    public GameObject SingleModeViewStage;
    /// <summary>
    /// Initializes the material parameter controller before the switch handlers use it. It also
    /// takes the FilterControlPanel from the search menu's object, which the Back handler uses to
    /// refilter the grid when leaving the add-model flow.
    /// </summary>
    private void Awake()
    {
        m_MaterialParamController.Initialize();

        filterControlPanel = this.m_SearchMenu.gameObject.GetComponent<FilterControlPanel>();
    }

    public void ShowGridElements()
    {
        m_GridElements.SetActive(true);
    }

    public void HideGridElements()
    {
        m_GridElements.SetActive(false);
    }

    /// <summary>
    /// Hides the explore and single view option lists. For each of the three option lists, it then
    /// collects every OptionEnabler beneath it, inactive ones included, and gives each enabler the
    /// collected list. In each pair of loops, the first loop fills the list before the second hands
    /// it out, so every enabler sees all of its siblings. The lists are appended to, so they rely
    /// on Start running once.
    /// </summary>
    private void Start()
    {
        m_ExploreOptionsCommonList.hide();
        m_SingleViewOptionsCommonList.hide();

        foreach (OptionEnabler serializedField in
        m_ExploreOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
        {
            m_ExploreOptionsItemObjectList.Add(serializedField.gameObject);
        }

        foreach (OptionEnabler serializedField in
        m_ExploreOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
        {
            serializedField.ExploreViewOptionsGameObjectList = m_ExploreOptionsItemObjectList;
        }

        foreach (OptionEnabler serializedField in
        m_SingleViewOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
        {
            m_SingleViewOptionsItemObjectList.Add(serializedField.gameObject);
        }

        foreach (OptionEnabler serializedField in
        m_SingleViewOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
        {
            serializedField.SingleViewOptionsGameObjectList = m_SingleViewOptionsItemObjectList;
        }

        foreach (OptionEnabler serializedField in
        m_DemoPlayOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
        {
            m_DemoPlayOptionsItemObjectList.Add(serializedField.gameObject);
        }

        foreach (OptionEnabler serializedField in
        m_DemoPlayOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
        {
            serializedField.DemoPlayOptionsGameObjectList = m_DemoPlayOptionsItemObjectList;
        }


    }

    /// <summary>
    /// Subscriptions follow the enabled state, so a disabled controller ignores input and the
    /// static switch events. Each RegisterEvents call adds another subscription, so it must stay
    /// paired with DeRegisterEvents.
    /// </summary>
    private void OnEnable()
    {
        RegisterEvents();
    }

    private void OnDisable()
    {
        DeRegisterEvents();
    }

    public void RegisterEvents()
    {
        Controls.SelectionButtonPressedAction += OnSelectButtonPressed;
        Controls.BackButtonPressedAction += OnBackButtonPressed;
        Controls.OptionsButtonPressedAction += OnOptionsButtonPressed;


        Controls.ToggleMenuButtonPressedAction += OnToggleMenuButtonPressed;
        Controls.UpButtonPressedAction += OnUpButtonPressed;
        Controls.DownButtonPressedAction += OnDownButtonPressed;

        Controls.LeftButtonPressedAction += OnLeftButtonPressed;
        Controls.RightButtonPressedAction += OnRightButtonPressed;

        #region Demo Mode Written

        OnSwitchedFromExploreToSingleViewEvent += WentFromExploreToSingleView;
        OnSwitchedFromExploreToSingleViewEvenForDiorama += WentFromExploreToSingleViewForDiorama;

        #endregion Demo Mode Written
    }

    public void DeRegisterEvents()
    {
        Controls.SelectionButtonPressedAction -= OnSelectButtonPressed;
        Controls.BackButtonPressedAction -= OnBackButtonPressed;
        Controls.OptionsButtonPressedAction -= OnOptionsButtonPressed;
        Controls.ToggleMenuButtonPressedAction -= OnToggleMenuButtonPressed;

        Controls.UpButtonPressedAction -= OnUpButtonPressed;
        Controls.DownButtonPressedAction -= OnDownButtonPressed;

        Controls.LeftButtonPressedAction -= OnLeftButtonPressed;
        Controls.RightButtonPressedAction -= OnRightButtonPressed;

        #region Demo Mode Written

        OnSwitchedFromExploreToSingleViewEvent -= WentFromExploreToSingleView;
        OnSwitchedFromExploreToSingleViewEvenForDiorama -= WentFromExploreToSingleViewForDiorama;

        #endregion Demo Mode Written
    }

    /// <summary>
    /// Records the outgoing category and, when one exists, the outgoing menu, then adopts the new
    /// menu and its category. For a non-null menu, the previous menu is flagged inactive and its
    /// m_OnDeactivateEvent fires. Passing null sets the category to NULL, which makes every input
    /// handler ignore buttons, and leaves the previous menu untouched.
    /// </summary>
    public void SetCurrentMenu(Menu menu)
    {
        mLastMenuCategory = mActiveMenuCategory;
        if (mCurrentMenu)
        {
            mLastMenu = mCurrentMenu;
        }

        if (menu != null)
        {
            mActiveMenuCategory = menu.m_MenuCategory;
            mCurrentMenu = menu;
            mLastMenu.Active = false;
            mLastMenu.m_OnDeactivateEvent?.Invoke();
        }
        else
        {
            mActiveMenuCategory = MenuCategory.NULL;
            mCurrentMenu = null;
        }
    }

    /// <summary>
    /// Sets the last and current menus directly instead of through SetCurrentMenu. The browser's
    /// object is hidden before its DeActivate call, and then the category picker is activated.
    /// </summary>
    public void GoToFileBrowserSelectoryCategoryMenu()
    {
        mLastMenu = m_FileBrowserMenu;
        mCurrentMenu = m_FileBrowserSelectCategoryMenu;
        m_FileBrowserMenu.gameObject.SetActive(false);
        mLastMenu.DeActivate();
        mCurrentMenu.Activate(false);
    }

    // Enable the select screen Done button after a short delay
    private IEnumerator EnableFileImportSelectCategoryDoneButtonAfterDelay()
    {
        yield return new WaitForSeconds(0.1f);
        FileBrowserModule.Instance.m_FileImportSelectCategoryDoneButton.interactable =
        true;
    }

    // Go back and deactivate current file browser
    public void FileBrowserCancel()
    {
        // When BGMbool is set, none of the branches run, so in every scene the cancel leaves the
        // menus as they are. An ordinary cancel in demo play restores the demo menu, its audio,
        // the hidden model and the paused sequence.
        if (mActiveScene == ActiveScene.DEMOPLAY && !BGMFileBrowser.Instance.BGMbool)
        {
            GoToDemoPlayMenu();
            DemoSettings.Instance.audioSource.Play();
            ViewerDisplayParent.Instance.ShowModel();
            DemoPlay.Instance.ResumeDemoPlay();
        }
        else if (mActiveScene == ActiveScene.DEMOCREATION)
        {
            if (!BGMFileBrowser.Instance.BGMbool)
                GoToExploreMenu();
        }
        else if (!BGMFileBrowser.Instance.BGMbool)
        {
            // Outside the demo scenes the panel that is still active decides where to return, so
            // cancelling goes back to the view the browser was opened from; a music browse (a set
            // edited from the demo list) stays in place like the one in demo creation.
            if (m_ExploreMenu.m_Panel.activeSelf)
            {
                GoToExploreMenu();
            }
            else if (m_SingleViewMenu.m_Panel.activeSelf)
            {
                GoToSingleViewMenu();
                ViewerDisplayParent.Instance.ShowModel();
            }
        }
    }

    /// <summary>
    /// Opens the grid for picking models to add to a diorama, filtered by
    /// ContentManager.FilterByDiorama. Setting flag_AddModel and flag_HideDiroramaThumb keeps the
    /// diorama state alive, blocks the explore options menu and turns Back into a return to single
    /// view. Unlike GoToExploreMenu, it leaves the viewer's diorama models in place.
    /// </summary>
    public void GoToExploreMenuForDiorama()
    {
        m_SingleViewMenu.DeActivate();
        if (mCurrentMenu)
        {
            mCurrentMenu.DeActivate();
        }
        m_ExploreMenu.Activate(false);

        ContentManager.FilterByDiorama();

        mActiveScene = ActiveScene.EXPLORE;
        DemoSettings.Instance.isDemoPlay = false;

        this.flag_AddModel = true;
        this.flag_HideDiroramaThumb = true;

        ViewerDisplayParent.Instance.flag_SelectVDP = false;
        Controls.Instance.EnablePlayerInputs();
    }

    public void GoToDioramaMode()
    {
        LightFadingController.Instance.FadeOutSingleView();
        // The method is invoked by name after 0.5 seconds, so the single view fade-out has begun
        // before the grid appears. Renaming the target breaks this call without a compile error.
        Invoke("GoToExploreMenuForDiorama", 0.5f);
        LightFadingController.Instance.FadeInExploreView();
        DemoSettings.Instance.audioSource.Stop();
    }

    /// <summary>
    /// Leaves the active view for the grid. It clears diorama models from the viewer, raises the
    /// grid-scene event, swaps the menus, shows the explore options object and re-enables player
    /// input.
    /// </summary>
    public void GoToExploreMenu()
    {
        ViewerDisplayParent.Instance.ClearModelsDataInDiorama();
        // Invoke Switch scene event to and fade out the Viewer ui
        SwitchScene.OnGridSceneLoaded?.Invoke();

        m_SingleViewMenu.DeActivate();
        if (mCurrentMenu)
        {
            mCurrentMenu.DeActivate();
        }
        m_ExploreMenu.Activate(false);
        m_ExploreOptionsMenu.gameObject.SetActive(true);

        // Runs only when coming from single view outside the add-model flow, and must read
        // mActiveScene before the assignment below overwrites it. It ends any open diorama session
        // so the next selection starts clean.
        if (!this.flag_HideDiroramaThumb && mActiveScene == ActiveScene.SINGLEVIEW)
        {
            this.now_DioramaName = "";
            this.flag_SelectDioramaPrefab = false;
            this.flag_AddModel = false;
            this.flag_EditDiorama = false;

            ViewerDisplayParent.Instance.flag_SelectVDP = false;

            Diorama_UI.Instance.flag_Agree_CreateDiorama = false;

        }

        mActiveScene = ActiveScene.EXPLORE;
        DemoSettings.Instance.isDemoPlay = false;

        Controls.Instance.EnablePlayerInputs();
    }

    /// <summary>
    /// Target of several delayed Invoke calls. It sets the scene to single view and clears
    /// addModeling, so returning from the add-model grid leaves the diorama editor out of adding
    /// mode.
    /// </summary>
    public void GoToSingleViewMenu()
    {
        m_ExploreMenu.DeActivate();

        mCurrentMenu.DeActivate();
        m_SingleViewMenu.Activate(true);
        m_SingleViewOptionsMenu.gameObject.SetActive(true);

        mActiveScene = ActiveScene.SINGLEVIEW;
        Diorama_EditUI.Instance.addModeling = false;
    }

    // Enables Demo Creation UI
    // Usd to prepare a demo set
    public void GoToDemoCreationMenu()
    {
        LayoutHandler.Instance.ResetDoubleClick();

        // if currently exploring in single view do fade in
        if (mActiveScene == ActiveScene.SINGLEVIEW)
        {
            lightFadingController.FadeInExploreViewLights();
        }
        // Invoke Switch scene event to and fade out the Viewer ui
        SwitchScene.OnGridSceneLoaded?.Invoke();

        m_ExploreMenu.DeActivate();
        mCurrentMenu.DeActivate();
        m_SingleViewMenu.DeActivate();
        // Activating the creation menu comes after all three deactivations, so the creation menu
        // is the one left active.
        m_CreateDemo.Activate(false);

        // Starts each creation session with an empty demo model list.
        if (CreateDemo.Instance.m_DemoModels.Count > 0)
        {
            CreateDemo.Instance.m_DemoModels.Clear();
        }

        mActiveScene = ActiveScene.DEMOCREATION;

        // The explore panel is shown again after the DeActivate calls, so the grid stays visible
        // behind the creation UI. Select in DEMOCREATION adds the highlighted grid element to the
        // set.
        m_ExploreMenu.m_Panel.SetActive(true);

        if (LightFadingController.Instance.fadeStatus)
        {
            LightFadingController.Instance.fadeStatus = false;
        }
        LightFadingController.Instance.EmissionAndText(true);

        // Only the first demo creation, or the first demo-play grid visit, prepares the rest grid.
        if (initCreateGrid)
        {
            initCreateGrid = false;
            CreateDemo.Instance.SetRestGrid();
        }

        // Demo settings keep their values while EditButtonPress is set and are reset to defaults
        // otherwise.
        if (!DynamicDemoSetList.Instance.EditButtonPress)
        {
            DemoModeSerializer.Instance.SetDefaultValuesToDemoSettings();
        }

        DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.CREATEDEMOTOAST);

    }

    public void GoToDemoPlayMenu()
    {
        Debug.Log("GoToDemoPlayMenu called!");
        // Hides every direct child of the single view stage except the one named "light", using an
        // exact name comparison, so renaming that child would hide it too.
        foreach (Transform item in SingleModeViewStage.transform)
        {
            if (item.gameObject.name != "light")
            {
                item.gameObject.SetActive(false);
            }
        }
        m_ExploreMenu.DeActivate();
        mCurrentMenu.DeActivate();
        m_SingleViewMenu.DeActivate();
        m_DemoPlay.Activate(true);

        // Re-enables the demo play options object if something hid it, such as the global menu's
        // file browser entry.
        if (!m_DemoPlayOptionsMenu.gameObject.activeSelf)
        {
            m_DemoPlayOptionsMenu.gameObject.SetActive(true);
        }
        // The single view panel is shown again after the DeActivate calls, so demo play runs over
        // that panel.
        m_SingleViewMenu.m_Panel.SetActive(true);

        mActiveScene = ActiveScene.DEMOPLAY;
    }

    /// <summary>
    /// Raises the viewer-scene event and shows single view while the scene is marked DEMOPLAY
    /// rather than SINGLEVIEW.
    /// </summary>
    public void GoToDemoPlayAfterThumbnailMenu()
    {
        // Invoke Switch scene event to and fade out the Viewer ui
        SwitchScene.OnViewerSceneLoaded?.Invoke();
        m_ExploreMenu.DeActivate();
        m_SingleViewMenu.Activate(true);

        m_SingleViewMenu.m_Panel.SetActive(true);

        mActiveScene = ActiveScene.DEMOPLAY;
    }

    /// <summary>
    /// Shows the grid while mActiveScene stays DEMOPLAY, so CloseSettings and FileBrowserCancel
    /// still return to demo play. The rest grid is prepared only while initCreateGrid is still set
    /// and no demo is playing.
    /// </summary>
    public void GoToExploreMenuDemoPlay()
    {
        Debug.Log("GoToExploreMenuDemoPlay called!");

        if (CreateDemo.Instance.m_DemoModels.Count > 0)
        {
            CreateDemo.Instance.m_DemoModels.Clear();
        }

        m_ExploreMenu.DeActivate();
        mCurrentMenu.DeActivate();
        m_SingleViewMenu.DeActivate();
        m_ExploreMenu.m_Panel.SetActive(true);

        mActiveScene = ActiveScene.DEMOPLAY;

        if (initCreateGrid && !DemoPlay.Instance.m_DemoPlayStatus)
        {
            initCreateGrid = false;
            CreateDemo.Instance.SetRestGrid();
        }
    }

    /// <summary>
    /// Handles the explore-to-single-view event. It loads the highlighted model and points the
    /// single view scroll at the grid cell, unless flag_first_add is set. It then restores the
    /// saved material parameters for model index 0.
    /// </summary>
    private void WentFromExploreToSingleView()
    {
        LayoutDataHandler.Instance.LoadHighlightedModel();

        if (!flag_first_add)
        {
            SingleViewScroll.Instance.m_CurrentModelIndex =
                (int)LayoutHandler.Instance.LayoutData.currentCellIndex;

        }

        m_MaterialParamController.LoadSavedMaterialParmeter(0);
    }

    /// <summary>
    /// Loads every model whose grid index FindGridIndexThumbModel collected, then clears the three
    /// diorama lists so the next selection starts empty. Because FindGridIndexThumbModel only
    /// appends, this handler has to run between two of its calls. Orientation is applied by diorama
    /// name, and material parameters are restored for each model now in the viewer, index by index.
    /// </summary>
    private void WentFromExploreToSingleViewForDiorama()
    {
        Diorama_UI.Instance.dioramaModelIndex =
            (int)LayoutHandler.Instance.LayoutData.currentCellIndex;
        SingleViewScroll.Instance.m_CurrentModelIndex =
            (int)LayoutHandler.Instance.LayoutData.currentCellIndex;

        for (int i = 0; i < gridIndex_Model_OnDiorama.Count; i++)
        {
            LayoutDataHandler.Instance.LoadModelsOnDiorama(gridIndex_Model_OnDiorama[i]);
        }

        this.gridIndex_ConvertThumb.Clear();
        this.gridIndex_Model_OnDiorama.Clear();
        this.modelName_OnDiorama.Clear();

        ModelOrientationSerializer.Instance.ApplyLoadedDataForDiorama(this.now_DioramaName);

        ViewerDisplayParent.Instance.flag_SelectVDP = true;

        for (int i = 0; i < ViewerDisplayParent.Instance.ModelGameObjectList.Count; i++)
        {
            m_MaterialParamController.LoadSavedMaterialParmeter(i);
        }
    }

    internal void GoToAdjustOrientationMenu()
    {
        m_AdjustOrientationMenu.Activate(false);
    }

    /// <summary>
    /// The three mode switches set the category between DeActivate and the submenu's Activate. Back
    /// in each of these categories returns to the orientation menu.
    /// </summary>
    public void GoToAdjustPositionMode()
    {
        m_AdjustOrientationMenu.DeActivate();
        mActiveMenuCategory = MenuCategory.ADJUSTORIENTATION_ADJUSTPOSITION;
        GoToAdjustOrientationAdjustPositionMenu();
    }

    public void GoToAdjustScaleMode()
    {
        m_AdjustOrientationMenu.DeActivate();
        mActiveMenuCategory = MenuCategory.ADJUSTORIENTATION_ADJUSTSCALE;
        GoToAdjustOrientationAdjustScaleMenu();
    }

    /// <summary>
    /// Switches menus immediately, without the 0.5 second Invoke that FadeLightAndGoToExploreMenu
    /// uses, and starts the explore light fade-in right after the switch.
    /// </summary>
    public void GoToExploreFromFileBrowser()
    {
        LightFadingController.Instance.FadeOutSingleView();
        GoToExploreMenu();
        LightFadingController.Instance.FadeInExploreViewLights();
    }

    public void FadeLightAndGoToExploreMenu()
    {
        LightFadingController.Instance.FadeOutSingleView();
        Invoke("GoToExploreMenu", 0.5f);
        LightFadingController.Instance.FadeInExploreView();
    }

    public void GoToAdjustOrientationPreviewMode()
    {
        m_AdjustOrientationMenu.DeActivate();
        mActiveMenuCategory = MenuCategory.ADJUSTORIENTATION_PREVIEW;
        GoToAdjustOrientationPreviewMenu();
    }

    /// <summary>
    /// Enables the menu's root object before activating it, and records the previous category
    /// itself.
    /// </summary>
    internal void GoToAnimationControlMenu()
    {
        m_AnimationControlMenuGo.SetActive(true);
        mLastMenuCategory = mActiveMenuCategory;
        mActiveMenuCategory = MenuCategory.ANIMATIONCONTROLMENU;
        m_AnimationControlMenu.Activate(false);
    }

    internal void GoToLightingHomeMenu()
    {
        m_LightingHomeMenu.Activate(false);
    }

    internal void GoToLightingPreviewMenu()
    {
        m_LightingPreviewMenu.Activate(false);
    }

    internal void GoToMaterialSettingMenu()
    {
        m_MaterialSettingMenu.Activate(false);
    }

    internal void GoToSettingsMenu()
    {
        m_SettingsMenu.Activate(false);
    }

    /// <summary>
    /// Temporarily points the settings menu's first selection at the SRD settings button, so this
    /// opening lands on that button. The coroutine passes the original selection along to be
    /// restored once the panel is up.
    /// </summary>
    internal void GoToSRDSettingsMenu()
    {
        GameObject temp = m_SettingsMenu.m_FirstSelectedGameObject;
        m_SettingsMenu.m_FirstSelectedGameObject = SettingsPanelController.Instance.SRDSettingButton;
        m_SettingsMenu.Activate(false);
        StartCoroutine(CheckActiveAndExecuteSelectSRDSetting(temp));


    }
    /// <summary>
    /// Polls once per frame until the settings panel is active, then puts the original first
    /// selection back, so later ordinary openings start where they did before.
    /// </summary>
    IEnumerator CheckActiveAndExecuteSelectSRDSetting(GameObject firstSelected)
    {
        while (!m_SettingsMenu.m_Panel.activeSelf)
        {
            yield return null;
        }
        m_SettingsMenu.m_FirstSelectedGameObject = firstSelected;

    }

    internal void GoToManualMenu()
    {
        m_ManualMenu.Activate(false);
    }

    internal void GoToEditTagMenu()
    {
        m_EditTagMenu.Activate(false);
    }

    internal void GoToAdjustOrientationAdjustPositionMenu()
    {
        m_AdjustOrientationAdjustPositionMenu.Activate(false);
    }

    internal void GoToAdjustOrientationAdjustScaleMenu()
    {
        m_AdjustOrientationAdjustScaleMenu.Activate(false);
    }

    internal void GoToAdjustOrientationPreviewMenu()
    {
        m_AdjustOrientationPreviewMenu.Activate(false);
    }

    public void GoToThemesMenu()
    {
        m_ThemesMenu.Activate(false);
    }

    public void GoToPasswordMenu()
    {
        m_PasswordMenu.Activate(false);
    }

    public void GoToNewPasswordMenu()
    {
        m_NewPasswordMenu.Activate(false);
    }

    public void GoToRetypeNewPasswordMenu()
    {
        m_RetypeNewPasswordMenu.Activate(false);
    }

    public void GoToDeletePasswordMenu()
    {
        m_DeletePasswordMenu.Activate(false);
    }

    public void GoToSameModelLoadedMenu()
    {
        m_SameModelLoadedMenu.Activate(false);
    }

    /// <summary>
    /// Returns to demo play, resumes the sequence and re-enables the options menu object if it was
    /// hidden.
    /// </summary>
    public void SetDemoPlayActive()
    {
        m_DemoPlay.Activate(true);
        DemoPlay.Instance.ResumeDemoPlay();
        if (!m_DemoPlayOptionsMenu.gameObject.activeSelf)
        {
            m_DemoPlayOptionsMenu.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Expects at least one model in ModelGameObjectList. The first model's position is stored on
    /// the PNG browser before the information panel opens.
    /// </summary>
    public void GoToInfomationPanelSettings()
    {
        PNGFileBrowser.Instance.prePosition = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.position;
        infomationPanel.Activate(false);
    }

    /// <summary>
    /// Starts the conversion of the highlighted thumbnail 0.5 seconds after the explore fade-out
    /// begins, the same delay the ordinary path uses before switching menus.
    /// </summary>
    IEnumerator WaitConvertToExternalModel()
    {
        yield return new WaitForSeconds(0.5f);
        LayoutDataHandler.Instance.CurrentTuple.ConvertToExternalModel();
    }

    /// <summary>
    /// Converts only the grid element at the given index after the same delay. Callers pass the
    /// first entry of gridIndex_ConvertThumb.
    /// </summary>
    IEnumerator WaitConvertToExternalModelForDiorama(int gridIndex)
    {
        yield return new WaitForSeconds(0.5f);
        LayoutDataHandler.Instance.elements[gridIndex].ConvertToExternalModel();
    }

    /// <summary>
    /// A selection backed by a dummy thumbnail is not opened here. It is faded out, flagged in
    /// selectThumbnail and converted after 0.5 seconds, and this method never switches menus for
    /// it. Any other selection fades out, GoToSingleViewMenu is invoked after time seconds (the
    /// double narrowed to float), and single view fades in. An empty grid only logs.
    /// </summary>
    public void GoFromExploreToSingleView(double time = 0.5f)
    {
        if (!LayoutDataHandler.Instance.IsGridEmpty())
        {	// for selected thumb
            if (!LayoutDataHandler.Instance.CurrentTuple.m_DummyThumbnailHandler)
            {
                LightFadingController.Instance.FadeOutExploreView();
                Invoke("GoToSingleViewMenu", (float)time);
                LightFadingController.Instance.FadeInSingleView();
            }
            else
            {
                LightFadingController.Instance.FadeOutExploreView();
                selectThumbnail = true;
                StartCoroutine(WaitConvertToExternalModel());
            }
        }
        else
        {
            Debug.Log("Grid empty!");
        }
    }

    /// <summary>
    /// Returns true only if every name in modelName_OnDiorama matches some grid element, including
    /// when the list is empty, and stops at the first missing name. A prefab element is compared
    /// only by its prefabData name. A non-prefab element is compared by its external handler's
    /// model name, or else by its dummy thumbnail's saved name.
    /// </summary>
    public bool CheckDioramaModelsExistOnExplore()
    {
        bool check = true;
        for (int i = 0; i < modelName_OnDiorama.Count; i++)
        {
            bool findModel = false;
            for (int j = 0; j < LayoutDataHandler.Instance.ElementCount; j++)
            {
                if (LayoutDataHandler.Instance.elements[j].isPrefab)
                {
                    if (LayoutDataHandler.Instance.elements[j].prefabData != null)
                    {
                        if (LayoutDataHandler.Instance.elements[j].prefabData.ModelName == modelName_OnDiorama[i])
                        {
                            findModel = true;
                            break;
                        }
                    }
                }
                else if (LayoutDataHandler.Instance.elements[j].externalHandler != null
                    && LayoutDataHandler.Instance.elements[j].externalHandler.ModelReference.ModelName == modelName_OnDiorama[i])
                {
                    findModel = true;
                    break;
                }
                else if (LayoutDataHandler.Instance.elements[j].m_DummyThumbnailHandler != null
                    && LayoutDataHandler.Instance.elements[j].m_DummyThumbnailHandler.m_FileImportSaveData.modelName == modelName_OnDiorama[i])
                {
                    findModel = true;
                    break;
                }
            }

            if (findModel == false)
            {
                check = false;
                break;
            }
        }

        return check;
    }

    /// <summary>
    /// For each name in order, appends the index of the first grid element matching it under the
    /// same rules as CheckDioramaModelsExistOnExplore; names with no match add nothing.
    /// Dummy-thumbnail matches are collected as well and added once each to gridIndex_ConvertThumb.
    /// For names [A, B, A], with A a thumbnail at 3 and B external at 5, the results are [3, 5, 3]
    /// and [3]. Neither list is cleared here.
    /// </summary>
    public void FindGridIndexThumbModel()
    {
        List<int> tempOverlap = new List<int>();

        if (!LayoutDataHandler.Instance.IsGridEmpty())
        {   // for selected thumb
            for (int i = 0; i < modelName_OnDiorama.Count; i++)
            {
                for (int j = 0; j < LayoutDataHandler.Instance.ElementCount; j++)
                {
                    if (LayoutDataHandler.Instance.elements[j].isPrefab)
                    {
                        if (LayoutDataHandler.Instance.elements[j].prefabData != null)
                        {
                            if (LayoutDataHandler.Instance.elements[j].prefabData.ModelName == modelName_OnDiorama[i])
                            {
                                gridIndex_Model_OnDiorama.Add(j);
                                break;
                            }
                        }
                    }
                    else if (LayoutDataHandler.Instance.elements[j].externalHandler != null
                        && LayoutDataHandler.Instance.elements[j].externalHandler.ModelReference.ModelName == modelName_OnDiorama[i])
                    {
                        gridIndex_Model_OnDiorama.Add(j);
                        break;
                    }
                    else if (LayoutDataHandler.Instance.elements[j].m_DummyThumbnailHandler != null
                        && LayoutDataHandler.Instance.elements[j].m_DummyThumbnailHandler.m_FileImportSaveData.modelName == modelName_OnDiorama[i])
                    {
                        gridIndex_Model_OnDiorama.Add(j);
                        tempOverlap.Add(j);
                        break;
                    }
                }
            }

            // Distinct keeps a thumbnail used twice in one diorama from being queued for
            // conversion twice.
            foreach (var item in tempOverlap.Distinct())
            {
                gridIndex_ConvertThumb.Add(item);
            }

        }
        else
        {
            Debug.Log("Grid empty!");
        }
    }

    /// <summary>
    /// Turns off real-size display, resets the orientation child's rotation and stops demo audio.
    /// GoToExploreMenu runs time seconds later through Invoke.
    /// </summary>
    public void GoFromSingleToExploreView(double time = 0.5f)
    {
        ViewerDisplayParent.Instance.realsize = false;

        LightFadingController.Instance.FadeOutSingleView();
        Invoke("GoToExploreMenu", (float)time);
        ModelOrientationRotation.Instance.ResetFBChildToZero();
        LightFadingController.Instance.FadeInExploreView();
        DemoSettings.Instance.audioSource.Stop();
    }

    /// <summary>
    /// True while picking models to add or while a diorama opened from its thumbnail is in use.
    /// Back and the explore options check it to keep that work from being dropped.
    /// </summary>
    public bool check_DioramaMode()
    {
        return this.flag_AddModel || this.flag_SelectDioramaPrefab;
    }

    /// <summary>
    /// Opens a saved diorama from its grid thumbnail. The serializer is asked for the diorama's
    /// model names and data, and every named model must then exist in the grid. If one is missing,
    /// the not-found UI opens and the name list and reproduce data are cleared. Otherwise the grid
    /// indices are collected. If some models are still thumbnails, only the first of them is
    /// converted after 0.5 seconds; with none to convert, single view opens after the same delay.
    /// </summary>
    public void SelectDioramaPrefab()
    {
        this.flag_SelectDioramaPrefab = true;
        this.now_DioramaName = LayoutDataHandler.Instance.CurrentTuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName;
        DioramaDataSerializer.Instance.GetModelsNameOnDiorama(this.now_DioramaName);
        DioramaDataSerializer.Instance.GetModelsDataOnDiorama(this.now_DioramaName);

        bool check = CheckDioramaModelsExistOnExplore();
        if (check)
        {
            FindGridIndexThumbModel();
            LightFadingController.Instance.FadeOutExploreView();
            if (gridIndex_ConvertThumb.Count != 0)
            {
                StartCoroutine(WaitConvertToExternalModelForDiorama(gridIndex_ConvertThumb[0]));
            }
            else
            {
                Invoke("GoToSingleViewMenu", 0.5f);
                LightFadingController.Instance.FadeInSingleView();
            }
        }
        else
        {
            ShowNotFoundFileUI();
            this.modelName_OnDiorama.Clear();
            DioramaDataSerializer.Instance.DioramaReproduceData.Clear();
        }
    }


    public void OnSelectButtonPressed()
    {
        switch (mActiveMenuCategory)
        {
            case MenuCategory.NULL:
                break;

            case MenuCategory.EXPLORE:
                // A diorama thumbnail opens the whole diorama, and anything else opens single
                // view. In the second case, mouse focus on the grid is dropped 0.52 seconds later,
                // just after the default 0.5 second switch.
                if (LayoutDataHandler.Instance.CurrentTuple.isDiorama)
                {
                    SelectDioramaPrefab();
                }
                else
                {
                    GoFromExploreToSingleView();

                    DOVirtual.DelayedCall(0.52f, () => { m_LayoutHandler.MouseFocus = false; });
                }
                break;

            case MenuCategory.DEMOCREATION:
                // Adds the highlighted grid element to the demo set, unless the grid is empty or
                // the demo settings panel is open over it.
                if (!LayoutDataHandler.Instance.IsGridEmpty() && !m_DemoSettings.m_Panel.activeSelf)
                {
                    CreateDemo.Instance.AddModelToDemoSet(
                        LayoutDataHandler.Instance.CurrentTuple
                    );
                }
                break;

            case MenuCategory.EXPLOREOPTIONSMENU:
                m_ExploreOptionsCommonList.CheckSelectedExploreMenuOption();
                break;

            case MenuCategory.SINGLEVIEWOPTIONSMENU:
                m_SingleViewOptionsCommonList.CheckSelectedSingleViewMenuOption();
                break;

            case MenuCategory.DEMOPLAYOPTIONSMENU:
                m_DemoPlayOptionsCommonList.CheckSelectedDemoPlayOption();
                break;

            case MenuCategory.GLOBALMENU:
                // Selection is ignored unless the global menu reports CanInteract.
                if (m_GlobalMenuGlobalMenu.CanInteract)
                {
                    if (currentOptionIndex == 0)
                    {
                        // go back to Explore
                        m_GlobalMenuGlobalMenu.hideImmediately();
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
                        // The demo set is destroyed and the lights fade back to the grid. When
                        // leaving demo play, audio pauses and an exit toast shows. The grid then
                        // moves back to the current cell if single view scrolling or a load had
                        // moved it.
                        CreateDemo.Instance.DestroyDemoSet();

                        FadeLightAndGoToExploreMenu();

                        if (mActiveScene == ActiveScene.DEMOPLAY)
                        {
                            DemoSettings.Instance.audioSource.Pause();
                            DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.EXITDEMO);
                        }
                        ResetGridIndexForSingleViewScrollOrModelLoadFromSingleViewOrDemoPlay();
                    }
                    else if (currentOptionIndex == 1)
                    {
                        // Open file browser
                        BGMFileBrowser.Instance.BGMbool = false;

                        // The PNG and music browse flags are cleared so the browser opens in its
                        // ordinary mode. All three option menu objects stay hidden until a later
                        // transition re-enables them.
                        PNGFileBrowser.Instance.pngBool = false;
                        m_GlobalMenuGlobalMenu.hideImmediately();
                        m_ExploreOptionsMenu.gameObject.SetActive(false);
                        m_SingleViewOptionsMenu.gameObject.SetActive(false);
                        m_DemoPlayOptionsMenu.gameObject.SetActive(false);
                        CreateDemo.Instance.DestroyDemoSet();
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
                        if (mActiveScene == ActiveScene.DEMOPLAY)
                        {
                            DemoSettings.Instance.audioSource.Pause();
                            DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.EXITDEMO);
                        }
                        ShowFileBrowser();
                    }
                    else if (currentOptionIndex == 2)
                    {
                        // Entry 2 opens demo mode. From demo play entered through the toggle
                        // button, the running demo is stopped and cleared and the grid restored.
                        // From single view, the model transformation is saved first. Both paths
                        // return to explore before m_DemoMode activates over it.
                        if (DemoPlay.Instance.m_CurrentDemoPlayButton == DemoPlayButtonPress.TOGGLEBUTTON)
                        {
                            DemoSettings.Instance.audioSource.Pause();
                            DemoPlay.Instance.StopAllCoroutineDemoPlay();
                            DemoPlay.Instance.ClearDataDemoPlay();
                            if (mActiveScene == ActiveScene.DEMOPLAY)
                            {
                                DemoSettings.Instance.audioSource.Pause();
                                DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.EXITDEMO);
                            }
                            GoToExploreMenu();
                            LightFadingController.Instance.FadeInExploreViewLights();
                            this.lightFadingController.EmissionAndText(true);
                        }

                        if (mActiveScene == ActiveScene.SINGLEVIEW)
                        {
                            ModelTransformationSerializer.Instance.ManualSaveCall();
                            GoToExploreMenu();
                            LightFadingController.Instance.FadeInExploreViewLights();
                            this.lightFadingController.EmissionAndText(true);
                        }
                        m_GlobalMenuGlobalMenu.hideImmediately();
                        m_ExploreOptionsMenu.gameObject.SetActive(false);
                        m_SingleViewOptionsMenu.gameObject.SetActive(false);
                        CreateDemo.Instance.DestroyDemoSet();
                        DemoPlay.Instance.m_DemoModels.Clear();
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
                        m_DemoMode.Activate(false);
                        DemoSettings.Instance.fillUIDataForPreview = false;
                        ResetGridIndexForSingleViewScrollOrModelLoadFromSingleViewOrDemoPlay();
                    }
                    else if (currentOptionIndex == 3)
                    {
                        // Entry 3 opens settings. Demo play audio pauses, but the demo sequence
                        // itself is not stopped here.
                        m_GlobalMenuGlobalMenu.hideImmediately();
                        m_ExploreOptionsMenu.gameObject.SetActive(false);
                        m_SingleViewOptionsMenu.gameObject.SetActive(false);
                        CreateDemo.Instance.DestroyDemoSet();
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
                        GoToSettingsMenu();
                        if (mActiveScene == ActiveScene.DEMOPLAY)
                        {
                            DemoSettings.Instance.audioSource.Pause();
                        }
                    }
                    else if (currentOptionIndex == 4)
                    {
                        // Entry 4 opens the manual, with the same teardown as settings.
                        m_GlobalMenuGlobalMenu.hideImmediately();
                        m_ExploreOptionsMenu.gameObject.SetActive(false);
                        m_SingleViewOptionsMenu.gameObject.SetActive(false);
                        CreateDemo.Instance.DestroyDemoSet();
                        if (mActiveScene == ActiveScene.DEMOPLAY)
                        {
                            DemoSettings.Instance.audioSource.Pause();
                        }
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
                        GoToManualMenu();
                    }
                }
                break;

            case MenuCategory.DEMOREORDER:
                // Select in the reorder list acts only while its panel is visible.
                if (m_DemoReorderList.m_Panel.activeSelf)
                {
                    DemoListReorder.Instance.InReorderMode();
                }
                break;

            case MenuCategory.SELECTDEMO:
                // Select is ignored while the delete dialog is open, so only the dialog's own
                // controls act.
                if (!DynamicDemoSetList.Instance.deleteDialogcanvas.activeSelf)
                {
                    DynamicDemoSetList.Instance.OnSelectEventForSelectDemoSet();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Does the demo-mode part of global entry 2 without the scene-specific teardown. It hides the
    /// explore and single view options, re-enables the demo play options object, clears both demo
    /// lists and restores the explore lights before m_DemoMode activates.
    /// </summary>
    public void GoToDemoMode()
    {
        m_ExploreOptionsMenu.gameObject.SetActive(false);
        m_SingleViewOptionsMenu.gameObject.SetActive(false);
        if (!m_DemoPlayOptionsMenu.gameObject.activeSelf)
        {
            m_DemoPlayOptionsMenu.gameObject.SetActive(true);
        }

        CreateDemo.Instance.DestroyDemoSet();
        DemoPlay.Instance.m_DemoModels.Clear();
        DemoSettings.Instance.fillUIDataForPreview = false;

        LightFadingController.Instance.FadeInExploreViewLights();
        this.lightFadingController.EmissionAndText(true);
        m_DemoMode.Activate(false);
    }

    public void ShowFileBrowser()
    {
        m_FileBrowserModule.gameObject.SetActive(true);
        m_FileBrowserModule.ShowFileBrowser();
    }

    private void OnOptionsButtonPressed()
    {

        switch (mActiveMenuCategory)
        {
            case MenuCategory.NULL:
                break;
            case MenuCategory.EXPLORE:
                // In explore, the options stay closed while models are being added to a diorama.
                // Only OptionEnabler children that are already active are refreshed, whereas
                // single view below also activates inactive ones.
                if (!flag_AddModel && m_ExploreOptionsCommonList.CanInteract)
                {
                    CloseGlobalMenu();

                    m_ExploreOptionsMenu.Activate(true);
                    m_ExploreOptionsCommonList.show();
                    foreach (OptionEnabler serializedField in m_ExploreOptionsCommonList.GetComponentsInChildren<OptionEnabler>(false))
                    {
                        serializedField.EnableOrDisableOption();
                    }
                }
                break;
            case MenuCategory.SINGLEVIEW:
                if (m_SingleViewOptionsCommonList.CanInteract)
                {
                    CloseGlobalMenu();

                    m_SingleViewOptionsMenu.Activate(true);
                    if (ModelAnimationDataHandler.Instance.TuplesCount > 0)
                    {
                        // The animation panel text fades to the higher alpha when the model has
                        // animation tuples and to the lower one when it has none.
                        textFader_tm_animPanel1.oneValue = new Color(1f, 1f, 1f, 0.5019608f);
                        textFader_tm_animPanel2.oneValue = new Color(1f, 1f, 1f, 0.5019608f);
                    }
                    else
                    {
                        textFader_tm_animPanel1.oneValue = new Color(1f, 1f, 1f, 0.15019608f);
                        textFader_tm_animPanel2.oneValue = new Color(1f, 1f, 1f, 0.15019608f);
                    }

                    foreach (OptionEnabler serializedField in m_SingleViewOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
                    {
                        serializedField.gameObject.SetActive(true);
                        serializedField.EnableOrDisableOption();
                    }

                    m_SingleViewOptionsCommonList.show();
                }
                break;
            // Pressing options again inside an options menu closes the list and reactivates its
            // view menu.
            case MenuCategory.EXPLOREOPTIONSMENU:
                if (m_ExploreOptionsCommonList.CanInteract)
                {
                    m_ExploreMenu.Activate(true);
                    m_ExploreOptionsCommonList.hide();
                }
                break;
            case MenuCategory.SINGLEVIEWOPTIONSMENU:
                if (m_SingleViewOptionsCommonList.CanInteract)
                {
                    m_SingleViewMenu.Activate(true);
                    m_SingleViewOptionsCommonList.hide();
                }
                break;
            case MenuCategory.DEMOPLAY:
                // The press is recorded before the CanInteract check, so DemoPlayButtonAction
                // repeats the options button even if the list was busy.
                DemoPlay.Instance.m_CurrentDemoPlayButton = DemoPlayButtonPress.OPTIONSBUTTON;
                if (m_DemoPlayOptionsCommonList.CanInteract)
                {
                    CloseGlobalMenu();
                    // In preview, or when the CurrentPassword string in PlayerPrefs is empty, the
                    // list opens with play options enabled and preview options disabled. Otherwise
                    // the password menu opens. Either way the demo's coroutines stop.
                    if (PlayerPrefs.GetString("CurrentPassword") == "" || DemoModeSerializer.Instance.isPreview)
                    {
                        m_DemoPlayOptionsMenu.Activate(true);
                        foreach (OptionEnabler serializedField in m_DemoPlayOptionsCommonList.GetComponentsInChildren<OptionEnabler>(true))
                        {
                            serializedField.gameObject.SetActive(true);
                            serializedField.DemoPlayEnable = true;
                            serializedField.DemoPreviewEnable = false;
                            serializedField.EnableOrDisableOption();
                        }
                        m_DemoPlayOptionsCommonList.show();
                        DemoPlay.Instance.StopAllCoroutineDemoPlay();
                    }
                    else
                    {
                        MenuController.Instance.GoToPasswordMenu();
                        DemoPlay.Instance.StopAllCoroutineDemoPlay();
                    }
                }
                break;
            case MenuCategory.DEMOPLAYOPTIONSMENU:
                if (m_DemoPlayOptionsCommonList.CanInteract)
                {
                    // Closing the options returns to preview or play depending on isPreview, and
                    // ResumeDemoPlay continues the sequence stopped when the list opened.
                    if (DemoModeSerializer.Instance.isPreview)
                    { m_DemoPreview.Activate(false); }
                    else { m_DemoPlay.Activate(true); }

                    m_DemoPlayOptionsCommonList.hide();
                    DemoPlay.Instance.ResumeDemoPlay();

                }
                break;
            case MenuCategory.DEMOREORDER:

                // In the reorder list, the options button switches to delete mode and selects the
                // current model for deletion.
                DemoListReorder.Instance.InDeleteMode();
                DemoListReorder.Instance.SelectModelForDeletion();

                break;

            case MenuCategory.DEMOPREVIEW:

                // Preview shows the same list with preview options instead of play options, and
                // refreshes only the enablers that are already active.
                DemoPlay.Instance.m_CurrentDemoPlayButton = DemoPlayButtonPress.OPTIONSBUTTON;
                CloseGlobalMenu();
                m_DemoPlayOptionsMenu.Activate(true);
                foreach (OptionEnabler serializedField in m_DemoPlayOptionsCommonList.GetComponentsInChildren<OptionEnabler>(false))
                {
                    serializedField.DemoPlayEnable = false;
                    serializedField.DemoPreviewEnable = true;
                    serializedField.EnableOrDisableOption();
                }
                m_DemoPlayOptionsCommonList.show();
                DemoPlay.Instance.StopAllCoroutineDemoPlay();
                break;
            case MenuCategory.GLOBALMENU:
                break;
            case MenuCategory.SELECTDEMO:
                break;
            case MenuCategory.DEMOCREATION:
                break;
            case MenuCategory.DEMOLIST:
                break;
            case MenuCategory.DEMOSETTINGS:
                break;
            default:
                break;
        }

        // Runs after any options press, whatever the category.
        ExploreOption.Sizecheck();
        DemoOption.Sizecheck();
        SingleOption.Sizecheck();
    }

    /// <summary>
    /// Repeats the last demo play button stored in m_CurrentDemoPlayButton. For the toggle button,
    /// an active first child is switched off first, so the second check always passes and the full
    /// open sequence runs on a freshly enabled child.
    /// </summary>
    public void DemoPlayButtonAction()
    {
        switch (DemoPlay.Instance.m_CurrentDemoPlayButton)
        {
            case DemoPlayButtonPress.TOGGLEBUTTON:

                if (m_GlobalMenuGlobalMenu.CanInteract)
                {
                    mLastMenuCategory = mActiveMenuCategory;

                    if (m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.activeSelf)
                    {
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
                    }
                    if (!m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.activeSelf)
                    {
                        m_GlobalMenu.Activate(false);
                        m_GlobalMenuGlobalMenu.gameObject.SetActive(true);
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(true);
                        m_GlobalMenuGlobalMenu.show();
                        m_GlobalMenuGlobalMenu.isActivated = true;
                    }
                }
                break;
            case DemoPlayButtonPress.OPTIONSBUTTON:

                if (m_DemoPlayOptionsCommonList.CanInteract)
                {
                    m_DemoPlayOptionsMenu.Activate(true);
                    foreach (OptionEnabler serializedField in m_DemoPlayOptionsCommonList.GetComponentsInChildren<OptionEnabler>(false))
                    {
                        serializedField.EnableOrDisableOption();
                    }
                    m_DemoPlayOptionsCommonList.show();
                    DemoPlay.Instance.StopAllCoroutineDemoPlay();
                }
                break;
        }
    }

    /// <summary>
    /// Waits one frame, then restores the explore dimmer, fades the thumbnail material back and
    /// resumes the model name animation.
    /// </summary>
    public IEnumerator WaitHideMenu()
    {

        yield return null;

        _exploreDimmer.restore();
        lightFadingController.FadeRatioThumbnail(
            lightFadingController.meshRenderer.sharedMaterial, 1, 0.7f);
        textAnimation.ResumeModelNameAnim();

    }
    /// <summary>
    /// Only hides the lighting home menu and sets the preview category. No menu is activated here,
    /// and Back does nothing in that category.
    /// </summary>
    internal void GoToLightingPreview()
    {
        m_LightingHomeMenu.DeActivate();

        mActiveMenuCategory = MenuCategory.LIGHTSETTINGPREVIEW;
    }

    /// <summary>
    /// Player input is disabled until GoToExploreMenu re-enables it after the delayed switch, so
    /// presses during the fade are dropped. Setting the scene to SINGLEVIEW first lets
    /// GoToExploreMenu's diorama reset run, unless diorama thumbnails are hidden.
    /// </summary>
    public void GoToExploreView()
    {
        flag_AddModelCancel = false;

        Controls.Instance.DisablePlayerInputs();
        mActiveScene = ActiveScene.SINGLEVIEW;
        GoFromSingleToExploreView();

        ResetGridIndexForSingleViewScrollOrModelLoadFromSingleViewOrDemoPlay();
    }

    private void OnBackButtonPressed()
    {
        switch (mActiveMenuCategory)
        {
            case MenuCategory.NULL:
                break;

            case MenuCategory.EXPLORE:
                // In explore, Back matters only in diorama mode. It cancels adding, refilters the
                // grid, and reselects the diorama parent or a child in the viewer depending on the
                // element at the scroll index. It then fades back to single view.
                if (check_DioramaMode())
                {
                    flag_AddModelCancel = true;
                    this.flag_AddModel = false;
                    this.flag_HideDiroramaThumb = false;
                    filterControlPanel.Filter();
                    this.flag_EditDiorama = false;
                    Diorama_EditUI.Instance.addModeling = false;

                    if (LayoutDataHandler.Instance.elements[SingleViewScroll.Instance.m_CurrentModelIndex].isDiorama)
                    {
                        ViewerDisplayParent.Instance.SelectVDParentInDiorama();
                    }
                    else
                    {
                        ViewerDisplayParent.Instance.SelectVDChildInDiorama();
                    }

                    LightFadingController.Instance.FadeOutExploreView();
                    Invoke("GoToSingleViewMenu", 0.5f);
                    LightFadingController.Instance.FadeInSingleView();
                }
                break;

            case MenuCategory.SINGLEVIEW:
                // SINGLEVIEW and DIORAMA_SAVE_CANVAS share this logic. While editing a diorama,
                // Back opens the save panel, or closes it unless its name field has focus.
                // Otherwise Back returns to the grid.
                if (check_DioramaMode())
                {
                    if (flag_EditDiorama)
                    {
                        if (!Diorama_UI.Instance.createDioramaPanel.m_Panel.activeSelf)
                        {
                            Diorama_UI.Instance.Activate();
                        }
                        else
                        {
                            if (!Diorama_UI.Instance.inputFieldDioramaName.isFocused)
                            {
                                Diorama_UI.Instance.DeActivate();
                            }
                        }
                    }
                    else
                    {
                        GoToExploreView();
                    }
                }
                else
                {
                    GoToExploreView();
                }
                break;

            case MenuCategory.DIORAMA_SAVE_CANVAS:
                if (check_DioramaMode())
                {
                    if (flag_EditDiorama)
                    {
                        if (!Diorama_UI.Instance.createDioramaPanel.m_Panel.activeSelf)
                        {
                            Diorama_UI.Instance.Activate();
                        }
                        else
                        {
                            if (!Diorama_UI.Instance.inputFieldDioramaName.isFocused)
                            {
                                Diorama_UI.Instance.DeActivate();
                            }
                        }
                    }
                    else
                    {
                        GoToExploreView();
                    }
                }
                else
                {
                    GoToExploreView();
                }
                break;

            case MenuCategory.ADJUSTORIENTATION:
                // Back from orientation adjustment undoes the changes before returning to single
                // view.
                OrientationControlPanel.Instance.RevertOrientationChange();
                GoToSingleViewMenu();
                break;

            case MenuCategory.ADJUSTORIENTATION_ADJUSTPOSITION:
                GoToAdjustOrientationMenu();
                break;

            case MenuCategory.ADJUSTORIENTATION_ADJUSTSCALE:
                GoToAdjustOrientationMenu();
                break;

            case MenuCategory.SEARCHMENU:
                GoToExploreMenu();
                break;

            case MenuCategory.SORTMENU:
                GoToExploreMenu();
                break;

            case MenuCategory.INITIALANGLEMENU:
                break;

            case MenuCategory.ANIMATIONCONTROLMENU:
                // Back is ignored while the animation panel is in edit mode.
                if (!AnimationControlPanel.Instance.inEditMode)
                {
                    GoToSingleViewMenu();
                }
                break;

            case MenuCategory.LIGHTHOMEMENU:
                break;

            case MenuCategory.LIGHTADJUSTMENTMENU:
                break;

            case MenuCategory.LIGHTSOURCEADJUSTMENTMENU:
                break;

            case MenuCategory.LIGHTDETAILADJUSTMENTMENU:
                break;

            case MenuCategory.LIGHTUIADJUSTMENTMENU:
                break;

            case MenuCategory.EDITCATEGORY:
                GoToSingleViewMenu();
                break;

            case MenuCategory.SETTINGSMENU:
                CloseSettings();
                break;

            case MenuCategory.MANUALMENU:
                CloseSettings();
                break;

            case MenuCategory.FILEIMPORT:
                // Back on the file import screen is handed to the browser module.
                m_FileBrowserModule.GoBack();
                break;

            case MenuCategory.FILEIMPORTSELECTCATEGORY:
                break;

            case MenuCategory.LIGHTSETTINGPREVIEW:
                break;

            case MenuCategory.ADJUSTORIENTATION_PREVIEW:
                GoToAdjustOrientationMenu();
                break;

            case MenuCategory.SELECTDEMO:
                // With the delete dialog open, Back only resets the list UI. Otherwise it clears
                // the toast and returns to the scene the list belongs to. In explore, demo
                // settings are also reset to defaults unless EditButtonPress is set.
                if (DynamicDemoSetList.Instance.deleteDialogcanvas.activeSelf)
                {
                    DynamicDemoSetList.Instance.ResetUI();
                }
                else
                {
                    DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.NONE);
                    if (mActiveScene == ActiveScene.EXPLORE)
                    {
                        GoToExploreMenu();
                        if (!DynamicDemoSetList.Instance.EditButtonPress)
                        {
                            DemoModeSerializer.Instance.SetDefaultValuesToDemoSettings();
                        }

                    }
                    else if (mActiveScene == ActiveScene.SINGLEVIEW)
                    {
                        GoToSingleViewMenu();
                    }
                }
                break;

            case MenuCategory.DEMOCREATION:
                // Back from demo creation discards the set and returns to the grid. While
                // EditButtonPress is set, it does nothing.
                if (!DynamicDemoSetList.Instance.EditButtonPress)
                {
                    DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.NONE);
                    CreateDemo.Instance.DestroyDemoSet();
                    GoToExploreMenu();
                }
                break;

            case MenuCategory.DEMOLIST:
                break;

            case MenuCategory.DEMOSETTINGS:
                // Cancels the demo settings only when the name field does not have focus.
                if (!DemoModeSerializer.Instance.inputField.isFocused)
                {
                    DemoSettings.Instance.CancelButton();
                }
                break;

            case MenuCategory.DEMOREORDER:
                // Leaving the reorder list clears its data and delete dialog. It then returns to
                // preview or, outside preview, to the demo settings menu with the play list
                // emptied.
                DemoListReorder.Instance.ClearDemoReorderData();
                DemoListReorder.Instance.DisableDeleteCanvas();
                m_DemoReorderList.DeActivate();
                if (DemoModeSerializer.Instance.isPreview)
                {
                    m_DemoPreview.Activate(false);
                }
                else
                {
                    m_DemoMode.DeActivate();
                    DemoSettings.Instance.DemoSettingsMenu();
                    DemoPlay.Instance.m_DemoModels.Clear();
                }
                break;
        }
    }

    private void OnToggleMenuButtonPressed()
    {
        // The toggle is ignored while editing a diorama. From explore or single view, it closes
        // the option lists and opens the global menu. If the menu's first child is already active,
        // only the show call and the focus light fade run.
        if (!flag_EditDiorama)
        {
            if (mActiveMenuCategory == MenuCategory.EXPLORE || mActiveMenuCategory == MenuCategory.SINGLEVIEW)
            {
                if (m_GlobalMenuGlobalMenu.CanInteract)
                {
                    mLastMenuCategory = mActiveMenuCategory;

                    if (!m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.activeSelf)
                    {
                        CloseOptionMenus();
                        // Open/show global menu option
                        m_GlobalMenu.Activate(false);
                        m_GlobalMenuGlobalMenu.gameObject.SetActive(true);
                        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(true);
                        m_GlobalMenuGlobalMenu.show();
                        m_GlobalMenuGlobalMenu.isActivated = true;
                    }
                    else
                    {
                        CloseOptionMenus();
                        // Open/show global menu option
                        m_GlobalMenu.Activate(false);
                        m_GlobalMenuGlobalMenu.show();
                        focusLightFade.show(0f, true, 1f);
                        m_GlobalMenuGlobalMenu.isActivated = true;
                    }
                }
            }
            else if (mActiveMenuCategory == MenuCategory.GLOBALMENU)
            {
                // From the global menu, the toggle closes it once it can interact and its first
                // child is shown. Demo play audio and the sequence resume. Then mLastMenu is
                // reactivated, or demo play when the previous category was the password menu.
                if (m_GlobalMenuGlobalMenu.CanInteract && m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.activeInHierarchy)
                {
                    CloseGlobalMenu();
                    if (mActiveScene == ActiveScene.DEMOPLAY)
                    {
                        DemoSettings.Instance.audioSource.Play();
                        DemoPlay.Instance.ResumeDemoPlay();
                    }
                    if (mLastMenuCategory != MenuCategory.PASSWORDMENU)
                    {
                        mLastMenu.Activate(false);
                    }
                    else if (mLastMenuCategory == MenuCategory.PASSWORDMENU)
                    {
                        m_DemoPlay.Activate(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Demo play counterpart of SelectDioramaPrefab's conversion step.
    /// loadModelDioramaExecutionStopped is set while the first thumbnail converts after 0.5
    /// seconds, and it is cleared when no conversion is queued.
    /// </summary>
    public void ConvertDioramaPrefabsModels_Demo()
    {
        FindGridIndexThumbModel();
        LightFadingController.Instance.FadeOutExploreView();

        // if convert needed
        if (gridIndex_ConvertThumb.Count != 0)
        {
            DemoPlay.Instance.loadModelDioramaExecutionStopped = true;
            StartCoroutine(WaitConvertToExternalModelForDiorama(gridIndex_ConvertThumb[0]));


        }
        // all model on Explore are extenal model
        else
        {
            DemoPlay.Instance.loadModelDioramaExecutionStopped = false;
        }
    }

    /// <summary>
    /// Returns from settings or the manual to the view of the current scene. Demo creation goes
    /// back to the grid. Demo play resumes the sequence only when m_DemoPlayStatus is false. Any
    /// other scene does nothing.
    /// </summary>
    public void CloseSettings()
    {
        if (ActiveScene.Equals(ActiveScene.SINGLEVIEW))
        {
            GoToSingleViewMenu();
        }
        else if (ActiveScene.Equals(ActiveScene.EXPLORE) || ActiveScene.Equals(ActiveScene.DEMOCREATION))
        {
            GoToExploreMenu();
        }
        else if (ActiveScene.Equals(ActiveScene.DEMOPLAY))
        {
            GoToDemoPlayMenu();
            if (!DemoPlay.Instance.m_DemoPlayStatus)
            {
                DemoPlay.Instance.ResumeDemoPlay();
            }
        }
    }

    /// <summary>
    /// Closes the global menu with its animation. HideGlobalMenu hides it and waits 0.5 seconds
    /// plus a frame, after which the first child is disabled and mLastMenu reactivated.
    /// </summary>
    private IEnumerator WaitHideGlobalMenu()
    {
        yield return StartCoroutine(HideGlobalMenu());
        m_GlobalMenuGlobalMenu.transform.GetChild(0).gameObject.SetActive(false);
        mLastMenu.Activate(false);
        yield return null;
    }

    private IEnumerator HideGlobalMenu()
    {
        m_GlobalMenuGlobalMenu.hide();
        m_GlobalMenuGlobalMenu.isActivated = false;
        yield return new WaitForSeconds(0.5f);
        yield return null;
    }

    /// <summary>
    /// Vertical moves drive the grid in explore and demo creation. In select demo they drive the
    /// set list, but only while its delete dialog is closed.
    /// </summary>
    private void OnUpButtonPressed()
    {
        if (mActiveMenuCategory == MenuCategory.EXPLORE || mActiveMenuCategory == MenuCategory.DEMOCREATION)
        {
            LayoutHandler.Instance.NavigateUp();
        }
        else if (mActiveMenuCategory == MenuCategory.SELECTDEMO && !DynamicDemoSetList.Instance.deleteDialogcanvas.activeSelf)
        {
            DynamicDemoSetList.Instance.OnUpEventForSelectDemoSet();
        }
    }

    private void OnDownButtonPressed()
    {
        if (mActiveMenuCategory == MenuCategory.EXPLORE || mActiveMenuCategory == MenuCategory.DEMOCREATION)
        {
            LayoutHandler.Instance.NavigateDown();
        }
        if (mActiveMenuCategory == MenuCategory.SELECTDEMO && !DynamicDemoSetList.Instance.deleteDialogcanvas.activeSelf)
        {
            DynamicDemoSetList.Instance.OnDownEventForSelectDemoSet();
        }
    }

    private void OnLeftButtonPressed()
    {
        switch (mActiveMenuCategory)
        {
            case MenuCategory.NULL:
                break;

            case MenuCategory.EXPLORE:
                LayoutHandler.Instance.NavigateLeft();
                break;

            case MenuCategory.SINGLEVIEW:
                break;

            case MenuCategory.ADJUSTORIENTATION_ADJUSTSCALE:
                break;

            case MenuCategory.DEMOCREATION:
                LayoutHandler.Instance.NavigateLeft();
                break;

            case MenuCategory.GLOBALMENU:
                if (m_GlobalMenuGlobalMenu.isActivated)
                {
                    // The index stays between 0 and GlobalMenuOptions.Length - 1 and changes only
                    // while globalMenuScript2.guiDelay is true, though the highlight is redrawn
                    // either way. With five options, Left at index 0 or Right at index 4 does
                    // nothing.
                    if (currentOptionIndex > 0)
                    {
                        DeHighlightOption();

                        if (globalMenuScript2.guiDelay == true)
                        {
                            currentOptionIndex--;
                        }

                        HighlightOption();
                    }
                }
                break;

            case MenuCategory.DEMOREORDER:
                if (!DemoListReorder.Instance.deleteDialogcanvas.activeSelf)
                {
                    DemoListReorder.Instance.NavigateLeft();
                }
                break;
        }
    }

    private void OnRightButtonPressed()
    {
        switch (mActiveMenuCategory)
        {
            case MenuCategory.NULL:
                break;

            case MenuCategory.EXPLORE:
                LayoutHandler.Instance.NavigateRight();
                break;

            case MenuCategory.SINGLEVIEW:
                break;

            case MenuCategory.ADJUSTORIENTATION_ADJUSTSCALE:
                break;

            case MenuCategory.DEMOCREATION:
                LayoutHandler.Instance.NavigateRight();
                break;

            case MenuCategory.GLOBALMENU:
                if (m_GlobalMenuGlobalMenu.isActivated)
                {
                    if (currentOptionIndex < GlobalMenuOptions.Length - 1)
                    {
                        DeHighlightOption();

                        if (globalMenuScript2.guiDelay == true)
                        {
                            currentOptionIndex++;
                        }

                        HighlightOption();
                    }
                }
                break;

            case MenuCategory.DEMOREORDER:
                if (!DemoListReorder.Instance.deleteDialogcanvas.activeSelf)
                {
                    DemoListReorder.Instance.NavigateRight();
                }
                break;
        }
    }

    /// <summary>
    /// Each frame, the grid page manager is shown only while the category picker is inactive and no
    /// file browser is open. While the picker is active, it is always hidden.
    /// </summary>
    private void Update()
    {
        if (!m_FileBrowserSelectCategoryMenu.Active)
        {
            gridPageManager.SetActive(!FileBrowser.IsOpen);
        }
        else
        {
            gridPageManager.SetActive(!m_FileBrowserSelectCategoryMenu.Active);
        }
    }

    /// <summary>
    /// Each error canvas must carry a Menu component, which is activated like any other menu.
    /// </summary>
    internal void ShowUnsupportedModelUI()
    {
        m_UnsupportedModelCanvas.GetComponent<Menu>().Activate(false);
    }

    internal void ShowNotFoundFileUI()
    {
        m_NotFoundFileCanvas.GetComponent<Menu>().Activate(false);
    }

    // Highlight option
    public void HighlightOption()
    {
        // Starts the ShowUI coroutine by name on the global menu object, not on this controller,
        // passing the current index.
        m_GlobalMenuGlobalMenu.StartCoroutine("ShowUI", currentOptionIndex);
    }

    public void DeHighlightOption()
    {

    }

    // Remove popup cancel button pressed - active main menu (exploremenu)
    public void OnRemovePopUpCancelButtonPressed()
    {
        mActiveMenuCategory = MenuCategory.EXPLORE;
        RemovePopUpPanel.SetActive(false);
    }

    // Remove popup remove button pressed
    public void OnRemovePopUpConfirmButtonPressed()
    {
        mActiveMenuCategory = MenuCategory.EXPLORE;
        RemovePopUpPanel.SetActive(false);
        // The model removed is the one at the grid's current cell index.
        ContentManager.DeleteModelFromSingleViewMenu((int)LayoutHandler.Instance.LayoutData.currentCellIndex);
    }

    #region Progress bar

    public void ShowModelProgressBar()
    {
        progressBar.Show();
    }

    /// <summary>
    /// Any pending delayed hide is cancelled first, so only the latest call decides when the bar
    /// hides. A delay of 0 hides it at once; a delay of 1.5 hides it 1.5 seconds later unless
    /// another call cancels that.
    /// </summary>
    public void HideModelProgressBar(float _delay = 0.0f)
    {
        CancelInvoke("HideProgressBarInternal");
        if (_delay == 0.0f)
        {
            HideProgressBarInternal();
        }
        else
        {
            Invoke("HideProgressBarInternal", _delay);
        }
    }

    private void HideProgressBarInternal()
    {
        progressBar.Hide();
    }

    public void ShowLoadingCancelledToast()
    {
        loadingCancelledToastMessage.SetActive(true);
    }

    #endregion Progress bar

    /// <summary>
    /// Closes the same-model notice, returns to the grid, refreshes it and moves the highlight
    /// through UpdateHighlightPosition.
    /// </summary>
    public void SameModelLoadedOKButtonPressed()
    {
        m_SameModelLoadedMenu.DeActivate();
        GoToExploreMenu();
        ContentManager.RefreshGrid();
        LayoutHandler.Instance.UpdateHighlightPosition(0, 5);
    }

    public void OpenSRDUsageEnvMenu()
    {
        srdUsageEnvMenu.Activate(false);
    }

    public void OpenSRDCrosstalkMenu()
    {
        srdCrosstalkMenu.Activate(false);
    }

    public void OpenSRDRealityCreationMenu()
    {
        srdRealityCreationMenu.Activate(false);
    }

    /// <summary>
    /// Realigns the grid when single view scrolling, or a load from single view or demo play, may
    /// have changed the current cell. Both flags are then cleared so the realignment happens once
    /// per change.
    /// </summary>
    private void ResetGridIndexForSingleViewScrollOrModelLoadFromSingleViewOrDemoPlay()
    {
        if (SingleViewScroll.Instance.IsSingleViewScrollUsed
         || LayoutDataHandler.Instance.ModelLoadOperationFromSingleViewOrDemoPlayOccured)
        {
            LayoutHandler.Instance.MoveGridToIndex(
                (int)LayoutHandler.Instance.LayoutData.currentCellIndex, -1f);

            if (SingleViewScroll.Instance.IsSingleViewScrollUsed)
            {
                SingleViewScroll.Instance.IsSingleViewScrollUsed = false;
            }
            if (LayoutDataHandler.Instance.ModelLoadOperationFromSingleViewOrDemoPlayOccured)
            {
                LayoutDataHandler.Instance.ModelLoadOperationFromSingleViewOrDemoPlayOccured = false;
            }
        }
    }
    public void ShowSetModelCompositionToast()
    {
        setModelCompositionToast.SetActive(true);
    }

    /// <summary>
    /// Closes an overlay back into preview or play, depending on isPreview, and continues the demo
    /// sequence.
    /// </summary>
    public void GoBackToDemoPlay()
    {
        if (DemoModeSerializer.Instance.isPreview)
        { m_DemoPreview.Activate(false); }
        else
        { m_DemoPlay.Activate(true); }
        DemoPlay.Instance.ResumeDemoPlay();
    }

    /// <summary>
    /// Mouse hover and click reuse the keyboard path: the index is set first, then the same
    /// highlight or select logic runs.
    /// </summary>
    public void MouseHoveredOnGlobalMenu(int _index)
    {
        currentOptionIndex = _index;
        HighlightOption();
    }

    public void MouseLeftClickedOnGlobalMenu(int _index)
    {
        currentOptionIndex = _index;
        OnSelectButtonPressed();
    }

    #region Model Composition
    /// <summary>
    /// A grid click while the global menu or the explore options are open first toggles them shut
    /// and waits 0.1 seconds before selecting. Otherwise the select runs after a zero-second wait.
    /// An earlier pending click is stopped, so only the latest one selects.
    /// </summary>
    public void ClickedOnModelInGridView(int _index)
    {
        float delay = 0;
        if (ActiveMenuCategory == MenuCategory.GLOBALMENU)
        {
            delay = 0.1f;
            Controls.Instance.ToggleGlobalMenu();
        }
        else if (ActiveMenuCategory == MenuCategory.EXPLOREOPTIONSMENU)
        {
            delay = 0.1f;
            Controls.Instance.ToggleOptionMenu();
        }

        if (openModelInSingleViewCoroutine != null)
        {
            StopCoroutine(openModelInSingleViewCoroutine);
        }
        openModelInSingleViewCoroutine = StartCoroutine(IClickedOnModelInGridView(delay));


    }

    private IEnumerator IClickedOnModelInGridView(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        OnSelectButtonPressed();
    }

    public void ResetModelComposition()
    {
        m_SingleViewOptionsCommonList.ResetModelComposition();
    }
    #endregion

    /// <summary>
    /// Hides the global menu and its focus light and marks the menu inactive. It does not
    /// reactivate any other menu.
    /// </summary>
    public void CloseGlobalMenu()
    {
        m_GlobalMenuGlobalMenu.hide();
        focusLightFade.hide(0f, true);
        m_GlobalMenuGlobalMenu.isActivated = false;
    }

    /// <summary>
    /// Hides all three option lists, which the toggle handler does before the global menu opens.
    /// </summary>
    public void CloseOptionMenus()
    {
        m_ExploreOptionsCommonList.hide();
        m_SingleViewOptionsCommonList.hide();
        m_DemoPlayOptionsCommonList.hide();
    }
}
