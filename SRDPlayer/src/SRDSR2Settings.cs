/*
 * Runs three submenus (usage environment, crosstalk and reality creation) that are open only on
 * SR2 hardware. Each control change is sent straight to the SRD manager as a live preview, and the
 * choice is handed to SettingsPanelController only when OK is pressed. Awake finds the child
 * controls by path and wires listeners. Whenever the settings controller raises its update event,
 * or the back button is pressed, the stored UserSettings are written into the controls without
 * firing their events. The change handlers are then called directly so the device and navigation
 * match those values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SRDPlayer;
using SRDPlayer.SRDSettings;
using SRD.Core;
using SRD.Utils;

public class SRDSR2Settings : Singleton<SRDSR2Settings> {
    [Header("Usage enviroment")]
    [SerializeField]
    private Button usageEnvButton = null;
    [SerializeField]
    private Menu usageEnvMenu = null;

    /// <summary>
    /// Filled in Awake in a fixed order (Creation Mode, Exhibition Mode, Viewer Switching Mode).
    /// The list index is the value passed to SetSensorRangeMode and ApplyUsageEnv, and index 2 is
    /// treated as viewer switching throughout.
    /// </summary>
    private List<Toggle> usageEnvToggles = new List<Toggle>();
    private Button usageEnvViewerSwitchingButton = null;
    private Button usageEnvOkButton = null;

    /// <summary>
    /// The label of the viewer-switching button; it has to be recolored after each change to that
    /// button's interactable flag.
    /// </summary>
    private TextColorSwitch textColorSwitch;

    [Header("Crosstalk")]
    [SerializeField]
    private Button crosstalkButton = null;
    [SerializeField]
    private Menu crosstalkMenu = null;
    
    private Toggle crosstalkToggle = null;
    private Slider crosstalkSlider = null;
    private TextMeshProUGUI crosstalkOnOffText = null;
    private TextMeshProUGUI crosstalkSliderText = null;
    private Button crosstalkOkButton = null;

    [Header("Reality creation")]
    [SerializeField]
    private Button realityCreationButton = null;
    [SerializeField]
    private Menu realityCreationMenu = null;

    private TMP_Dropdown realityCreationDropdown = null;
    private Button realityCreationOkButton = null;

    /// <summary>
    /// Located once in Awake and used only to set the localized ON/OFF label of the crosstalk menu.
    /// </summary>
    private AddLocalization localization = null;

    private void Awake() {
        GetReferences();

        localization = FindObjectOfType<AddLocalization>();

        // Both events are subscribed here and removed in OnDestroy, so these events hold no
        // handler of a destroyed instance.
        SettingsPanelController.OnSettingsUpdated += SettingsUpdated;
        Controls.BackButtonPressedAction += ClickedBack;

        AddListeners();
    }

    private void OnDestroy() {
        SettingsPanelController.OnSettingsUpdated -= SettingsUpdated;
        Controls.BackButtonPressedAction -= ClickedBack;
    }

    /// <summary>
    /// Fetched again on every OnEnable; the preview handlers test it with Unity's bool conversion
    /// and skip device calls while it is missing.
    /// </summary>
    SRDManager _srdManager = null;
    private int prev_slider_value;
    private void OnEnable() {
        _srdManager = SRDSceneEnvironment.GetSRDManager();
    }

    IEnumerator Start() {
        // Waiting one frame lets the rest run after every other object's Start in this frame has
        // completed.
        yield return null;

        usageEnvButton.interactable =
            Controls.Instance.srdType == Controls.SRDType.SR2;
        crosstalkButton.interactable =
            Controls.Instance.srdType == Controls.SRDType.SR2;
        realityCreationButton.interactable =
            Controls.Instance.srdType == Controls.SRDType.SR2;

        // Entry-button labels are light grey when the button is interactable and dark grey when it
        // is disabled.
        Color colorEnable = new Color32(224,224,224,255);
        Color colorDisable = new Color32(96, 97, 99, 255);
        usageEnvButton.GetComponentInChildren<TextMeshProUGUI>().color =
            usageEnvButton.interactable ? colorEnable : colorDisable;
        crosstalkButton.GetComponentInChildren<TextMeshProUGUI>().color =
            crosstalkButton.interactable ? colorEnable : colorDisable;
        realityCreationButton.GetComponentInChildren<TextMeshProUGUI>().color =
            realityCreationButton.interactable ? colorEnable : colorDisable;
    }

    /// <summary>
    /// Child 1 of each menu is switched on for the lookups and off again at the end, so those
    /// panels finish hidden whatever their scene state. The paths are fixed: renaming an object in
    /// the hierarchy makes Find return null and the following GetComponent throw.
    /// </summary>
    private void GetReferences() {
        usageEnvMenu.transform.GetChild(1).gameObject.SetActive(true);
        crosstalkMenu.transform.GetChild(1).gameObject.SetActive(true);
        realityCreationMenu.transform.GetChild(1).gameObject.SetActive(true);

        usageEnvToggles.Add(usageEnvMenu.transform.Find("Panel/UI/BackgroundImage/Creation Mode/Toggle_Radio").GetComponent<Toggle>());
        usageEnvToggles.Add(usageEnvMenu.transform.Find("Panel/UI/BackgroundImage/Exhibition Mode/Toggle_Radio").GetComponent<Toggle>());
        usageEnvToggles.Add(usageEnvMenu.transform.Find("Panel/UI/BackgroundImage/Viewer Switching Mode/Toggle_Radio").GetComponent<Toggle>());
        usageEnvViewerSwitchingButton = usageEnvMenu.transform.Find("Panel/UI/BackgroundImage/V2_ButtonLong").GetComponent<Button>();
        usageEnvOkButton = usageEnvMenu.transform.Find("Panel/UI/BackgroundImage/V2_ButtonRegular (1)").GetComponent<Button>();
        textColorSwitch = usageEnvMenu.transform.Find("Panel/UI/BackgroundImage/V2_ButtonLong/Text (TMP)").GetComponent<TextColorSwitch>();

        crosstalkToggle = crosstalkMenu.transform.Find("Panel/UI/BackgroundImage/TokyoV2_Toggle").GetComponent<Toggle>();
        crosstalkSlider = crosstalkMenu.transform.Find("Panel/UI/BackgroundImage/V2_Slider").GetComponent<Slider>();
        crosstalkOnOffText = crosstalkMenu.transform.Find("Panel/UI/BackgroundImage/V2_RegualarText").GetComponent<TextMeshProUGUI>();
        crosstalkSliderText = crosstalkMenu.transform.Find("Panel/UI/BackgroundImage/V2_RegualarText (1)").GetComponent<TextMeshProUGUI>();
        crosstalkOkButton = crosstalkMenu.transform.Find("Panel/UI/BackgroundImage/V2_ButtonRegular (1)").GetComponent<Button>();

        realityCreationDropdown = realityCreationMenu.transform.Find("Panel/UI/BackgroundImage/V2_Dropdown").GetComponent<TMP_Dropdown>();
        realityCreationOkButton = realityCreationMenu.transform.Find("Panel/UI/BackgroundImage/V2_ButtonRegular (1)").GetComponent<Button>();

        usageEnvMenu.transform.GetChild(1).gameObject.SetActive(false);
        crosstalkMenu.transform.GetChild(1).gameObject.SetActive(false);
        realityCreationMenu.transform.GetChild(1).gameObject.SetActive(false);
    }

    private void AddListeners() {
        usageEnvButton.onClick.AddListener(ClickedUsageEnvironmentButton);
        crosstalkButton.onClick.AddListener(ClickedCrosstalkButton);
        realityCreationButton.onClick.AddListener(ClickedRealityCreationButton);

        usageEnvToggles.ForEach(x => x.onValueChanged.AddListener(UsageEnvToggleChanged));
        usageEnvViewerSwitchingButton.onClick.AddListener(ClickedUsageEnvViewerSwitchingButton);
        usageEnvOkButton.onClick.AddListener(ClickedUsageEnvOkButton);
        crosstalkToggle.onValueChanged.AddListener(CrosstalkToggleChanged);
        crosstalkSlider.onValueChanged.AddListener(CrosstalkSliderChanged);
        crosstalkOkButton.onClick.AddListener(ClickedCrosstalkOkButton);
        realityCreationDropdown.onValueChanged.AddListener(RealityCreationDropdownChanged);
        realityCreationOkButton.onClick.AddListener(ClickedRealityCreationOkButton);
    }

    /// <summary>
    /// Each entry button closes whatever menu is current before opening its own submenu.
    /// </summary>
    private void ClickedUsageEnvironmentButton() {
        MenuController.Instance.CurrentMenu.DeActivate();
        usageEnvMenu.Activate(false);
    }

    private void ClickedCrosstalkButton() {
        MenuController.Instance.CurrentMenu.DeActivate();
        crosstalkMenu.Activate(false);
    }

    private void ClickedRealityCreationButton() {
        MenuController.Instance.CurrentMenu.DeActivate();
        realityCreationMenu.Activate(false);
    }

    /// <summary>
    /// Reapplies the stored settings before leaving, so any previewed but unconfirmed change is
    /// undone on the device and in the controls. Because it listens to the global back action, this
    /// reset runs even when none of the three submenus is open; only GoBack checks the active
    /// category.
    /// </summary>
    private void ClickedBack() {
        SettingsUpdated(SettingsPanelController.settings);

        GoBack();
    }
    /// <summary>
    /// Acts only while one of the three submenus is active. It reopens the settings menu if the
    /// user came from there, otherwise the current scene's menu. In any other scene the submenu is
    /// closed and nothing is opened.
    /// </summary>
    private void GoBack() {
        if(MenuController.Instance.ActiveMenuCategory == MenuCategory.USAGEENVIRONMENTSETTINGS ||
            MenuController.Instance.ActiveMenuCategory == MenuCategory.CROSSTALKAJUSTMENT ||
            MenuController.Instance.ActiveMenuCategory == MenuCategory.REALITYCREATION)
        {
            MenuController.Instance.CurrentMenu.DeActivate();
            if (MenuController.Instance.LastMenuCategory == MenuCategory.SETTINGSMENU) {
                MenuController.Instance.LastMenu.Activate(false);
            } else if (MenuController.Instance.ActiveScene == ActiveScene.SINGLEVIEW) {
                MenuController.Instance.m_SingleViewMenu.Activate(false);
            } else if (MenuController.Instance.ActiveScene == ActiveScene.EXPLORE) {
                MenuController.Instance.m_ExploreMenu.Activate(false);
            } else if (MenuController.Instance.ActiveScene == ActiveScene.DEMOPLAY) {
                MenuController.Instance.GoBackToDemoPlay();
            }
        }
    }

    /// <summary>
    /// A toggle turning off is skipped, so only the toggle turning on triggers the update. The
    /// index comes from a scan in which the last toggle that is on wins, and 0 is used if none is
    /// on. Example: off, on, off gives index 1, the viewer-switching button disabled, and sensor
    /// range mode 1.
    /// </summary>
    private void UsageEnvToggleChanged(bool _isOn) {
        if (!_isOn)
            return;

        int index = 0;
        for (int i = 0; i < usageEnvToggles.Count; i++) {
            if (usageEnvToggles[i].isOn) {
                index = i;
            }
        }

        usageEnvViewerSwitchingButton.interactable = usageEnvToggles[2].isOn;
        textColorSwitch.ButtonTextColorSwitch();
        SetUsageEnvNavigation(usageEnvToggles[2].isOn);
        if (_srdManager)
            _srdManager.SetSensorRangeMode(index);
    }

    /// <summary>
    /// Navigation is a struct, so it is copied, edited and assigned back. When viewer switching is
    /// enabled, down from the third toggle and left from OK lead to its button; otherwise that
    /// button is bypassed so focus never lands on it while disabled.
    /// </summary>
    private void SetUsageEnvNavigation(bool _isOn) {
        if (_isOn) {
            var nav = usageEnvOkButton.navigation;
            nav.selectOnLeft = usageEnvViewerSwitchingButton;
            usageEnvOkButton.navigation = nav;

            nav = usageEnvToggles[2].navigation;
            nav.selectOnDown = usageEnvViewerSwitchingButton;
            usageEnvToggles[2].navigation = nav;
        }
        else {
            var nav = usageEnvOkButton.navigation;
            nav.selectOnLeft = null;
            usageEnvOkButton.navigation = nav;

            nav = usageEnvToggles[2].navigation;
            nav.selectOnDown = usageEnvOkButton;
            usageEnvToggles[2].navigation = nav;
        }
    }

    private void ClickedUsageEnvViewerSwitchingButton() {
        _srdManager.RestartHeadTracking();
    }

    /// <summary>
    /// Saves the list index of the first toggle that is on, then closes the menu.
    /// </summary>
    private void ClickedUsageEnvOkButton() {
        Toggle toggle = usageEnvToggles.Find(x => x.isOn == true);
        SettingsPanelController.Instance.ApplyUsageEnv(usageEnvToggles.IndexOf(toggle));

        GoBack();
    }

    /// <summary>
    /// Turning crosstalk off silently sets the slider to 0 and sends 0 to the device, so the
    /// earlier slider value is lost. Example: slider at 5, toggle off, toggle on: the device
    /// receives 0, not 5.
    /// </summary>
    private void CrosstalkToggleChanged(bool _isOn) {
        crosstalkSlider.interactable = _isOn;

        localization.setTextProperties(crosstalkOnOffText, _isOn ? "ON" : "OFF");
        if (_isOn) {
            CrosstalkSliderChanged(crosstalkSlider.value);
        }
        else {
            crosstalkSlider.SetValueWithoutNotify(0.0f);
            CrosstalkSliderChanged(0.0f);
        }

        SetCrosstalkNavigation(_isOn);
    }

    private void SetCrosstalkNavigation(bool _isOn) {
        if (_isOn) {
            var nav = crosstalkToggle.navigation;
            nav.selectOnDown = crosstalkSlider;
            crosstalkToggle.navigation = nav;

            nav = crosstalkOkButton.navigation;
            nav.selectOnUp = crosstalkSlider;
            nav.selectOnLeft = crosstalkSlider;
            crosstalkOkButton.navigation = nav;
        }
        else {
            var nav = crosstalkToggle.navigation;
            nav.selectOnDown = crosstalkOkButton;
            crosstalkToggle.navigation = nav;

            nav = crosstalkOkButton.navigation;
            nav.selectOnUp = crosstalkToggle;
            nav.selectOnLeft = crosstalkToggle;
            crosstalkOkButton.navigation = nav;
        }
    }

    /// <summary>
    /// The float is truncated, so 3.7 is shown and sent as 3. With no manager, the label is not
    /// updated either.
    /// </summary>
    private void CrosstalkSliderChanged(float _value) {
        if (!_srdManager)
            return;

        int value = (int)_value;
        crosstalkSliderText.text = value.ToString("f0");
        _srdManager.SetXtalkAdjustParam(value);
    }

    private void ClickedCrosstalkOkButton() {
        // With crosstalk off the slider holds 0, so 0 is what gets saved.
        SettingsPanelController.Instance.ApplyCrosstalk((int)crosstalkSlider.value);
        SettingsPanelController.Instance.ApplyCrosstalkEnabled(crosstalkToggle.isOn);

        GoBack();
    }

    private void RealityCreationDropdownChanged(int _value) {
        if (!_srdManager)
            return;

        // Only dropdown indexes 0 to 2 reach the device; any other index is ignored.
        if (_value >= 0 && _value <= 2) {
            _srdManager.SetRealityCreationLevel(_value);
        }
    }

    private void ClickedRealityCreationOkButton() {
        SettingsPanelController.Instance.ApplyRealityCreation(realityCreationDropdown.value);
    
        GoBack();
    }

    private void SettingsUpdated(UserSettings _settings) {
        SetUsageEnv(_settings.srd.usageEnv);
        SetCrosstalk(_settings.srd.crosstalkEnabled, _settings.srd.crosstalk);
        SetRealityCreation(_settings.srd.realityCreation);
    }

    /// <summary>
    /// Toggles are set silently so no per-toggle handler runs. The handler is then called once with
    /// true to refresh the button state, navigation and the device. An out-of-range value leaves
    /// every toggle off, and mode 0 is sent.
    /// </summary>
    private void SetUsageEnv(int _value) {
        for (int i = 0; i < usageEnvToggles.Count; i++) {
            usageEnvToggles[i].SetIsOnWithoutNotify(i == _value);
        }

        UsageEnvToggleChanged(true);
    }

    /// <summary>
    /// If the stored crosstalk is disabled, CrosstalkToggleChanged replaces the stored slider value
    /// with 0 in the control.
    /// </summary>
    private void SetCrosstalk(bool _isOn, int _value) {
        crosstalkToggle.SetIsOnWithoutNotify(_isOn);
        crosstalkSlider.SetValueWithoutNotify(_value);

        CrosstalkToggleChanged(_isOn);
    }

    private void SetRealityCreation(int _value) {
        realityCreationDropdown.SetValueWithoutNotify(_value);
        RealityCreationDropdownChanged(_value);
    }
}
