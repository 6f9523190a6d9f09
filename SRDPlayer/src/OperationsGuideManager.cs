/*
 * Chooses which on-screen operation guide to show for the current menu category and input device.
 * Each rebuild destroys the existing child named "MenuItemPrefab" and asks BuildMenuItem to build
 * the entry for a guide index chosen from the category. Update watches the active input device and
 * the active menu category and rebuilds when either changes. A Controls toggle event and the
 * global setting also trigger rebuilds, and the toggle additionally shows or hides the guide
 * prefab. Start builds once through the global setting and again 0.2 seconds later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OperationsGuideManager : Singleton<OperationsGuideManager>, IKeyboard, ISelection
{
    [Header("Helper guide panel")] 
    public List<GameObject> AllGuides;

    [Space(10)]
    public GameObject ActiveHelperGuide;

    [Space(10)]
    [Header("PLAYSTATION Guides")]
    public GameObject PS_ExplorerGuide;
    public GameObject PS_GlobalMenuGuide;
    public GameObject PS_OptionsGuide;
    public GameObject PS_SingleModeGuide;
    public GameObject PS_UI_Guide;
    public GameObject PS_AdjustPositionGuide;
    public GameObject PS_AdjustScaleGuide;
    public GameObject PS_PreviewGuide;

    [Header("XBOX Guides")]
    public GameObject XBOX_ExplorerGuide;
    public GameObject XBOX_GlobalMenuGuide;
    public GameObject XBOX_OptionsGuide;
    public GameObject XBOX_SingleModeGuide;
    public GameObject XBOX_UI_Guide;
    public GameObject XBOX_AdjustPositionGuide;
    public GameObject XBOX_AdjustScaleGuide;
    public GameObject XBOX_PreviewGuide;

    [Header("KEYBOARD Guides")]
    public GameObject KB_ExplorerGuide;
    public GameObject KB_GlobalMenuGuide;
    public GameObject KB_OptionsGuide;
    public GameObject KB_SingleModeGuide;
    public GameObject KB_UI_Guide;
    public GameObject KB_AdjustPositionGuide;
    public GameObject KB_AdjustScaleGuide;
    public GameObject KB_PreviewGuide;

    /// <summary>
    /// Last seen device and category; Update compares against them so it rebuilds only on a change.
    /// They start at their enum defaults, so the first Update rebuilds when the current values
    /// differ from those.
    /// </summary>
    private ActiveInputDevice prevActiveInputDevice;
    private MenuCategory prevMenuCategory;

    [Header("Menu Controller")]
    public MenuController menuController;

    [Space(10)]
    [Header("Helper guide implementation")]
    public BuildMenuItem buildMenuItem;
    /// <summary>
    /// Guide index passed to BuildMenuItem; EnableHelperGuide sets it from the category to a value
    /// from 0 to 12.
    /// </summary>
    public int currentGuideIndex = 0;
    /// <summary>
    /// Passed unchanged to BuildMenuItem.UpdateMenuItem on every rebuild.
    /// </summary>
    public bool isToggleSprites = false;

    /// <summary>
    /// Raised by PresetSelection with the two indices it is given.
    /// </summary>
    public static event Action<int, int> onPreSetSelection;

    void Start()
    {
        buildMenuItem = GetComponent<BuildMenuItem>();
        try
        {
            // Reads the saved guide flag and stores it, which also performs the first rebuild; any
            // exception is logged and rethrown, so the rest of Start does not run.
            OperationGuideToggle_forGlobalSetting(Singleton<SettingsPanelController>.Instance.GetCurrentOperationGuideflg());
        }
        catch (Exception e)
        {
            Debug.Log("OparationGuidefaile" + e);
            throw;
        }

        
        // Invoke looks the method up by name, so this string must match UpdateHelperGuide exactly
        // or nothing is called.
        Invoke( "UpdateHelperGuide" , 0.2f);
        Controls.OnOperationGuideToggle += OperationGuideToggle;
        // The guide prefab starts visible, matching opGuideTogglekeystate's initial value of true.
        buildMenuItem.MenuItemPrefab.SetActive(true);
    }

    private void OnDestroy()
    {
        Controls.OnOperationGuideToggle -= OperationGuideToggle;
    }

    private void Update()
    {
        if (prevActiveInputDevice != Singleton<Controls>.Instance.activeInputDevice)
        {
            prevActiveInputDevice = Singleton<Controls>.Instance.activeInputDevice;
            UpdateHelperGuide();
        }
        

        // Both checks can pass in the same frame, in which case the guide is rebuilt twice.
        if (prevMenuCategory != MenuController.Instance.ActiveMenuCategory)
        {
            prevMenuCategory = MenuController.Instance.ActiveMenuCategory;
            UpdateHelperGuide();
        }

    }

    public void DisableAllHelperGuides()
    {
        // Finds the child by exact name; Destroy takes effect at the end of the frame, so the old
        // object still exists while EnableHelperGuide builds the new one.
        if (transform.Find("MenuItemPrefab") != null)
        {
            Destroy(transform.Find("MenuItemPrefab").gameObject);
        }
    }

    public void UpdateHelperGuide()
    {
        DisableAllHelperGuides();
        EnableHelperGuide();
    }

    private void EnableHelperGuide()
    {
        // Each flag-specific case must come before the general case for the same category or it
        // would never be reached: with flag_AddModel set, ADDMODELMENU_EXPLORE maps to 11 instead
        // of 0, and with flag_EditDiorama set, SINGLEVIEW maps to 12 instead of 2. A category not
        // listed anywhere builds nothing and leaves currentGuideIndex unchanged.
        if (menuController.ActiveMenuCategory == MenuCategory.ADDMODELMENU_EXPLORE &&
            MenuController.Instance.flag_AddModel)
        {
            currentGuideIndex = 11;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.ADDMODELMENU_EXPLORE)
        {
            currentGuideIndex = 0;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.GLOBALMENU)
        {
            currentGuideIndex = 1;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.SINGLEVIEW && MenuController.Instance.flag_EditDiorama) {
            currentGuideIndex = 12;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
            else if (menuController.ActiveMenuCategory == MenuCategory.SINGLEVIEW)
        {
            currentGuideIndex = 2;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.EXPLOREOPTIONSMENU ||
            menuController.ActiveMenuCategory == MenuCategory.SINGLEVIEWOPTIONSMENU  ||
            menuController.ActiveMenuCategory == MenuCategory.DEMOPLAYOPTIONSMENU)
        {
            currentGuideIndex = 3;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.ADJUSTORIENTATION ||
            menuController.ActiveMenuCategory == MenuCategory.SEARCHMENU ||
            menuController.ActiveMenuCategory == MenuCategory.SORTMENU ||
            menuController.ActiveMenuCategory == MenuCategory.INITIALANGLEMENU ||
            menuController.ActiveMenuCategory == MenuCategory.LIGHTHOMEMENU ||
            menuController.ActiveMenuCategory == MenuCategory.LIGHTADJUSTMENTMENU ||
            menuController.ActiveMenuCategory == MenuCategory.EDITCATEGORY ||
            menuController.ActiveMenuCategory == MenuCategory.DEMOSETTINGS) 
        {
            currentGuideIndex = 4;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.LIGHTSETTINGPREVIEW ||
            menuController.ActiveMenuCategory == MenuCategory.ADJUSTORIENTATION_PREVIEW)
        {
            currentGuideIndex = 5;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.DEMOCREATION)
        {
            currentGuideIndex = 6;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.DEMOREORDER)
        {
            currentGuideIndex = 7;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.SELECTDEMO)
        {
            currentGuideIndex = 8;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.DEMOPLAY)
        {
            currentGuideIndex = 9;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
        else if (menuController.ActiveMenuCategory == MenuCategory.DEMOPREVIEW)
        {
            currentGuideIndex = 10;
            buildMenuItem.UpdateMenuItem(Singleton<Controls>.Instance.activeInputDevice, currentGuideIndex, isToggleSprites);
        }
    }

    /// <summary>
    /// Forwards both indices to the subscribers of onPreSetSelection.
    /// </summary>
    public void PresetSelection(int _kIndex, int _gIndex)
    {
        onPreSetSelection.Invoke(_kIndex, _gIndex);
    }

    //Operation Guide display toggle flg
     public bool opGuideTogglekeystate = true;
    /// <summary>
    /// Flips the visibility flag, shows or hides the prefab to match, then rebuilds the guide for
    /// the current state.
    /// </summary>
    void OperationGuideToggle()
    {
        opGuideTogglekeystate = !opGuideTogglekeystate;
        if (opGuideTogglekeystate)
        {
            buildMenuItem.MenuItemPrefab.SetActive(true);
        }
        else
        {
            buildMenuItem.MenuItemPrefab.SetActive(false);
        }
        UpdateHelperGuide();
    }
        //Operation Guide display toggle flg from global Serttings
    public bool opGuideTogglestate;
    /// <summary>
    /// Stores the flag from the global settings and rebuilds the guide right away.
    /// </summary>
    public void OperationGuideToggle_forGlobalSetting(bool state)
    {
        opGuideTogglestate = state;
        UpdateHelperGuide();
    }
}
