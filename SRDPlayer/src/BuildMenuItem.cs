/*
 * Builds an on-screen helper guide for an input device from template assets. Each sub-item becomes
 * a child of a left or right panel, holding its button sprites and a localized text label.
 * UpdateMenuItem picks the template by device and guide index, chooses each sub-item's sprite set
 * from the current keyboard or gamepad preset, then calls BuildUIMenuItem, which reads those
 * chosen sets. The preset indices come from the OperationsGuideManager event subscribed in Awake
 * and stay 0 until that event fires. CalWidth sizes each label from the legacy font's glyph
 * advances.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.UI;

public class BuildMenuItem : MonoBehaviour {
    public GameObject MenuItemPrefab;
    public GameObject SubMenuItemPrefab;  
    public GameObject SubMenuItemImagePrefab;
    public GameObject SubMenuItemTextprefab;
    public GameObject LPanelPrefab;
    public GameObject RPanelPrefab;
    public Font font;
    public TableReference tableReference;

    [Header("Keyboard")]
    [Space(10)]
    public List<HelperGuideUITemplate> helperGuideUITemplatesKB;
    [Header("Playstation")]
    [Space(10)]
    public List<HelperGuideUITemplate> helperGuideUITemplatesPS;
    [Header("XBOX")]
    [Space(10)]
    public List<HelperGuideUITemplate> helperGuideUITemplatesXBOX;
    [Header("SWITCH")]
    [Space(10)]
    public List<HelperGuideUITemplate> helperGuideUITemplatesSWITCH;
    [Header("MOUSE")]
    [Space(10)]
    public List<HelperGuideUITemplate> helperGuideUITemplatesMouse;

    /// <summary>
    /// A device missing from this map makes the indexer in UpdateMenuItem throw
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<ActiveInputDevice, List<HelperGuideUITemplate>> deviceToIndexMap; // This holds active input device sprite 

    private ActiveInputDevice previousInputDevice; //Stores the last seen input device
    private int previousGuideIndex; //Stores the last seen guide index

    public HelperGuideUITemplate currentHelperGuideSO;

    public bool isReplacementSpritesUsed;


    public bool IsPreset1,IsPreset2, IsPreset3, IsPreset4 = false;

    bool[] obj;
    int keyboardPresetIndex;
    int gamepadPresetIndex;

    /// <summary>
    /// Maps each sub-item index to its chosen sprite list. BuildUIMenuItem reads keys 0 to Count-1,
    /// which exist because UpdateMenuItem adds them in that order.
    /// </summary>
    Dictionary<int, List<Sprite>> dictPreselected;
    List<Sprite> sp;

    void Awake() {
        deviceToIndexMap = new Dictionary<ActiveInputDevice, List<HelperGuideUITemplate>>() {
            { ActiveInputDevice.KEYBOARD, helperGuideUITemplatesKB },
            { ActiveInputDevice.PLAYSTATION, helperGuideUITemplatesPS },
            { ActiveInputDevice.XBOX, helperGuideUITemplatesXBOX },
            { ActiveInputDevice.SWITCH_PRO, helperGuideUITemplatesSWITCH },
            { ActiveInputDevice.MOUSE, helperGuideUITemplatesMouse }
        };

        previousInputDevice = ActiveInputDevice.KEYBOARD; // default value
        previousGuideIndex = -1; // Hard Code initial value 
        init();
        // The static event stores the keyboard and gamepad preset indices whenever a preset is
        // selected.
        OperationsGuideManager.onPreSetSelection += OperationsGuideManager_onPreSetSelection;
    }

    void init() {
        dictPreselected = new Dictionary<int, List<Sprite>>();
        obj = new bool[] { true, false, false, false };
    }

    private void OperationsGuideManager_onPreSetSelection(int _kIndex, int _gIndex) {
        keyboardPresetIndex = _kIndex;
        gamepadPresetIndex = _gIndex;
    }

    /// <summary>
    /// Throws if currentGuideIndex is outside the device's template list.
    /// </summary>
    public void UpdateMenuItem(ActiveInputDevice inputDevice, int currentGuideIndex, bool isToggleSprites = false
        ) { 
        currentHelperGuideSO = deviceToIndexMap[inputDevice][currentGuideIndex];

        // Cleared first so that Add does not throw on keys left over from an earlier call.
        dictPreselected.Clear();
        for (int i = 0; i < currentHelperGuideSO.uISubMenuItems.Count; i++) {

            // The preset is chosen from the Controls singleton's active device, not from the
            // inputDevice argument. A keyboard uses the keyboard preset, a mouse forces 0, and any
            // other device uses the gamepad preset.
            var presetIndex = Singleton<Controls>.Instance.activeInputDevice == ActiveInputDevice.KEYBOARD ? keyboardPresetIndex : gamepadPresetIndex;
            if (Singleton<Controls>.Instance.activeInputDevice == ActiveInputDevice.MOUSE) {
                presetIndex = 0;
            }
            // Presets 0 to 3 select sprites, replacementSprites, replacementSprites2 or
            // replacementSprites3, so gamepad preset 2 picks replacementSprites2. Any other value
            // adds no entry, and the built menu then gets no sub-items.
            switch(presetIndex) {
                case 0:
                    dictPreselected.Add(i, currentHelperGuideSO.uISubMenuItems[i].sprites);
                    break;
                case 1:
                    dictPreselected.Add(i, currentHelperGuideSO.uISubMenuItems[i].replacementSprites);
                    break;
                case 2:
                    dictPreselected.Add(i, currentHelperGuideSO.uISubMenuItems[i].replacementSprites2);
                    break;
                case 3:
                    dictPreselected.Add(i, currentHelperGuideSO.uISubMenuItems[i].replacementSprites3);
                    break;
                default:
                    break;
            }
        }
        BuildUIMenuItem(currentHelperGuideSO, isToggleSprites);

        // Update previous state
        previousInputDevice = inputDevice;
        previousGuideIndex = currentGuideIndex;
    }


    public void BuildUIMenuItem(HelperGuideUITemplate helperGuideUIItem, bool isToggleSprites) {

        // Instantiates a new menu item under this object and uses its child named "Panel" to hold
        // both side panels.
        var itemMenu = Instantiate(MenuItemPrefab, this.transform);
        itemMenu.name = "MenuItemPrefab";

        Transform panel = itemMenu.transform.Find("Panel");

        GameObject LPanelInstance = Instantiate(LPanelPrefab,panel);

        GameObject RPanelInstance = Instantiate(RPanelPrefab, panel);

        List<Sprite> itemSprites = new List<Sprite>();

        // Sub-item i is read from the template at the same index, so dictPreselected must have
        // been filled from this same template.
        for (int i = 0; i < dictPreselected.Count; i++) {
            GameObject pressSubmenuItemPrefab = Instantiate(SubMenuItemPrefab);
            pressSubmenuItemPrefab.name = helperGuideUIItem.uISubMenuItems[i].itemName;
            if (helperGuideUIItem.uISubMenuItems[i].isPlaceItemOnLeft) {
                pressSubmenuItemPrefab.transform.SetParent(LPanelInstance.transform);
            } else {
                pressSubmenuItemPrefab.transform.SetParent(RPanelInstance.transform);
            }
            // SetParent keeps the world transform by default, so local position, rotation and
            // scale are reset to seat the item inside its panel.
            pressSubmenuItemPrefab.transform.localPosition = new Vector3(0f, 0f, 0f);
            pressSubmenuItemPrefab.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            pressSubmenuItemPrefab.transform.localScale = Vector3.one;

            for (int j = 0; j < dictPreselected[i].Count; j++) {
                GameObject pressSubmenuItemImagePrefab = Instantiate(SubMenuItemImagePrefab, pressSubmenuItemPrefab.transform);
                pressSubmenuItemImagePrefab.GetComponent<Image>().sprite = dictPreselected[i][j];
            }

            GameObject pressSubmenuItemTextPrefab = Instantiate(SubMenuItemTextprefab, pressSubmenuItemPrefab.transform);

            // Measures the label width at font size 40 with the legacy font and applies it while
            // keeping the current height.
            int width = CalWidth(helperGuideUIItem.uISubMenuItems[i].subMenuTextString, font, 40);
            pressSubmenuItemTextPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(Convert.ToSingle(width), pressSubmenuItemTextPrefab.GetComponent<RectTransform>().rect.height);
            pressSubmenuItemTextPrefab.GetComponent<TextMeshProUGUI>().text = helperGuideUIItem.uISubMenuItems[i].subMenuTextString;

            var localizedStringEvent = pressSubmenuItemTextPrefab.transform.gameObject.GetComponent<LocalizeStringEvent>();
            localizedStringEvent.SetTable(tableReference);
            // The label text, with leading whitespace trimmed, is used as the table entry key, so
            // subMenuTextString must match a key in that table.
            var entryKey = (TableEntryReference) pressSubmenuItemTextPrefab.GetComponent<TMP_Text>().text.TrimStart();
            var localizedString = new UnityEngine.Localization.LocalizedString(tableReference, entryKey);
            
            // The reference is replaced only when the component already has one.
            if (localizedStringEvent.StringReference != null) {
                localizedStringEvent.StringReference = localizedString;
            }

            pressSubmenuItemTextPrefab.GetComponent<TextMeshProUGUI>().verticalAlignment = VerticalAlignmentOptions.Middle;
        }
    }

    /// <summary>
    /// Asks the font to prepare the characters at this size so their glyph info is available, then
    /// adds up each character's advance. Two glyphs with advances 20 and 22 give 42. Null or empty
    /// text returns 0.
    /// </summary>
    public int CalWidth(string s, Font font, int fontsize,
       FontStyle fontstyle = FontStyle.Normal) {
        if (string.IsNullOrEmpty(s)) return 0;
        int ret = 0; font.RequestCharactersInTexture(s, fontsize,
       fontstyle);
        foreach (char c in s) {
            font.GetCharacterInfo(c, out CharacterInfo ch,
       fontsize); ret += ch.advance;
        }
        return ret;
    }


}
