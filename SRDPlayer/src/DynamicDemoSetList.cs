/*
 * Builds and drives the select-demo menu list. Item 0 is a Create Demo button, and each later item
 * stands for one demo set in DemoModeSerializer, so list index i maps to Sets[i - 1] whenever play
 * or settings reload a set. CreateDymanicUI clears the old list and gathers set data;
 * PopulateIcons then runs after a short delay to create the set items, wire navigation and reset
 * state. Update and the navigation event handlers share two indices: currentHighlightedIndex is
 * the item under the cursor, and selectedHighlightedIndex is the item marked for play and edit,
 * where 0 means nothing is marked.
 */
using System.Collections.Generic;
using UnityEngine;
using SRDPlayer.MouseSupport;
using UnityEngine.UI;
using UnityEngine.Localization;
public class DynamicDemoSetList : Singleton<DynamicDemoSetList>
{
    [Header("List Prefab")]
    public GameObject ListPrefab;
    public GameObject ListParentObject;
    public Texture CreateDemoTexture;
    /// <summary>
    /// Every list item GameObject in display order; index 0 is the Create Demo item.
    /// </summary>
    public List<GameObject> demoListItems = new List<GameObject>();
    /// <summary>
    /// One entry per demo set in serializer order, gathered before the items are created.
    /// </summary>
    public List<DemoListItems> demoSetListInfo = new List<DemoListItems>();
    /// <summary>
    /// Buttons under the list. Each one's up navigation points at a list item, and index 2 is the
    /// down target of the last list item.
    /// </summary>
    public List<GameObject> buttonList = new List<GameObject>();
    [Header("Scroll Rect")]
    public SelectDemoMouseScroll mouseScroll;
    [Header("Delete DialogBox")]
    public GameObject deleteDialogcanvas;
    /// <summary>
    /// Item under the cursor. It is set to 0 while another item is marked.
    /// </summary>
    public int currentHighlightedIndex = 0;
    /// <summary>
    /// Item marked for play and edit. 0 means none, which cannot be confused with a marked item
    /// because item 0 is Create Demo and is never marked.
    /// </summary>
    public int selectedHighlightedIndex = 0;
    [SerializeField] ApplyAlwaysOnTopToUI m_AlwaysOnTop;
    public int currentSetIndex;
    [Header("Arrows")]
    public GameObject rightArrow;
    public GameObject leftArrow;
    readonly string DEMO_SAMPLE = "Demo_Sample";
    const string TABLE_REF = "SRDPlayerLocals";
    /// <summary>
    /// Window in seconds in which a second click counts as a double-click.
    /// </summary>
    const float playAndEditModelDoubleClickInterval = 0.21f;
    /// <summary>
    /// Height given to each list item's RectTransform.
    /// </summary>
    const float DemoSetListItemSizeDeltaYAxis = 545f;
    const float DemoSetListIconsPopulateDelayTime = 0.2f;
    const float GoToDemoSettingsMenuDelayTime = 0.2f;
    /// <summary>
    /// While false, submit does not start play. It is cleared when an item becomes marked and set
    /// again when the mark is released.
    /// </summary>
    bool SetButtonNavigationFlag = true;
    /// <summary>
    /// True while list navigation still needs setting up. DemoSetButtonNavigationSetting clears it,
    /// and Update sets it again when the menu is left.
    /// </summary>
    bool DemoSetButtonNavigationSettingFlag = true;
    [SerializeField] SelectDemoMiniMenuController miniMenuController;
    /// <summary>
    /// Content component of every list item in order, handed to the mini menu controller.
    /// </summary>
    List<DemoSetListPrefabContent> uiSets;
    bool doubleClickFlag;
    /// <summary>
    /// Seconds elapsed since the first click while doubleClickFlag is set.
    /// </summary>
    float doubleTapTime;
    public bool EditButtonPress;

    void OnEnable()
    {
        mouseScroll.OnSelectableChanged += OnDemoListButtonChanged;
    }
    private void OnDisable()
    {
        mouseScroll.OnSelectableChanged -= OnDemoListButtonChanged;
    }
    public void OnDemoListButtonChanged(Selectable _selectable)
    {
        int highlightedIndex = currentHighlightedIndex;

        // Arrows show only when there are more than six items. With 10 items and the highlight at
        // 7, both arrows show (7 > 5 and 7 < 8); at 8 the right arrow hides.
        if (demoListItems.Count > 6 && highlightedIndex > 5)
        {
            leftArrow.SetActive(true);
        }
        else
        {
            leftArrow.SetActive(false);
        }
        if (demoListItems.Count > 6 && highlightedIndex < demoListItems.Count - 2)
        {
            rightArrow.SetActive(true);
        }
        else
        {
            rightArrow.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.SELECTDEMO)
        {
            // Repeats every frame until the last item's navigation is set. With no demo sets the
            // loop never reaches that item, so this call keeps running.
            if (DemoSetButtonNavigationSettingFlag)
            {
                DemoSetButtonNavigationSetting();
            }
            // Clicks are handled only while the delete dialog is closed and the highlighted item's
            // exclusion flag is set. SelectModelForPlayingAndEditing clears that flag on the other
            // items while one item is in play-and-edit state.
            if (!deleteDialogcanvas.activeSelf && demoListItems[currentHighlightedIndex].GetComponent<DemoSetListPrefabContent>().exclusionPlayAndEditFlag)
            {
                if (doubleClickFlag)
                {
                    // Time accumulates each frame after the first click. A click within 0.21
                    // seconds counts as a double-click; otherwise the timer and the flag reset.
                    doubleTapTime += Time.deltaTime;
                    if (doubleTapTime < playAndEditModelDoubleClickInterval)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            // Item 0 is Create Demo, so a double-click there does not play. Index
                            // n plays that item and reloads Sets[n - 1].
                            if (currentHighlightedIndex != 0)
                            {
                                Singleton<DemoPlay>.Instance.StartDemoPlay(currentHighlightedIndex);
                                //Reload Demo set into Diorama
                                Singleton<DemoModeSerializer>.Instance.RefillDemoData(currentHighlightedIndex - 1);
                            }
                            doubleTapTime = 0;
                            doubleClickFlag = false;
                        }
                    }
                    else
                    {
                        doubleTapTime = 0;
                        doubleClickFlag = false;
                    }
                }
                else
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (demoListItems[currentHighlightedIndex].GetComponent<DemoSetListPrefabContent>().selectedIconFlag)
                        {
                            // Arms the double-click timer. The same click also goes through the
                            // marking logic below.
                            doubleClickFlag = true;
                        }
                        // With nothing marked, a click on an item's icon moves that item from
                        // highlighted to marked and clears the highlight.
                        if (selectedHighlightedIndex == 0)
                        {
                            if (demoListItems[currentHighlightedIndex].GetComponent<DemoSetListPrefabContent>().selectedIconFlag)
                            {
                                selectedHighlightedIndex = currentHighlightedIndex;
                                currentHighlightedIndex = 0;
                                // An item not yet in play-and-edit state is toggled on, and submit
                                // is blocked.
                                if (!demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().canPlayAndEdit)
                                {
                                    SelectModelForPlayingAndEditing();
                                    SetButtonNavigationFlag = false;

                                }
                            }
                            else
                            {
                                SetButtonNavigationFlag = true;
                            }

                        }
                        else if (demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().selectedIconFlag &&
                          (demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().canPlayAndEdit))
                        {
                            // Reached when an item is marked and in play-and-edit state: the click
                            // toggles it back and returns it to the highlight.
                            SelectModelForPlayingAndEditing();
                            SetButtonNavigationFlag = true;
                            currentHighlightedIndex = selectedHighlightedIndex;
                            selectedHighlightedIndex = 0;

                        }
                        // Runs after the branches above, so whenever the highlight is 0 at this
                        // point, including right after an item is marked, submit is allowed again.
                        if (currentHighlightedIndex == 0)
                        {
                            SetButtonNavigationFlag = true;
                        }
                    }
                }
            }
        }
        else
        {
            if (!DemoSetButtonNavigationSettingFlag)
            {
                // Leaving the menu re-arms navigation setup for the next visit.
                DemoSetButtonNavigationSettingFlag = true;
            }
        }
    }
    public void OnSelectEventForSelectDemoSet()
    {
        if (SetButtonNavigationFlag)
        {
            // Submit plays only when nothing is marked and the highlight is a demo set. For
            // example, highlight 3 plays index 3 and reloads Sets[2].
            if (selectedHighlightedIndex == 0 && currentHighlightedIndex != 0)
            {
                Singleton<DemoPlay>.Instance.StartDemoPlay(currentHighlightedIndex);
                //Reload Demo set into Diorama
                Singleton<DemoModeSerializer>.Instance.RefillDemoData(currentHighlightedIndex - 1);
            }
        }
    }
    public void OnDownEventForSelectDemoSet()
    {
        // Pressing down on a demo set moves it into the marked slot. With item 0 highlighted, or
        // with an item already marked, nothing happens.
        if (selectedHighlightedIndex == 0 && currentHighlightedIndex != 0)
        {
            selectedHighlightedIndex = currentHighlightedIndex;
            currentHighlightedIndex = 0;
            if ((!demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().canPlayAndEdit) && SetButtonNavigationFlag)
            {
                SelectModelForPlayingAndEditing();
                // Points the lower buttons' up navigation at the newly marked item.
                SetButtonNavigationSetting();
                SetButtonNavigationFlag = false;

            }
        }
    }
    public void OnUpEventForSelectDemoSet()
    {
        // Pressing up releases the mark only when the marked item is in play-and-edit state.
        if (selectedHighlightedIndex != 0)
        {
            if (demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().canPlayAndEdit)
            {
                // The toggle runs only when the item's exclusion flag is set; the highlight is
                // restored either way.
                if (demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().exclusionPlayAndEditFlag)
                {
                    SelectModelForPlayingAndEditing();
                    SetButtonNavigationFlag = true;
                }
                currentHighlightedIndex = selectedHighlightedIndex;
                selectedHighlightedIndex = 0;
            }
        }
    }
    public void CreateDymanicUI()
    {
        // Always-on-top is switched off during the rebuild and switched back on at the end of
        // PopulateIcons.
        if (m_AlwaysOnTop.enabled)
        {
            m_AlwaysOnTop.enabled = false;
        }

        // Destroys both the parent's children and the tracked items. Destroy takes effect at the
        // end of the frame, so the old objects remain until then.
        foreach (Transform child in ListParentObject.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (GameObject item in demoListItems)
        {
            Destroy(item);
        }
        demoListItems.Clear();
        demoSetListInfo.Clear();

        GameObject newList = Instantiate(ListPrefab, ListParentObject.transform);
        string CreateDemobuttonText = null;
        // The label depends on the languageToUse index, and any index not listed falls back to the
        // default label.
        switch (SettingsPanelController.settings.language.languageToUse)
        {
            case 0://English
                CreateDemobuttonText = "Create Demo";
                break;
            case 1://Japanese
                CreateDemobuttonText = "制作演示";
                break;
            case 2://French
                CreateDemobuttonText = "Créer une démo";
                break;
            case 3://Chinese_simple
                CreateDemobuttonText = "デモ作成";
                break;
            case 4://Polish
                CreateDemobuttonText = "Create Demo";
                break;
            case 5://Brazilian
                CreateDemobuttonText = "Créer une démo";
                break;
            default:
                CreateDemobuttonText = "Create Demo";
                break;
        }
        // The chained assignment sets both the label text and the GameObject name.
        newList.GetComponent<DemoSetListPrefabContent>().demoNameText.text = newList.name = CreateDemobuttonText;
        newList.GetComponent<DemoSetListPrefabContent>().itemIndex = 0;
        // Expects the prefab's second child to carry a RawImage.
        newList.transform.GetChild(1).GetComponent<RawImage>().texture = CreateDemoTexture;
        demoListItems.Add(newList);

        RectTransform rect = newList.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, DemoSetListItemSizeDeltaYAxis);
        uiSets = new List<DemoSetListPrefabContent>();
        uiSets.Add(newList.GetComponent<DemoSetListPrefabContent>());
        // Sets with no selected models get a list item with no thumbnail, so list index stays
        // serializer index plus one. The thumbnail comes from the first model's screenshot under
        // persistentDataPath.
        for (int i = 0; i < Singleton<DemoModeSerializer>.Instance.demoSets.Sets.Count; i++)
        {
            if (Singleton<DemoModeSerializer>.Instance.demoSets.Sets[i].selectedModels.Count > 0)
            {
                // This local hides the demoListItems field inside the block; it is a single
                // DemoListItems entry, not the GameObject list.
                DemoListItems demoListItems = new DemoListItems();
                demoListItems.ModelName = Singleton<DemoModeSerializer>.Instance.demoSets.Sets[i].demoListName;
                LayoutDataTuple dataTuple = Singleton<DemoModeSerializer>.Instance.demoSets.Sets[i].selectedModels[0].selectedModel;
                string thumbnailName = null;
                if (dataTuple.isPrefab)
                {
                    thumbnailName = dataTuple.prefabData.ModelName;
                }
                else
                {
                    thumbnailName = Singleton<DemoModeSerializer>.Instance.demoSets.Sets[i].selectedModels[0].modelname;
                }
                // Loads ThumbnailScreenshots/<name>.jpg, where prefabs use the prefab's ModelName
                // and other models use the first selected model's stored name.
                Texture2D texture = Thumbnail2D_Handler.LoadTextureViaPath(Application.persistentDataPath + "/ThumbnailScreenshots/" + thumbnailName + ".jpg");
                demoListItems.thumbnail2D = texture;
                demoSetListInfo.Add(demoListItems);
            }
            else
            {
                DemoListItems emptyItem = new DemoListItems();
                emptyItem.ModelName = Singleton<DemoModeSerializer>.Instance.demoSets.Sets[i].demoListName;
                demoSetListInfo.Add(emptyItem);
            }
        }
        // The set items are created 0.2 seconds later, a later frame than the Destroy calls above.
        Invoke(nameof(PopulateIcons), DemoSetListIconsPopulateDelayTime);
    }
    void PopulateIcons()
    {
        for (int i = 0; i < demoSetListInfo.Count; i++)
        {
            GameObject newList = Instantiate(ListPrefab, ListParentObject.transform);
            newList.GetComponent<DemoSetListPrefabContent>().thumbnail2DImage.texture = demoSetListInfo[i].thumbnail2D;
            // Compared against the stored set name. A matching set shows the localized string
            // instead of its name.
            if (demoSetListInfo[i].ModelName == "Demo Sample")
            {
                newList.GetComponent<DemoSetListPrefabContent>().demoNameText.text = GetSampleDemoLocalizedString();
            }
            else
            {
                newList.GetComponent<DemoSetListPrefabContent>().demoNameText.text = demoSetListInfo[i].ModelName;
            }
            // Offset by one because item 0 is Create Demo.
            newList.GetComponent<DemoSetListPrefabContent>().itemIndex = i + 1;
            // DeleteDemoSets later passes this name to the serializer, so it has to stay the set's
            // name.
            newList.name = demoSetListInfo[i].ModelName;
            demoListItems.Add(newList);
            // Ends up holding the index of the last item created.
            currentSetIndex = demoListItems.IndexOf(newList);
            RectTransform rect = newList.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, DemoSetListItemSizeDeltaYAxis);
            uiSets.Add(newList.GetComponent<DemoSetListPrefabContent>());
        }
        if (demoListItems.Count != 0)
        {
            // Item 0 is a new object in each rebuild, so the DemoCreation listener is added only
            // once per item.
            demoListItems[0].transform.GetComponentInChildren<Button>().Select();
            demoListItems[0].transform.GetComponentInChildren<Button>().onClick.AddListener(Singleton<CreateDemo>.Instance.DemoCreation);
            GetComponent<Menu>().m_FirstSelectedGameObject = demoListItems[0].transform.GetComponentInChildren<Button>().gameObject;
        }
        mouseScroll.Init();
        if (!m_AlwaysOnTop.enabled)
        {
            m_AlwaysOnTop.enabled = true;
        }
        miniMenuController.RegisterDemoSetElements(uiSets.ToArray());
        // Navigation is rebuilt and both indices are reset to 0, leaving nothing marked.
        DemoSetButtonNavigationSetting();
        SetButtonNavigationSetting();
        selectedHighlightedIndex = 0;
        currentHighlightedIndex = 0;
        SetButtonNavigationFlag = true;
    }
    string GetSampleDemoLocalizedString()
    {
        // Looks up the Demo_Sample key in the SRDPlayerLocals table.
        return new UnityEngine.Localization.LocalizedString(TABLE_REF, DEMO_SAMPLE).GetLocalizedString();
    }
    public void SelectModelForDeletion()
    {
        // Item 0 is skipped, and the call goes to the marked item's own delete handler.
        if (selectedHighlightedIndex != 0)
        {
            demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().OnListItemSelectedToDelete();
        }
    }
    public void SelectModelForPlayingAndEditing()
    {
        if (selectedHighlightedIndex != 0)
        {
            // Branches on the item's play-and-edit state as it was before the handler call.
            if (!demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().canPlayAndEdit)
            {
                demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().OnListItemSelectedToPlayAndEdit();
                // The delete handler runs together with the play-and-edit handler for the same
                // item.
                SelectModelForDeletion();
                // In this branch, taken when the item was not yet in play-and-edit state, every
                // other demo set item has its exclusion flag cleared, which stops Update from
                // handling clicks on them. The else branch sets their flag again.
                for (int i = 1; i < demoListItems.Count; i++)
                {
                    if (i != selectedHighlightedIndex)
                    {
                        demoListItems[i].GetComponent<DemoSetListPrefabContent>().exclusionPlayAndEditFlag = false;
                    }
                }
            }
            else
            {
                demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().OnListItemSelectedToPlayAndEdit();
                SelectModelForDeletion();
                for (int i = 1; i < demoListItems.Count; i++)
                {
                    if (i != selectedHighlightedIndex)
                    {
                        demoListItems[i].GetComponent<DemoSetListPrefabContent>().exclusionPlayAndEditFlag = true;
                    }
                }
            }

        }


    }
    public void EnableDeleteDialogCanavas()
    {
        // Opens the dialog only if at least one demo set item is marked for deletion; otherwise
        // nothing happens.
        for (int i = 1; i < demoListItems.Count; i++)
        {
            if (demoListItems[i].GetComponent<DemoSetListPrefabContent>().canDelete)
            {
                deleteDialogcanvas.SetActive(true);
                // The menu is deactivated while the dialog is open, and ResetUI shows its panel
                // again.
                GetComponent<Menu>().DeActivate();
                return;
            }
        }
    }
    public void DisableDeleteCanvas()
    {
        deleteDialogcanvas.SetActive(false);
    }
    public void ResetUI()
    {
        deleteDialogcanvas.SetActive(false);
        GetComponent<Menu>().m_Panel.SetActive(true);
        selectedHighlightedIndex = 0;
        currentHighlightedIndex = 0;
        SetButtonNavigationFlag = true;
        // Rebuilds the whole list, which drops every mark.
        CreateDymanicUI();
    }
    public void DeleteDemoSets()
    {
        bool isAnyDemoSetIsDeleted = false;
        for (int i = 1; i < demoListItems.Count; i++)
        {
            if (demoListItems[i].GetComponent<DemoSetListPrefabContent>().canDelete)
            {
                // Deletes by the item's GameObject name, which PopulateIcons set to the set's
                // name.
                Singleton<DemoModeSerializer>.Instance.DeleteDemoSet(demoListItems[i].name);
                isAnyDemoSetIsDeleted = true;
            }
        }
        // The list is rebuilt after the loop, even when nothing was deleted.
        ResetUI();
        //toast message - Demo is deleted
        if(isAnyDemoSetIsDeleted)
        {
            Singleton<DemoModeToastMessages>.Instance.EnableToastMessages(DemoToast.DEMODELETE, null);
        }
        
    }
    public void DeselectSelectedDemoSetsForDelete()
    {
        for (int i = 1; i < demoListItems.Count; i++)
        {
            if (demoListItems[i].GetComponent<DemoSetListPrefabContent>().canDelete)
            {
                // Calls the same handler that marks an item, on each item that is currently
                // marked.
                demoListItems[i].GetComponent<DemoSetListPrefabContent>().OnListItemSelectedToDelete();
            }
        }
    }

    public void GoToDemoPlay()
    {
        // Plays only a marked set in play-and-edit state; marked item n reloads Sets[n - 1].
        if (selectedHighlightedIndex != 0 && demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().canPlayAndEdit)
        {
            SetButtonNavigationFlag = true;
            Singleton<DemoPlay>.Instance.StartDemoPlay(selectedHighlightedIndex);
            //Reload Demo set into Diorama
            Singleton<DemoModeSerializer>.Instance.RefillDemoData(selectedHighlightedIndex - 1);
        }
    }
    public void EditButtonEnabled()
    {
        if (selectedHighlightedIndex != 0 && demoListItems[selectedHighlightedIndex].GetComponent<DemoSetListPrefabContent>().canPlayAndEdit)
        {
            EditButtonPress = true;
            GoToDemosettings();
        }
    }
    public void GoToDemosettings()
    {
        SetButtonNavigationFlag = true;
        //Reload Demo set into Diorama
        Singleton<DemoModeSerializer>.Instance.RefillDemoData(selectedHighlightedIndex - 1);
        Singleton<MenuController>.Instance.m_DemoMode.DeActivate();
        // Settings open 0.2 seconds after the demo mode menu is deactivated.
        Invoke(nameof(OpenDemoSettings), GoToDemoSettingsMenuDelayTime);
    }
    public void OpenDemoSettings()
    {
        Singleton<DemoSettings>.Instance.DemoSettingsMenu();
    }
    public void SetButtonNavigationSetting()
    {
        Button button = null;
        for (int i = 0; i < buttonList.Count; i++)
        {
            button = buttonList[i].GetComponent<Button>();
            Navigation nav = button.navigation;
            if (demoListItems != null)
            {
                // With nothing marked, this points at item 0, the Create Demo button.
                nav.selectOnUp = demoListItems[selectedHighlightedIndex].GetComponentInChildren<Button>();
                button.navigation = nav;
            }
        }
    }
    public void DemoSetButtonNavigationSetting()
    {
        Button button = null;
        
        // Starts at 1, so the Create Demo item's navigation is left as it is.
        for (int i = 1; i < demoListItems.Count; i++)
        {
            button = demoListItems[i].GetComponentInChildren<Button>();
            Navigation nav = button.navigation;
            // The last item gets explicit navigation with only left and down set, so up and right
            // lead nowhere from it; down goes to buttonList[2].
            if (i == demoListItems.Count - 1)
            {
                nav.mode = Navigation.Mode.Explicit;
                nav.selectOnLeft = demoListItems[i - 1].GetComponentInChildren<Button>();
                nav.selectOnDown = buttonList[2].GetComponent<Button>();

                button.navigation = nav;

                // Cleared only when the last item is processed, which needs at least one demo set.
                DemoSetButtonNavigationSettingFlag = false;

            }
            else
            {
                nav.mode = Navigation.Mode.Automatic;
                button.navigation = nav;
            }
        }
    }
}
