/*
 * Runs one vertical options list for the explore, single-view and demo-play option menus, choosing
 * which behaviour applies by reading MenuController.Instance.ActiveMenuCategory at each key press
 * or click. Up and down keys from the static Controls events, and pointer hovers, move a highlight
 * index over _items, skipping rows whose component is not active and enabled. Clicks go to one of
 * three switch methods that treat the row index as the case number, so the order of _items must
 * match those cases, with SR1 remaps for the short row set. show, hide and hideImmediately toggle
 * rows, faders and both option panels and restart a 0.5 s interaction lock that Update counts off.
 * Update also places the first highlight once selectDelay runs out after show.
 */
using UnityEngine;
using nUtil;
using UnityEngine.Events;
using System;
using DG.Tweening;

/// <summary>
/// Options menu shared by the explore, single-view and demo-play views; index is the highlighted
/// row in _items.
/// </summary>
public class commonListScriptv1 : MonoBehaviour
{
    /// <summary>
    /// Rows in display order; a row's position is the case number the Check methods switch on, and
    /// Start may replace the array with _OnlyEnableSR1items.
    /// </summary>
    public commonListItemSciprt_v1[] _items;
    /// <summary>
    /// Highlighted row, used directly as an index into _items by updateGUI, so it must stay within
    /// 0 and _items.Length - 1.
    /// </summary>
    public int index = 0;
    /// <summary>
    /// Previous highlight: updateGUI fades it out, and key handling falls back to it when no active
    /// row lies in the pressed direction.
    /// </summary>
    private int lastIndex;
    /// <summary>
    /// Set to KEY_DELAY after a move or 0.1 when the first row is placed; Update only counts it
    /// down.
    /// </summary>
    private float delay = 0;
    /// <summary>
    /// Faded in by show and out by hide, alongside the rows.
    /// </summary>
    public fadeClass2[] faders;
    /// <summary>
    /// Counts down in Update after show; crossing zero places the first highlight once.
    /// </summary>
    private float selectDelay;
    /// <summary>
    /// Set by show and cleared by hide and hideImmediately; up and down presses return early while
    /// it is false.
    /// </summary>
    public bool isActivated = true;
 
    public float bottomY = 0.1476f;

    [SerializeField]
    private bool mCanInteract = true;
    /// <summary>
    /// Read-only view of mCanInteract, which is false from each show, hide or hideImmediately until
    /// Update has counted past 0.5 s.
    /// </summary>
    public bool CanInteract
    {
        get { return mCanInteract;}
    }

    public UnityEvent<int> OnSelected;

    public GameObject LightSetting;
    public GameObject DialogUI;

    /// <summary>
    /// Seconds written to delay after each key or hover move.
    /// </summary>
    private const float KEY_DELAY = 0.25f;

    // Input Spam Prevention
    private float mCanInteractAfterTime;

    // Animation on the reset Text.
    public TextAnimation resetTextAnimation;

    ////////////////
    //// Bool ////
    //////////////
    private bool isClicked;

    //////////////////////////////////
    ////////// VIVE SR 1 //////////
    ////////////////////////////////
    [Header("OnlySR1")]
    public bool _onlySR1Enabled;
    /// <summary>
    /// Row set that replaces _items in Start on an SR1 display when _onlySR1Enabled is set.
    /// </summary>
    public commonListItemSciprt_v1[] _OnlyEnableSR1items;

    /// <summary>
    /// The Controls events are static, so the handlers subscribed here are removed in OnDisable;
    /// otherwise a disabled or destroyed menu would keep reacting to key presses.
    /// </summary>
    private void OnEnable()
    {
        Controls.SelectionButtonPressedAction += OnSelectButtonPressed;
        Controls.OptionsButtonPressedAction += OnOptionsButtonPressed;
        Controls.BackButtonPressedAction += OnBackButtonPressed;
        Controls.UpButtonPressedAction += OnUpButtonPressed;
        Controls.DownButtonPressedAction += OnDownButtonPressed;
    }

    private void OnDisable()
    {
        Controls.SelectionButtonPressedAction -= OnSelectButtonPressed;
        Controls.OptionsButtonPressedAction -= OnOptionsButtonPressed;
        Controls.BackButtonPressedAction -= OnBackButtonPressed;
        Controls.UpButtonPressedAction -= OnUpButtonPressed;
        Controls.DownButtonPressedAction -= OnDownButtonPressed;
    }

    // Use this for initialization
    void Start()
    {
        // Hides everything first, so the menu only appears through show().
        hideImmediately();

        // The swap happens after the hide, so hideImmediately acts on the full row set and later
        // calls use the SR1 set.
        if (Controls.SRTypeCheck() == Controls.SRDType.SR1 && _onlySR1Enabled)
        {
            _items = _OnlyEnableSR1items;
        }
    }

    public void show()
    {
        // Both option panels are turned on whichever view opened the menu; hide and
        // hideImmediately turn both off.
        MenuController.Instance.m_ExplorerViewOptionsPanel.SetActive(true);

        MenuController.Instance.m_SingleViewOptionsPanel.SetActive(true);

        // Input stays blocked for 0.5 s after opening; Update counts this down.
        Controls.Instance.ImposeOptionMenuDelayInputBlock();

        // Input Spam Prevention
        mCanInteractAfterTime = 0;
        // Zeroing the counter and clearing the flag restarts the 0.5 s wait in Update from this
        // call.
        mCanInteract = false;

        // Every row in the current _items is shown, including rows the key handlers later skip
        // because they are not active and enabled.
        for (int i = 0; i < _items.Length; i++)
        {
            _items[i].show();
        }

        for (int i = 0; i < faders.Length; i++)
        {
            faders[i].show(0, true, 1);
        }

        // After 0.3 s Update moves the highlight to the first valid row for the current view.
        selectDelay = 0.3f;
        // Both timers start at 0.3 s, so the first highlight appears 0.3 s after opening.
        delay = 0.3f;
        isActivated = true;
        // Clearing isClicked lets hover highlighting work again after a click that left it set.
        isClicked = false;
    }
    public void hide()
    {
        // Input Spam Prevention
        Controls.Instance.ImposeOptionMenuDelayInputBlock();
        // Closing also restarts the 0.5 s wait, so a quick reopen still has to wait out the lock.
        mCanInteractAfterTime = 0;
        mCanInteract = false;

        for (int i = 0; i < _items.Length; i++)
        {
            _items[i].hide();
        }
        for (int i = 0; i < faders.Length; i++)
        {
            faders[i].hide(0, true);
        }
        // Up and down keys are ignored once this is false.
        isActivated = false;
        MenuController.Instance.m_ExplorerViewOptionsPanel.SetActive(false);

        MenuController.Instance.m_SingleViewOptionsPanel.SetActive(false);
    }

    /// <summary>
    /// Same steps as hide but with immediate row and fader hides and no call to the Controls input
    /// block; Start uses it before the SR1 row swap.
    /// </summary>
    public void hideImmediately()
    {
        // Input Spam Prevention
        mCanInteractAfterTime = 0;
        mCanInteract = false;

        for (int i = 0; i < _items.Length; i++)
        {
            _items[i].hideImmediately();
        }
        for (int i = 0; i < faders.Length; i++)
        {
            faders[i].hideImmediately();
        }
        isActivated = false;

        MenuController.Instance.m_ExplorerViewOptionsPanel.SetActive(false);

        MenuController.Instance.m_SingleViewOptionsPanel.SetActive(false);
    }

    //////////////////////////////////////////////
    //////////////////// Click ////////////////////
    //////////////////////////////////////////////
    #region Click
    private void OnSelectButtonPressed()
    {
    }

    private void OnOptionsButtonPressed()
    {
    }

    private void OnBackButtonPressed()
    {
    }
    #endregion

    /// <summary>
    /// Moves the highlight to the nearest active row above. Example with rows 0–4 where row 2 is
    /// inactive and index is 3: index becomes 2, the loop finds it inactive and steps to 1, which
    /// is active. If rows 0–2 were all inactive, the loop reaches 0 and restores 3.
    /// </summary>
    private void OnUpButtonPressed()
    {
        if (!isActivated)
            return;

        // The explore and single-view menus have no lower limit except row 0; demo play is handled
        // in the next branch.
        if (MenuController.Instance.ActiveMenuCategory == MenuCategory.EXPLOREOPTIONSMENU || MenuController.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU)
        {
            lastIndex = index;
            // Moves up one row but never above 0.
            index = Mathf.Max(index - 1, 0);

            // Stays true until the loop reaches an active row or falls back to lastIndex at row 0.
            bool _flag = true;

            while (_flag)
            {
                // Skips inactive rows upward; with none active above, the highlight stays where it
                // was.
                if (!_items[index].isActiveAndEnabled)
                {
                    // Row 0 is the last one to try, so an inactive row 0 ends the search with the
                    // old highlight.
                    if (index == 0)
                    {
                        index = lastIndex;
                        _flag = false;
                    }
                    else
                        index = Mathf.Min(index - 1, _items.Length - 1);
                }
                else
                {
                    _flag = false;
                }
            }

            delay = KEY_DELAY;
            updateGUI();
        }
        else if (MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
        {
            lastIndex = index;
            // In demo play the highlight may not go above a floor row: ExitDemoMode in preview,
            // otherwise UsageEnvironmentSetting; it stays 0 if the row is not found.
            int previousInvalidCheck = 0;
            for (int i = 0; i < _items.Length; i++)
            {
                if (DemoModeSerializer.Instance.isPreview)
                {
                    if (_items[i].gameObject.name == "ExitDemoMode")
                    {
                        previousInvalidCheck = i;
                        break;
                    }
                    else
                        continue;
                }
                else
                {
                    if (_items[i].gameObject.name == "UsageEnvironmentSetting")
                    {
                        previousInvalidCheck = i;
                        break;
                    }
                }
            }
            // Example: with the floor row at 2 and index 2, Max(1, 2) keeps the highlight on 2;
            // with index 4 it moves to 3.
            index = Mathf.Max(index - 1, previousInvalidCheck);
            bool _flag = true;

            // Below the first step the same skip loop as the other branch runs, stepping toward
            // row 0.
            while (_flag)
            {
                if (!_items[index].isActiveAndEnabled)
                {
                    if (index == 0)
                    {
                        index = lastIndex;
                        _flag = false;
                    }
                    else
                        index = Mathf.Min(index - 1, _items.Length - 1);
                }
                else
                {
                    _flag = false;
                }
            }

            delay = KEY_DELAY;
            updateGUI();
        }
    }

    /// <summary>
    /// All three option menus share this handler; the lowest row it can reach depends on
    /// flag_EditDiorama.
    /// </summary>
    private void OnDownButtonPressed()
    {
        if (!isActivated)
            return;

        if (MenuController.Instance.ActiveMenuCategory == MenuCategory.EXPLOREOPTIONSMENU || MenuController.Instance.ActiveMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU || MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
        {
            lastIndex = index;

            // While a diorama is being edited the last row cannot be reached by key. Example: with
            // 6 rows the cap is 4 instead of 5, and at index 4 a press leaves index on 4.
            if (MenuController.Instance.flag_EditDiorama)
                index = Mathf.Min(index + 1, _items.Length - 2);
            else
                index = Mathf.Min(index + 1, _items.Length - 1);

                // Stays true until the loop lands on an active row.
                bool _flag = true;

            while (_flag)
            {
                // Skips inactive rows downward; with none active below, the highlight stays put.
                if (!_items[index].isActiveAndEnabled)
                {
                    // Reaching the cap on an inactive row restores lastIndex, and the loop then
                    // checks that row again before it exits.
                    if (index == (MenuController.Instance.flag_EditDiorama ? _items.Length - 2 : _items.Length - 1))
                        index = lastIndex;
                    else if (MenuController.Instance.flag_EditDiorama)
                        index = Mathf.Min(index + 1, _items.Length - 2);
                    else
                        index = Mathf.Min(index + 1, _items.Length - 1);
                }
                else
                {
                    _flag = false;
                }
            }

            delay = KEY_DELAY;
            updateGUI();
        }

    }

    /// <summary>
    /// Runs each frame: first the interaction lock, then the one-time first highlight, then the
    /// delay countdown.
    /// </summary>
    private void Update()
    {
        // The counter only grows while interaction is locked; show, hide and hideImmediately zero
        // it again.
        if (!mCanInteract)
        {
            // Input Spam Prevention
            mCanInteractAfterTime += Time.deltaTime;
            // Interaction returns 0.5 s after the last show or hide.
            if (mCanInteractAfterTime > 0.5f)
            {
                mCanInteract = true;
            }
        }

        // The block inside runs once per show, on the frame selectDelay first drops to zero or
        // below.
        if (selectDelay > 0)
        {
            selectDelay -= Time.deltaTime;
            if (selectDelay <= 0)
            {
                // Demo play starts on the same floor row that OnUpButtonPressed uses.
                if (MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
                {
                    int previousInvalidCheck = 0;
                    for (int i = 0; i < _items.Length; i++)
                    {
                        if (DemoModeSerializer.Instance.isPreview)
                        {
                            if (_items[i].gameObject.name == "ExitDemoMode")
                            {
                                previousInvalidCheck = i;
                                break;
                            }
                            else
                                continue;
                        }
                        else
                        {
                            if (_items[i].gameObject.name == "UsageEnvironmentSetting")
                            {
                                previousInvalidCheck = i;
                                break;
                            }
                        }
                    }
                    // Setting both fields to the floor row means updateGUI fades no other row out.
                    lastIndex = previousInvalidCheck;
                    index = previousInvalidCheck;
                    delay = 0.1f;
                    updateGUI();
                }
                else
                {
                    // The other menus always start on row 0, whether or not that row is active.
                    lastIndex = 0;
                    index = 0;
                    delay = 0.1f;
                    updateGUI();
                }
            }
        }
        // The countdown has no other effect here.
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
    }
    /// <summary>
    /// Runs the action for the clicked explore row. Example: if the SR1 short list has 6 rows, a
    /// click on index 5 becomes case 8 and quits.
    /// </summary>
    internal void CheckSelectedExploreMenuOption()
    {
        // On SR1 the last row of the short list acts as the Quit case (8).
        if (index == _OnlyEnableSR1items.Length - 1 && Controls.Instance.srdType == Controls.SRDType.SR1 && _onlySR1Enabled)
            index = 8;
        switch (index)
        {
            // Opens search and closes this menu; the sort case below also reloads its dropdown
            // values.
            case 0:
                MenuController.Instance.m_SearchMenu.Activate(false);
                hide();
                break;
            case 1:
                MenuController.Instance.m_SortMenu.Activate(false);
                SortControlPanel.Instance.LoadDropdownValueOnEnable();
                hide();
                break;
            case 2:
                // Starts demo creation, then closes the menu.
                CreateDemo.Instance.DemoCreation();
                hide();
                break;
            case 3:
                // Both reset cases reposition the reset text after their action and then close the
                // menu.
                MenuController.Instance.m_OptionsMenuOperations.RemoveModelFromExploreMenu();
                resetTextAnimation.ResetTextPlacement();
                hide();
                break;
            case 4:

                LayoutDataHandler.Instance.ReImportSampleAssets();
                resetTextAnimation.ResetTextPlacement();
                hide();
                break;
            case 5:
                // The display-settings rows only act on SR2; on other displays the click is
                // dropped and isClicked is reset so the menu still takes input.
                if (Controls.Instance.srdType == Controls.SRDType.SR2)
                {
                    hide();
                    MenuController.Instance.OpenSRDUsageEnvMenu();

                }
                isClicked = false;
                break;
            case 6:
                if (Controls.Instance.srdType == Controls.SRDType.SR2)
                {
                    hide();
                    MenuController.Instance.OpenSRDCrosstalkMenu();

                }
                isClicked = false;
                break;
            case 7:
                if (Controls.Instance.srdType == Controls.SRDType.SR2)
                {
                    hide();
                    MenuController.Instance.OpenSRDRealityCreationMenu();
                }
                isClicked = false;
                break;
            case 8:
                // Quit: hides the first two children and the pointer, fades the black screen in
                // over 0.5 s, then quits.
                GameObject blackScreen = SingleViewScroll.Instance.blackScreen;
                // The quit path relies on the black screen having a CanvasGroup, since its alpha
                // is what fades.
                CanvasGroup cg = blackScreen.GetComponent<CanvasGroup>();

                // The menu's first two children are turned off before the fade, leaving only the
                // black screen in view.
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                gameObject.transform.GetChild(1).gameObject.SetActive(false);
                Pointer.Instance.gameObject.SetActive(false);

                cg.alpha = 0.0f;
                blackScreen.SetActive(true);

                // Quit runs in OnComplete, so the 0.5 s fade to black finishes before the
                // application exits.
                DOTween.Sequence()
                       .Append(DOVirtual.Float(cg.alpha, 1f, 0.5f, value => cg.alpha = value))
                       .OnComplete(() =>
                       {
                           hide();
                           Application.Quit();
                       });

                break;
        }
    }
    /// <summary>
    /// Runs the action for the clicked single-view row. Example on SR1 with the short list: index
    /// 12 becomes 13 (diorama UI) and 13 becomes 14 (quit), so case 12 can only be reached from the
    /// full list.
    /// </summary>
    internal void CheckSelectedSingleViewMenuOption()
    {
        // On SR1 the short list lacks one row, so indices past 11 move up by one to match the full
        // list's cases.
        if (index > 11 && Controls.Instance.srdType == Controls.SRDType.SR1 && _onlySR1Enabled)
            index++;

        switch (index)
        {
            case 0:
                hide();
                // flag_SelectVDP picks between resetting models in place and resetting the parent
                // display and returning to the single-view menu.
                if (!ViewerDisplayParent.Instance.flag_SelectVDP)
                {
                    // A diorama with more than one model resets only the selected model; a single
                    // model resets its orientation.
                    if (ViewerDisplayParent.Instance.ModelGameObjectList.Count > 1)
                    {
                        ViewerDisplayParent.Instance.ResetPositionAndScaleForDiorama(ViewerDisplayParent.Instance.SelectedGameObjectIndex);
                    }
                    else
                    {
                        ModelOrientationController.Instance.ResetOrientationValues();
                    }
                }
                else
                {
                    ViewerDisplayParent.Instance.ResetPositionAndScaleVDP();
                    MenuController.Instance.GoToSingleViewMenu();
                }
                break;
            // Toggles auto-rotation, then returns to the single-view menu.
            case 1:
                hide();

                MenuController.Instance.m_OptionsMenuOperations.ToggleAutoRotate();
                MenuController.Instance.GoToSingleViewMenu();

                break;
            // Auto-rotation is stopped and the orientation values reset before the
            // adjust-orientation menu opens.
            case 2:
                MenuController.Instance.m_OptionsMenuOperations.StopAutoRotate();
                hide();
                ModelOrientationController.Instance.ResetOrientationValues();
                MenuController.Instance.GoToAdjustOrientationMenu();
                break;
            // Confirms the orientation, returns to the single-view menu and shows the composition
            // toast.
            case 3:
                hide();
                ModelOrientationRotation.Instance.OkButton();
                MenuController.Instance.GoToSingleViewMenu();
                MenuController.Instance.ShowSetModelCompositionToast();
                break;
            // Opens the animation menu only when the model has animation entries; with none the
            // click is dropped and isClicked is reset.
            case 4:
                if (ModelAnimationDataHandler.Instance.TuplesCount > 0)
                {
                    hide();
                    MenuController.Instance.GoToAnimationControlMenu();
                }
                isClicked = false;
                break;
            case 5:
                hide();
                MenuController.Instance.GoToLightingHomeMenu();
                break;
            case 6:
                hide();
                MenuController.Instance.GoToEditTagMenu();
                break;
            case 7:
                hide();
                if (MenuController.Instance.flag_EditDiorama)
                {
                    if (ViewerDisplayParent.Instance.ModelGameObjectList.Count > 1)
                    {
                        // Removes the selected model and its scale and position entries at the
                        // same index, keeping the three lists aligned; selection then goes back to
                        // 0.
                        Destroy(ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.SelectedGameObjectIndex]);
                        ViewerDisplayParent.Instance.ModelRefScale.RemoveAt(ViewerDisplayParent.Instance.SelectedGameObjectIndex);
                        ViewerDisplayParent.Instance.ModelRefPosition.RemoveAt(ViewerDisplayParent.Instance.SelectedGameObjectIndex);
                        ViewerDisplayParent.Instance.SelectedGameObjectIndex = 0;
                        MenuController.Instance.GoToSingleViewMenu();
                    }
                    else
                    {
                        MenuController.Instance.GoToSingleViewMenu();
                    }

                }
                else
                {
                    // Outside diorama editing this row removes the current model through the
                    // options operations.
                    MenuController.Instance.m_OptionsMenuOperations.RemoveModelFromSingleViewMenu();
                }
                isClicked = false;
                break;

            // Auto-rotation is stopped even when the model limit blocks the add.
            case 8:
                MenuController.Instance.m_OptionsMenuOperations.StopAutoRotate();
                // Adding only works while fewer than 3 models are loaded.
                if (ViewerDisplayParent.Instance.ModelGameObjectList.Count < 3)
                {
                    hide();
                    // flag_first_add is set only when it is still false and no diorama prefab is
                    // being selected.
                    if (!MenuController.Instance.flag_SelectDioramaPrefab && !MenuController.Instance.flag_first_add)
                        MenuController.Instance.flag_first_add = true;
                    MenuController.Instance.GoToSingleViewMenu();
                    MenuController.Instance.flag_EditDiorama = true;
                    MenuController.Instance.flag_AddModelCancel = false;
                    Diorama_EditUI.Instance.addModeling = true;
                    ViewerDisplayParent.Instance.SelectVDChildInDiorama();
                    MenuController.Instance.GoToDioramaMode();
                }
                isClicked = false;
                break;

            // Enters diorama editing on the current model set without adding one.
            case 9:
                hide();
                MenuController.Instance.flag_EditDiorama = true;
                ViewerDisplayParent.Instance.SelectVDChildInDiorama();
                MenuController.Instance.GoToSingleViewMenu();
                isClicked = false;
                break;
            case 10:
                hide();
                // Opens the information panel settings after closing this menu.
                MenuController.Instance.GoToInfomationPanelSettings();
                isClicked = false;
                break;
            case 11:
                hide();

                // Setup Material On This Composition
                MaterialDataSerializer.Instance.isMaterialAdjustMenuSetup = true;

                // The material setup flag is set before the material menu opens.
                MenuController.Instance.GoToMaterialSettingMenu();
                break;
            case 12:
                // Display settings only open on SR2; elsewhere the click is dropped.
                if (Controls.Instance.srdType == Controls.SRDType.SR2)
                {
                    hide();
                    MenuController.Instance.GoToSRDSettingsMenu();
                }
                isClicked = false;
                break;
            case 13:
                hide();
                MenuController.Instance.GoToSingleViewMenu();
                // Returns to the single-view menu and then brings up the diorama UI.
                Diorama_UI.Instance.Activate();
                isClicked = false;
                break;
            case 14:
                // Same fade-to-black quit as the explore menu's case 8.
                GameObject blackScreen = SingleViewScroll.Instance.blackScreen;
                CanvasGroup cg = blackScreen.GetComponent<CanvasGroup>();

                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                gameObject.transform.GetChild(1).gameObject.SetActive(false);
                Pointer.Instance.gameObject.SetActive(false);

                cg.alpha = 0.0f;
                blackScreen.SetActive(true);

                DOTween.Sequence()
                       .Append(DOVirtual.Float(cg.alpha, 1f, 0.5f, value => cg.alpha = value))
                       .OnComplete(() =>
                        {
                            hide();
                            Application.Quit();
                        });
                break;
        }
    }

    /// <summary>
    /// Runs the action for the clicked demo-play row; cases 0–2 only act on SR2. Example: with a
    /// 2-row SR1 short list, index 1 becomes case 3 and exits the demo.
    /// </summary>
    internal void CheckSelectedDemoPlayOption()
    {
        // On SR1 the last row of the short list acts as the Exit Demo case (3).
        if (index == _OnlyEnableSR1items.Length - 1 && Controls.Instance.srdType == Controls.SRDType.SR1 && _onlySR1Enabled)
            index = 3;
        switch (index)
        {
            case 0:
                if (Controls.Instance.srdType == Controls.SRDType.SR2)
                {
                    MenuController.Instance.OpenSRDUsageEnvMenu();
                    hide();
                }
                isClicked = false;
                break;
            case 1:
                if (Controls.Instance.srdType == Controls.SRDType.SR2)
                {
                    hide();
                    MenuController.Instance.OpenSRDCrosstalkMenu();

                }
                isClicked = false;
                break;
            case 2:
                if (Controls.Instance.srdType == Controls.SRDType.SR2)
                {
                    hide();
                    MenuController.Instance.OpenSRDRealityCreationMenu();
                }
                isClicked = false;
                break;
            case 3:
                // Clears the diorama state the demo built before leaving.
                if (DemoPlay.Instance.demoListHaveDiorama)
                {
                    // The flag is cleared first, then the parent display and its model data and
                    // the three MenuController lists for the diorama are emptied.
                    DemoPlay.Instance.demoListHaveDiorama = false;
                    ViewerDisplayParent.Instance.ResetPositionAndScaleVDP();
                    ViewerDisplayParent.Instance.ClearModelsDataInDiorama();
                    MenuController.Instance.gridIndex_ConvertThumb.Clear();
                    MenuController.Instance.gridIndex_Model_OnDiorama.Clear();
                    MenuController.Instance.modelName_OnDiorama.Clear();
                    ViewerDisplayParent.Instance.SelectVDChildInDiorama();
                }
                // In preview, exiting returns to explore and removes the demo set; otherwise it
                // returns to demo mode.
                if (DemoModeSerializer.Instance.isPreview)
                {
                    // Beyond the shared steps, the preview exit also turns emission and text back
                    // on, destroys the demo set, clears the demo models and ends demo-settings
                    // editing.
                    DemoPlay.Instance.StopAllCoroutineDemoPlay();
                    DemoPlay.Instance.ClearDataDemoPlay();
                    DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.EXITDEMO);
                    LightFadingController.Instance.FadeInExploreViewLights();
                    MenuController.Instance.lightFadingController.EmissionAndText(true);
                    MenuController.Instance.GoToExploreMenu();
                    CreateDemo.Instance.DestroyDemoSet();
                    DemoPlay.Instance.m_DemoModels.Clear();
                    DemoPlay.Instance.DemoLoop = false;
                    DemoModeSerializer.Instance.isPreview = false;
                    DynamicDemoSetList.Instance.EditButtonPress = false;
                    DemoSettings.Instance.DemoSettingsEditingFlag = false;
                    hide();
                }
                else
                {
                    // The non-preview exit goes through the explore menu and then back into demo
                    // mode, keeping the demo set.
                    DemoPlay.Instance.StopAllCoroutineDemoPlay();
                    DemoPlay.Instance.ClearDataDemoPlay();
                    DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.EXITDEMO);
                    LightFadingController.Instance.FadeInExploreViewLights();
                    MenuController.Instance.GoToExploreMenu();
                    MenuController.Instance.GoToDemoMode();
                    DemoPlay.Instance.DemoLoop = false;
                    DemoModeSerializer.Instance.isPreview = false;
                    DynamicDemoSetList.Instance.EditButtonPress = false;
                    hide();
                }
                break;
        }

    }

    /// <summary>
    /// Puts every row in the unselected look at once, then fades the old row out and the new row
    /// in.
    /// </summary>
    void updateGUI()
    {
        // Every row is first put in the unselected look at once, so a row left highlighted by an
        // earlier hover or key press loses it.
        foreach (commonListItemSciprt_v1 i in _items)
        {
            i.unselectImmediately();
        }

        // With lastIndex equal to index, only select runs, so the row is not faded out and then in
        // again.
        if (lastIndex != index)
            _items[lastIndex].unselect();

        _items[index].select();
    }

    /// <summary>
    /// Hover handler: moves the highlight to the given row unless a click is pending or the row is
    /// already highlighted.
    /// </summary>
    public void HighlightOption(int _index)
    {
        // Hover highlighting is ignored while a click is still being handled.
        if (isClicked)
            return;

        if (_index == index)
            return;

        // lastIndex keeps the old row so updateGUI can fade it out.
        lastIndex = index;
        index = _index;

        delay = KEY_DELAY;
        updateGUI();
    }
    /// <summary>
    /// The click updates the highlight first, so the dispatch below reads the clicked row.
    /// </summary>
    public void ClickedOption(int _index)
    {
        // No range check is made here; the index is taken as given by the caller.
        lastIndex = index;
        index = _index;
        // Categories other than the three option menus only change the index; isClicked is not
        // set.
        switch (MenuController.Instance.ActiveMenuCategory)
        {
            case MenuCategory.EXPLOREOPTIONSMENU:
                // isClicked blocks hover highlighting until a case resets it or show runs again;
                // cases that close the menu leave it set.
                isClicked = true;
                CheckSelectedExploreMenuOption();
                break;
            case MenuCategory.SINGLEVIEWOPTIONSMENU:
                isClicked = true;
                CheckSelectedSingleViewMenuOption();
                break;
            case MenuCategory.DEMOPLAYOPTIONSMENU:
                isClicked = true;
                CheckSelectedDemoPlayOption();
                break;
        }
    }

    /// <summary>
    /// Puts the highlight record back on row 0 without calling updateGUI, then resets the model
    /// composition.
    /// </summary>
    public void ResetModelComposition()
    {
        lastIndex = 0;
        index = 0;
        ModelOrientationController.Instance.ResetModelComposition();
    }
}
