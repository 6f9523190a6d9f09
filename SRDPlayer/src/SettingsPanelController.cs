/*
 * Keeps two copies of the user settings: a static last-saved copy that other code reads through
 * `settings` and `OnSettingsUpdated`, and a working copy that the panel's controls edit. Start
 * loads the JSON file from the persistent data path and clones it into the working copy. It then
 * resolves the display language, pushes the working copy into the toggles, labels and dropdowns,
 * and applies the access flags. Each panel's OK button copies control values into the working
 * copy, and SaveSettings clones that into the saved copy, writes it to disk and raises the event.
 * Cancel re-clones the saved copy and redraws the UI, and the Apply methods save without raising
 * the event.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SRD.Core;
using SRDPlayer.SRDSettings;

public class SettingsPanelController : Singleton<SettingsPanelController>
{
    public enum LanguageTypes { FR = 2, DE = 5 }
    [Header("Security")]
    [SerializeField] private Toggle translateModelToggle = null;
    [SerializeField] private Toggle slideshowControlToggle = null;
    [SerializeField] private Button settingsOkButton = null;
    [SerializeField] private Button settingsCancelButton = null;
    [SerializeField] private TextMeshProUGUI _passwordButtonText = null;
    [SerializeField] private TextMeshProUGUI translateModelText = null;
    [SerializeField] private TextMeshProUGUI slideshowControlText = null;

    [Header("Controller")]
    [SerializeField] private Toggle rotateYGamepadToggle = null;
    [SerializeField] private TextMeshProUGUI rotateYGamepadText = null;
    [SerializeField] private Toggle rotateXGamepadToggle = null;
    [SerializeField] private TextMeshProUGUI rotateXGamepadText = null;
    [SerializeField] private TMP_Dropdown gamepadPresetDropdown = null;
    [SerializeField] private Toggle rotateYKeyboardToggle = null;
    [SerializeField] private TextMeshProUGUI rotateYKeyboardText = null;
    [SerializeField] private Toggle rotateXKeyboardToggle = null;
    [SerializeField] private TextMeshProUGUI rotateXKeyboardText = null;
    [SerializeField] private TMP_Dropdown keyboardPresetDropdown = null;
    [SerializeField] private Button controllerOkButton = null;
    [SerializeField] private Button controllerCancelButton = null;

    [Header("OparationGuide")]
    [SerializeField] private ToggleGroup OperationGuideControlToggle = null;
    [SerializeField] private Toggle OperationGuideControlToggle_5sec = null;
    [SerializeField] private Toggle OperationGuideControlToggle_always = null;
    [SerializeField] private OperationsGuideManager operationsGuideManager = null;
    [SerializeField] private Button OparationGuideOkButton = null;
    [SerializeField] private Button OparationGuideCancelButton = null;

    [Header("SRDWallMountModeText")]
    [SerializeField] private Toggle SRDWMMtoggle = null;
    [SerializeField] private TextMeshProUGUI SRDWMMtxt = null;
    [SerializeField] private SRDManager SRDM = null;
    [SerializeField] private Button WallMountModeOkButton = null;
    [SerializeField] private Button WallMountModeCancelButton = null;

    [Header("SRD")]
    [SerializeField] private Button srdOkButton = null;
    [SerializeField] private Button srdCancelButton = null;

    [Header("Language")]
    [SerializeField] private TMP_Dropdown languageDisplayLanguageDropdown = null;
    [SerializeField] private Button languageOkButton = null;
    [SerializeField] private Button languageCancelButton = null;

    [Header("Parent Panels")]
    [SerializeField] private GameObject SecurityPanel = null;
    [SerializeField] private GameObject SecurityButtonHighlight = null;
    [SerializeField] private TMP_Text SecurityButtonText = null;
    [SerializeField] private GameObject ControlsPanel = null;
    [SerializeField] private GameObject ControlsButtonHighlight = null;
    [SerializeField] private TMP_Text ControlsButtonText = null;
    [SerializeField] private GameObject LanguagePanel = null;
    [SerializeField] private GameObject LanguageButtonHighlight = null;
    [SerializeField] private TMP_Text LanguageButtonText = null;
    [SerializeField] private GameObject SRDSettingPanel = null;
    [SerializeField] private GameObject SRDSettingButtonHighlight = null;
    [SerializeField] private TMP_Text SRDSettingButtonText = null;

    [SerializeField] private GameObject OparationGuideSettingPanel = null;
    [SerializeField] private GameObject OparationGuideSettingButtonHighlight = null;
    [SerializeField] private TMP_Text OparationGuideSettingButtonText = null;

    [SerializeField] private GameObject WallMountModeSettingPanel = null;
    [SerializeField] private GameObject WallMountModeSettingButtonHighlight = null;
    [SerializeField] private TMP_Text WallMountModeSettingButtonText = null;

    [Header("Controls Panels")]
    [SerializeField] private GameObject DpadPanel = null;
    [SerializeField] private GameObject DpadButtonHighlight = null;
    [SerializeField] private TMP_Text DpadButtontext = null;
    [SerializeField] private GameObject KeyboardPanel = null;
    [SerializeField] private GameObject KeyboardButtonHighlight = null;
    [SerializeField] private TMP_Text KeyboardButtontext = null;

    [Header("HighLightColor")]
    [SerializeField] private Color highlightColor = new Color();
    [SerializeField] private Color dehighlightColor = new Color();

    [Header("Dependencies")]
    [SerializeField] private BuildKeyConfigItem buildKeyConfig = null;
    [SerializeField] private ManualController manualController = null;

    [Header("SRD1/2Change")]
    [SerializeField] private GameObject OparationGuideSettingButton = null;
    [SerializeField] private GameObject WMMSettingsButton = null;
    [SerializeField] public GameObject SRDSettingButton = null;
    [SerializeField] private GameObject LanguageSettingButton = null;

    /// <summary>
    /// Passed to the localization component as the label for reverse-rotation toggles, chosen by
    /// each toggle's state.
    /// </summary>
    private readonly string on = "ON";
    private readonly string off = "OFF";
    /// <summary>
    /// Gate for UpdateSecurityPanelToggleText: Start clears it before loading and SetSecurityUI
    /// sets it, so calls that arrive before the security toggles hold loaded values leave the
    /// labels alone.
    /// </summary>
    private bool _CanChange;
    private AddLocalization localization;
    /// <summary>
    /// Static, so every instance and every reader of `settings` share it; each save replaces the
    /// reference with a new clone, so a reference taken earlier keeps pointing at the older object.
    /// </summary>
    private static UserSettings lastSavedSettings = new UserSettings();
    /// <summary>
    /// Working copy bound to the controls; it is changed freely and only reaches lastSavedSettings
    /// through SaveSettings.
    /// </summary>
    private UserSettings currentSettings = new UserSettings();
    /// <summary>
    /// Static event raised once at Start with the loaded settings and again by SaveSettings unless
    /// it is called with false.
    /// </summary>
    public static event Action<UserSettings> OnSettingsUpdated;

    public static UserSettings settings
    {
        get { return lastSavedSettings; }
    }
    /// <summary>
    /// Read only as a fallback in LoadSettings when the HDRP file is absent; SaveSettings never
    /// writes this path.
    /// </summary>
    private string userSettingsFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "UserSettings.json"); }
    }
    /// <summary>
    /// Preferred file for both loading and saving, so after the first save it takes over from the
    /// other path.
    /// </summary>
    private string userSettingsFilePath_HDRP
    {
        get { return Path.Combine(Application.persistentDataPath, "UserSettings_HDRP.json"); }
    }

    /// <summary>
    /// Listeners are wired in Awake, before Start loads the settings; Start then fills the controls
    /// with the WithoutNotify setters so these listeners are not triggered by that first fill.
    /// </summary>
    private void Awake()
    {
        AddListeners();
    }

    private void AddListeners()
    {
        settingsOkButton.onClick.AddListener(ClickedSecurityOkButton);
        // Every Cancel button shares one handler, which discards all unsaved edits in the working
        // copy, not only those of the panel it sits on.
        settingsCancelButton.onClick.AddListener(ClickedCancelButton);
        controllerOkButton.onClick.AddListener(ClickedControllerOkButton);
        controllerCancelButton.onClick.AddListener(ClickedCancelButton);
        srdOkButton.onClick.AddListener(ClickedSRDOkButton);
        srdCancelButton.onClick.AddListener(ClickedCancelButton);
        languageOkButton.onClick.AddListener(ClickedLanguageOkButton);
        languageCancelButton.onClick.AddListener(ClickedCancelButton);
        OparationGuideOkButton.onClick.AddListener(ClickedOparationGuideOkButton);
        OparationGuideCancelButton.onClick.AddListener(ClickedCancelButton);
        WallMountModeOkButton.onClick.AddListener(ClickedWallMountModeOkButton);
        WallMountModeCancelButton.onClick.AddListener(ClickedCancelButton);
        // The reverse-rotation toggles only refresh their labels; their values reach the working
        // copy when the controller OK button is pressed.
        rotateYGamepadToggle.onValueChanged.AddListener(RotateYGamepadToggleChanged);
        rotateXGamepadToggle.onValueChanged.AddListener(RotateXGamepadToggleChanged);
        rotateYKeyboardToggle.onValueChanged.AddListener(RotateYKeyboardToggleChanged);
        rotateXKeyboardToggle.onValueChanged.AddListener(RotateXKeyboardToggleChanged);
        // Preset changes redraw the key icons at once as a preview, before anything is saved.
        gamepadPresetDropdown.onValueChanged.AddListener(GamepadPresetChanged);
        keyboardPresetDropdown.onValueChanged.AddListener(KeyboardPresetChanged);
    }

    /// <summary>
    /// Order matters: localization must be found before SetUI and SelectSecurityPanel use it, and
    /// LoadSettings must run before SetLanguage and SetUI read the working copy.
    /// </summary>
    private void Start()
    {
        localization = FindObjectOfType<AddLocalization>();
        _CanChange = false;
        LoadSettings();
        SetLanguage();
        SetUI();
        SelectSecurityPanel();
        // Access flags are pushed from the loaded settings here; afterwards only the security OK
        // button changes them.
        Singleton<AccessLevelManager>.Instance.m_CanTRS = currentSettings.security.moveRotateScale;
        Singleton<AccessLevelManager>.Instance.m_CanChange = currentSettings.security.nextBackPrevNextDemo;
        // Sends the freshly loaded settings to subscribers so they start from the stored values
        // without waiting for a save.
        OnSettingsUpdated?.Invoke(lastSavedSettings);
        manualController.SettingsUpdated(currentSettings);
        // Subscription is removed in OnDestroy so the static Controls event does not keep calling
        // a destroyed panel.
        Controls.OnInputDeviceChange += InputDeviceChanged;
        // On SR1 the SRD and wall mount buttons are hidden, and the language button moves into the
        // wall mount button's place. Up and down navigation then links the guide and language
        // buttons directly so gamepad focus skips the hidden buttons.
        if (Controls.SRTypeCheck() == Controls.SRDType.SR1)
        {
            SRDSettingButton.SetActive(false);
            WMMSettingsButton.SetActive(false);
            LanguageSettingButton.transform.localPosition = WMMSettingsButton.transform.localPosition;

            // Navigation is a struct, so it is copied, edited and assigned back; editing the copy
            // alone would change nothing on the buttons.
            Navigation guideNavigation = OparationGuideSettingButton.GetComponent<Button>().navigation;
            Navigation languageNavigation = LanguageSettingButton.GetComponent<Button>().navigation;
            guideNavigation.selectOnDown = LanguageSettingButton.GetComponent<Button>();
            languageNavigation.selectOnUp = OparationGuideSettingButton.GetComponent<Button>();
            OparationGuideSettingButton.GetComponent<Button>().navigation = guideNavigation;
            LanguageSettingButton.GetComponent<Button>().navigation = languageNavigation;
        }
    }

    private void OnDestroy()
    {
        Controls.OnInputDeviceChange -= InputDeviceChanged;
    }

    /// <summary>
    /// Redraws the key icons for the new input device using the presets currently chosen in the
    /// dropdowns, saved or not.
    /// </summary>
    private void InputDeviceChanged(ActiveInputDevice _inputDevice)
    {
        buildKeyConfig.UpdateIcons(gamepadPresetDropdown.value, keyboardPresetDropdown.value, _inputDevice);
    }

    /// <summary>
    /// Prefers the HDRP file, falls back to the older file name, and otherwise starts from
    /// defaults; the result becomes the saved copy.
    /// </summary>
    private void LoadSettings()
    {
        if (File.Exists(userSettingsFilePath_HDRP))
        {
            lastSavedSettings = JsonUtility.FromJson<UserSettings>(File.ReadAllText(userSettingsFilePath_HDRP));
        }
        else if (File.Exists(userSettingsFilePath))
        {
            lastSavedSettings = JsonUtility.FromJson<UserSettings>(File.ReadAllText(userSettingsFilePath));
        }
        else
        {
            lastSavedSettings = new UserSettings();
        }

        // The working copy is a clone so UI edits cannot alter the saved copy before OK is
        // pressed.
        currentSettings = lastSavedSettings.Clone();
    }

    /// <summary>
    /// A displayLanguage of -1 means "follow the OS", so languageToUse gets the OS mapping; any
    /// other value is used as is. The result is written into both copies so a later Cancel, which
    /// re-clones the saved copy, keeps it, though nothing is written to disk here.
    /// </summary>
    private void SetLanguage()
    {
        if (currentSettings.language.displayLanguage == -1)
        {
            currentSettings.language.languageToUse = GetOSLanguage();
        }
        else
        {
            currentSettings.language.languageToUse = currentSettings.language.displayLanguage;
        }
        lastSavedSettings.language.languageToUse = currentSettings.language.languageToUse;
    }

    /// <summary>
    /// Maps the OS locale string to the language number used by the language dropdown; for example
    /// "zh_TW" gives 1 and an unlisted locale such as "es_ES" falls to the default 0.
    /// </summary>
    private int GetOSLanguage()
    {
        string localeId = PreciseLocale.GetLanguageID();
        Debug.Log("PRECISE LOCALE OS LANGUAGE ID " + localeId);
        switch (localeId)
        {
            case "en_US": return 0; // English
            case "zh_CN": case "zh_TW": return 1; // Chinese
            case "fr_CA": return 2; // French
            case "ja_JP": return 3; // Japanese
            case "en_GB": return 4; // British
            case "fr_FR": return 5; // France
            default: return 0; // Default English
        }
    }

    /// <summary>
    /// Each frame turns on the highlight of whichever controls sub-panel is visible; it never turns
    /// one off, which SelectDpadPanel and SelectKeyboardPanel do.
    /// </summary>
    private void Update()
    {
        if (DpadPanel.activeInHierarchy)
        {
            DpadButtonHighlight.SetActive(true);
        }
        else if (KeyboardPanel.activeInHierarchy)
        {
            KeyboardButtonHighlight.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the WithoutNotify setters so no change listener fires, and so sets each label
    /// explicitly alongside its toggle.
    /// </summary>
    private void SetUI()
    {
        SetSecurityUI();
        rotateYGamepadToggle.SetIsOnWithoutNotify(currentSettings.controller.gamepad.reverseRotateY);
        localization.setTextProperties(rotateYGamepadText, currentSettings.controller.gamepad.reverseRotateY ? on : off);
        rotateXGamepadToggle.SetIsOnWithoutNotify(currentSettings.controller.gamepad.reverseRotateX);
        localization.setTextProperties(rotateXGamepadText, currentSettings.controller.gamepad.reverseRotateX ? on : off);
        // Presets are stored 1-based and the dropdown is 0-based, so a stored preset of 1 shows as
        // index 0; ClickedControllerOkButton adds the 1 back.
        gamepadPresetDropdown.SetValueWithoutNotify(currentSettings.controller.gamepad.preset - 1);
        rotateYKeyboardToggle.SetIsOnWithoutNotify(currentSettings.controller.keyboard.reverseRotateY);
        localization.setTextProperties(rotateYKeyboardText, currentSettings.controller.keyboard.reverseRotateY ? on : off);
        rotateXKeyboardToggle.SetIsOnWithoutNotify(currentSettings.controller.keyboard.reverseRotateX);
        localization.setTextProperties(rotateXKeyboardText, currentSettings.controller.keyboard.reverseRotateX ? on : off);
        keyboardPresetDropdown.SetValueWithoutNotify(currentSettings.controller.keyboard.preset - 1);
        // The stored language number is used directly as the dropdown index, so the dropdown's
        // option order has to match the numbers GetOSLanguage returns.
        languageDisplayLanguageDropdown.SetValueWithoutNotify(currentSettings.language.languageToUse);
        // Runs after both preset dropdowns are set so the icons match the values just shown.
        buildKeyConfig.UpdateIcons(gamepadPresetDropdown.value, keyboardPresetDropdown.value, Singleton<Controls>.Instance.activeInputDevice);
    }

    /// <summary>
    /// Mirrors the stored password into PlayerPrefs under "CurrentPassword", which
    /// EnableSetPasswordOrResetPasswordCanvas reads. The label becomes Set_Password when the
    /// password is empty and Reset_Password when it has 4 characters; any other length leaves the
    /// label as it was.
    /// </summary>
    private void SetSecurityUI()
    {
        string currentPassword = currentSettings.security.password;
        PlayerPrefs.SetString("CurrentPassword", currentPassword);
        if (string.IsNullOrEmpty(currentPassword))
        {
            localization.setTextProperties(_passwordButtonText, "Set_Password");
        }
        else if (currentPassword.Length == 4)
        {
            localization.setTextProperties(_passwordButtonText, "Reset_Password");
        }

        translateModelToggle.SetIsOnWithoutNotify(currentSettings.security.moveRotateScale);
        slideshowControlToggle.SetIsOnWithoutNotify(currentSettings.security.nextBackPrevNextDemo);
        // From here on UpdateSecurityPanelToggleText is allowed to rewrite the Enable/Disable
        // labels.
        _CanChange = true;
        UpdateSecurityPanelToggleText();
    }

    /// <summary>
    /// Shows only the security panel, gives its button the highlight colour and marker, and dims
    /// the others. It then re-syncs the wall mount toggle from the working copy, so unsaved wall
    /// mount edits are reset whenever this panel opens.
    /// </summary>
    public void SelectSecurityPanel()
    {
        SecurityPanel.SetActive(true);
        LanguagePanel.SetActive(false);
        ControlsPanel.SetActive(false);
        SRDSettingPanel.SetActive(false);
        WallMountModeSettingPanel.SetActive(false);
        OparationGuideSettingPanel.SetActive(false);
        SecurityButtonText.color = highlightColor;
        ControlsButtonText.color = dehighlightColor;
        LanguageButtonText.color = dehighlightColor;
        SRDSettingButtonText.color = dehighlightColor;
        WallMountModeSettingButtonText.color = dehighlightColor;
        OparationGuideSettingButtonText.color = dehighlightColor;
        SecurityButtonHighlight.SetActive(true);
        ControlsButtonHighlight.SetActive(false);
        LanguageButtonHighlight.SetActive(false);
        SRDSettingButtonHighlight.SetActive(false);
        WallMountModeSettingButtonHighlight.SetActive(false);
        OparationGuideSettingButtonHighlight.SetActive(false);
        SRDWallMountModeSaveChack();
    }

    public void SelectControlsPanel()
    {
        SecurityPanel.SetActive(false);
        LanguagePanel.SetActive(false);
        ControlsPanel.SetActive(true);
        SRDSettingPanel.SetActive(false);
        WallMountModeSettingPanel.SetActive(false);
        OparationGuideSettingPanel.SetActive(false);
        // activeInHierarchy is true only when every parent is active too, so the D-pad sub-panel
        // is preselected only while the settings menu itself is showing.
        if (ControlsPanel.activeInHierarchy)
        {
            SelectDpadPanel();
        }
        SecurityButtonText.color = dehighlightColor;
        ControlsButtonText.color = highlightColor;
        LanguageButtonText.color = dehighlightColor;
        SRDSettingButtonText.color = dehighlightColor;
        WallMountModeSettingButtonText.color = dehighlightColor;
        OparationGuideSettingButtonText.color = dehighlightColor;
        SecurityButtonHighlight.SetActive(false);
        ControlsButtonHighlight.SetActive(true);
        LanguageButtonHighlight.SetActive(false);
        SRDSettingButtonHighlight.SetActive(false);
        WallMountModeSettingButtonHighlight.SetActive(false);
        OparationGuideSettingButtonHighlight.SetActive(false);
    }

    public void SelectLanguagePanel()
    {
        ControlsPanel.SetActive(false);
        LanguagePanel.SetActive(true);
        SecurityPanel.SetActive(false);
        SRDSettingPanel.SetActive(false);
        WallMountModeSettingPanel.SetActive(false);
        OparationGuideSettingPanel.SetActive(false);
        SecurityButtonText.color = dehighlightColor;
        ControlsButtonText.color = dehighlightColor;
        LanguageButtonText.color = highlightColor;
        SRDSettingButtonText.color = dehighlightColor;
        WallMountModeSettingButtonText.color = dehighlightColor;
        OparationGuideSettingButtonText.color = dehighlightColor;
        SecurityButtonHighlight.SetActive(false);
        ControlsButtonHighlight.SetActive(false);
        LanguageButtonHighlight.SetActive(true);
        SRDSettingButtonHighlight.SetActive(false);
        WallMountModeSettingButtonHighlight.SetActive(false);
        OparationGuideSettingButtonHighlight.SetActive(false);
    }

    public void SelectOparationGuidePanel()
    {
        ControlsPanel.SetActive(false);
        LanguagePanel.SetActive(false);
        SecurityPanel.SetActive(false);
        SRDSettingPanel.SetActive(false);
        WallMountModeSettingPanel.SetActive(false);
        OparationGuideSettingPanel.SetActive(true);
        SecurityButtonText.color = dehighlightColor;
        ControlsButtonText.color = dehighlightColor;
        LanguageButtonText.color = dehighlightColor;
        SRDSettingButtonText.color = dehighlightColor;
        WallMountModeSettingButtonText.color = dehighlightColor;
        OparationGuideSettingButtonText.color = highlightColor;
        SecurityButtonHighlight.SetActive(false);
        ControlsButtonHighlight.SetActive(false);
        LanguageButtonHighlight.SetActive(false);
        SRDSettingButtonHighlight.SetActive(false);
        WallMountModeSettingButtonHighlight.SetActive(false);
        OparationGuideSettingButtonHighlight.SetActive(true);
        // The working copy's flag picks which toggle of the pair is on, true meaning "always" and
        // false meaning "5 sec". It is also pushed to the guide manager right away. These setters
        // are not the WithoutNotify variants, so any listeners on the two toggles fire.
        if (currentSettings.language.OperationGuideControlflg)
        {
            operationsGuideManager.OperationGuideToggle_forGlobalSetting(true);
            OperationGuideControlToggle_always.isOn = true;
            OperationGuideControlToggle_5sec.isOn = false;
        }
        else
        {
            operationsGuideManager.OperationGuideToggle_forGlobalSetting(false);
            OperationGuideControlToggle_always.isOn = false;
            OperationGuideControlToggle_5sec.isOn = true;
        }
    }

    public void SelectSRDSettingsPanel()
    {
        ControlsPanel.SetActive(false);
        LanguagePanel.SetActive(false);
        SecurityPanel.SetActive(false);
        SRDSettingPanel.SetActive(true);
        WallMountModeSettingPanel.SetActive(false);
        OparationGuideSettingPanel.SetActive(false);
        SecurityButtonText.color = dehighlightColor;
        ControlsButtonText.color = dehighlightColor;
        LanguageButtonText.color = dehighlightColor;
        SRDSettingButtonText.color = highlightColor;
        WallMountModeSettingButtonText.color = dehighlightColor;
        OparationGuideSettingButtonText.color = dehighlightColor;
        SecurityButtonHighlight.SetActive(false);
        ControlsButtonHighlight.SetActive(false);
        LanguageButtonHighlight.SetActive(false);
        SRDSettingButtonHighlight.SetActive(true);
        WallMountModeSettingButtonHighlight.SetActive(false);
        OparationGuideSettingButtonHighlight.SetActive(false);
    }

    public void SelectWMMSettingsPanel()
    {
        ControlsPanel.SetActive(false);
        LanguagePanel.SetActive(false);
        SecurityPanel.SetActive(false);
        SRDSettingPanel.SetActive(false);
        WallMountModeSettingPanel.SetActive(true);
        OparationGuideSettingPanel.SetActive(false);
        SecurityButtonText.color = dehighlightColor;
        ControlsButtonText.color = dehighlightColor;
        LanguageButtonText.color = dehighlightColor;
        SRDSettingButtonText.color = dehighlightColor;
        WallMountModeSettingButtonText.color = highlightColor;
        OparationGuideSettingButtonText.color = dehighlightColor;
        SecurityButtonHighlight.SetActive(false);
        ControlsButtonHighlight.SetActive(false);
        LanguageButtonHighlight.SetActive(false);
        SRDSettingButtonHighlight.SetActive(false);
        WallMountModeSettingButtonHighlight.SetActive(true);
        OparationGuideSettingButtonHighlight.SetActive(false);
    }

    /// <summary>
    /// Switches the controls area to the D-pad sub-panel and moves the marker to its button; the
    /// Deselect methods only reset text colour.
    /// </summary>
    public void SelectDpadPanel()
    {
        KeyboardPanel.SetActive(false);
        DpadPanel.SetActive(true);
        DpadButtontext.color = highlightColor;
        KeyboardButtonHighlight.SetActive(false);
        DpadButtonHighlight.SetActive(true);
    }

    public void DeselectDpadPanel()
    {
        DpadButtontext.color = dehighlightColor;
    }

    public void SelectKeyboardPanel()
    {
        DpadPanel.SetActive(false);
        KeyboardPanel.SetActive(true);
        KeyboardButtontext.color = highlightColor;
        DpadButtonHighlight.SetActive(false);
        KeyboardButtonHighlight.SetActive(true);
    }

    public void DeselectKeyboardPanel()
    {
        KeyboardButtontext.color = dehighlightColor;
    }

    /// <summary>
    /// Label only; the working copy changes when the controller OK button is pressed.
    /// </summary>
    private void RotateYGamepadToggleChanged(bool _isOn)
    {
        localization.setTextProperties(rotateYGamepadText, _isOn ? on : off);
    }

    private void RotateXGamepadToggleChanged(bool _isOn)
    {
        localization.setTextProperties(rotateXGamepadText, _isOn ? on : off);
    }

    private void RotateYKeyboardToggleChanged(bool _isOn)
    {
        localization.setTextProperties(rotateYKeyboardText, _isOn ? on : off);
    }

    private void RotateXKeyboardToggleChanged(bool _isOn)
    {
        localization.setTextProperties(rotateXKeyboardText, _isOn ? on : off);
    }

    /// <summary>
    /// The index argument is not used; both dropdowns are read so gamepad and keyboard icons stay
    /// consistent.
    /// </summary>
    private void GamepadPresetChanged(int _index)
    {
        buildKeyConfig.UpdateIcons(gamepadPresetDropdown.value, keyboardPresetDropdown.value, Singleton<Controls>.Instance.activeInputDevice);
    }

    private void KeyboardPresetChanged(int _index)
    {
        buildKeyConfig.UpdateIcons(gamepadPresetDropdown.value, keyboardPresetDropdown.value, Singleton<Controls>.Instance.activeInputDevice);
    }

    /// <summary>
    /// Decides from the PlayerPrefs mirror, not the working copy: a 4-character value opens the
    /// delete-password menu and an empty one opens the new-password menu, after the settings menu
    /// has been deactivated.
    /// </summary>
    public void EnableSetPasswordOrResetPasswordCanvas()
    {
        MenuController.Instance.m_SettingsMenu.DeActivate();
        string Pass = PlayerPrefs.GetString("CurrentPassword");
        if (Pass.Length == 4)
        {
            MenuController.Instance.GoToDeletePasswordMenu();
        }
        else if (Pass.Length == 0)
        {
            MenuController.Instance.GoToNewPasswordMenu();
        }

    }

    public void EnableDeletePasswordCanvas()
    {
        MenuController.Instance.m_SettingsMenu.DeActivate();
        MenuController.Instance.GoToDeletePasswordMenu();
    }

    /// <summary>
    /// Sets each security label to Enable or Disable from its toggle's current state.
    /// </summary>
    public void UpdateSecurityPanelToggleText()
    {
        if (_CanChange)
        {
            if (translateModelToggle.isOn)
            {
                localization.setTextProperties(translateModelText, "Enable");
            }
            else
            {
                localization.setTextProperties(translateModelText, "Disable");
            }

            if (slideshowControlToggle.isOn)
            {
                localization.setTextProperties(slideshowControlText, "Enable");
            }
            else
            {
                localization.setTextProperties(slideshowControlText, "Disable");
            }
        }
    }

    /// <summary>
    /// The access flags take effect immediately through AccessLevelManager as well as being stored,
    /// so they do not wait for a restart.
    /// </summary>
    private void ClickedSecurityOkButton()
    {
        currentSettings.security.moveRotateScale = translateModelToggle.isOn;
        currentSettings.security.nextBackPrevNextDemo = slideshowControlToggle.isOn;
        Singleton<AccessLevelManager>.Instance.m_CanTRS = translateModelToggle.isOn;
        Singleton<AccessLevelManager>.Instance.m_CanChange = slideshowControlToggle.isOn;
        SaveSettings();
        CloseSettings();
    }

    private void ClickedControllerOkButton()
    {
        currentSettings.controller.gamepad.reverseRotateY = rotateYGamepadToggle.isOn;
        currentSettings.controller.gamepad.reverseRotateX = rotateXGamepadToggle.isOn;
        // Converts the 0-based dropdown index back to the stored 1-based preset, e.g. index 2
        // saves preset 3.
        currentSettings.controller.gamepad.preset = gamepadPresetDropdown.value + 1;
        currentSettings.controller.keyboard.reverseRotateY = rotateYKeyboardToggle.isOn;
        currentSettings.controller.keyboard.reverseRotateX = rotateXKeyboardToggle.isOn;
        currentSettings.controller.keyboard.preset = keyboardPresetDropdown.value + 1;
        SaveSettings();
        CloseSettings();
    }

    /// <summary>
    /// The SRD values are already in the working copy through the Apply methods, so OK only saves
    /// again, this time raising OnSettingsUpdated.
    /// </summary>
    private void ClickedSRDOkButton()
    {
        SaveSettings();
        CloseSettings();
    }

    /// <summary>
    /// Writing displayLanguage replaces the -1 "follow OS" value, so later starts use this choice
    /// instead of the OS locale.
    /// </summary>
    private void ClickedLanguageOkButton()
    {
        currentSettings.language.displayLanguage = languageDisplayLanguageDropdown.value;
        currentSettings.language.languageToUse = languageDisplayLanguageDropdown.value;
        SaveSettings();
        CloseSettings();
    }
    /// <summary>
    /// Only the 5 sec toggle is tested: when it is off the flag becomes true, even if the "always"
    /// toggle is off as well.
    /// </summary>
    private void ClickedOparationGuideOkButton()
    {
        if (OperationGuideControlToggle_5sec.isOn)
        {
            currentSettings.language.OperationGuideControlflg = false;
        }
        else
        {
            currentSettings.language.OperationGuideControlflg = true;
        }
        SaveSettings();
        CloseSettings();
    }
    /// <summary>
    /// Applies the mode to SRDManager at once in addition to storing it.
    /// </summary>
    private void ClickedWallMountModeOkButton()
    {
        currentSettings.srd.wallMountModeEnabled = SRDWMMtoggle.isOn;
        SRDM.IsWallmountMode = SRDWMMtoggle.isOn;
        SaveSettings();
        CloseSettings();
    }

    /// <summary>
    /// Closes first, then throws away the working copy and redraws every control from the saved
    /// copy. Values already saved by the Apply methods or by password changes are part of that
    /// saved copy and so are kept.
    /// </summary>
    private void ClickedCancelButton()
    {
        CloseSettings();
        currentSettings = lastSavedSettings.Clone();
        SetUI();
    }

    private void CloseSettings()
    {
        MenuController.Instance.CloseSettings();
    }

    /// <summary>
    /// Clones into the saved copy so later edits to the working copy do not reach it, then writes
    /// the HDRP file. The Apply methods pass false so their saves do not notify subscribers.
    /// </summary>
    private void SaveSettings(bool _invokeEvent = true)
    {
        lastSavedSettings = currentSettings.Clone();
        File.WriteAllText(userSettingsFilePath_HDRP, JsonUtility.ToJson(lastSavedSettings));
        if (_invokeEvent)
        {
            OnSettingsUpdated?.Invoke(lastSavedSettings);
        }
    }

    /// <summary>
    /// Takes the password from the "CurrentPassword" PlayerPrefs entry into the working copy, saves
    /// it and switches the label to Reset_Password.
    /// </summary>
    public void PasswordSet()
    {
        localization.setTextProperties(_passwordButtonText, "Reset_Password");
        currentSettings.security.password = PlayerPrefs.GetString("CurrentPassword");
        SaveSettings();
    }

    /// <summary>
    /// Clears the stored password, saves, and switches the label back to Set_Password.
    /// </summary>
    public void PasswordReset()
    {
        localization.setTextProperties(_passwordButtonText, "Set_Password");
        currentSettings.security.password = "";
        SaveSettings();
    }

    /// <summary>
    /// Each Apply method writes one SRD value into the working copy and saves it to disk
    /// immediately, without raising OnSettingsUpdated.
    /// </summary>
    public void ApplyUsageEnv(int _index)
    {
        currentSettings.srd.usageEnv = _index;
        SaveSettings(false);
    }

    public void ApplyCrosstalk(int _value)
    {
        currentSettings.srd.crosstalk = _value;
        SaveSettings(false);
    }

    public void ApplyCrosstalkEnabled(bool _flag)
    {
        currentSettings.srd.crosstalkEnabled = _flag;
        SaveSettings(false);
    }

    public void ApplyRealityCreation(int _index)
    {
        currentSettings.srd.realityCreation = _index;
        SaveSettings(false);
    }

    /// <summary>
    /// Wall mount mode counts as enabled only when the working copy says so and the device is not
    /// SR1. The result sets the label, the toggle (with notification) and SRDManager together.
    /// </summary>
    public void SRDWallMountModeSaveChack()
    {
        if (currentSettings.srd.wallMountModeEnabled == true && Controls.SRTypeCheck() != Controls.SRDType.SR1)
        {
            localization.setTextProperties(SRDWMMtxt, "Enable");
            SRDWMMtoggle.isOn = true;
            SRDM.IsWallmountMode = true;
        }
        else
        {
            localization.setTextProperties(SRDWMMtxt, "Disable");
            SRDWMMtoggle.isOn = false;
            SRDM.IsWallmountMode = false;
        }
    }
    /// <summary>
    /// Refreshes only the label from the toggle; the working copy and SRDManager change when the
    /// wall mount OK button is pressed.
    /// </summary>
    public void SRDWallMountModeCheck()
    {
        if (SRDWMMtoggle.isOn)
        {
            localization.setTextProperties(SRDWMMtxt, "Enable");
        }
        else
        {
            localization.setTextProperties(SRDWMMtxt, "Disable");
        }
    }

    /// <summary>
    /// Stored and saved straight away without raising the event, like the SRD Apply methods.
    /// </summary>
    public void SaveManualLanguage(int _index)
    {
        currentSettings.language.manualLanguage = _index;
        SaveSettings(false);
    }

    /// <summary>
    /// Forwards the flag to the guide manager only; the working copy is not changed, so the stored
    /// flag is unaffected.
    /// </summary>
    public void OparationGuidesetting(bool Operationflg)
    {
        if (Operationflg)
        {
            operationsGuideManager.OperationGuideToggle_forGlobalSetting(true);
        }
        else
        {
            operationsGuideManager.OperationGuideToggle_forGlobalSetting(false);
        }
    }

    /// <summary>
    /// Returns the working copy's flag, which changes only when the guide OK button is pressed or
    /// Cancel re-clones the saved copy.
    /// </summary>
    public bool GetCurrentOperationGuideflg()
    {
        return currentSettings.language.OperationGuideControlflg;
    }
}
