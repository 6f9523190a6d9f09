using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Start.SceneKit;

namespace Start
{
    // The settings screen, the passcode screens, the manual's language choice and the debug log's
    // frame counter: the parts the code reads and the controls that reach its handlers.
    public static partial class MainScene
    {
        // Built before the placeholders: the passcode screens, each field and highlight on its own
        // menu's panel (so only the open screen's field takes the digits typed).
        static void BuildSettings()
        {
            var menus = Find<MenuController>();
            var keylock = Find<KeylockController>();
            menus.m_DeletePasswordMenu = NewMenu("DeletePasswordMenu", MenuCategory.NULL);
            var screens = new (string prefix, Menu menu)[]
            {
                ("current", menus.m_PasswordMenu), ("new", menus.m_NewPasswordMenu), ("retype", menus.m_RetypeNewPasswordMenu), ("delete", menus.m_DeletePasswordMenu),
            };
            foreach ((string prefix, Menu menu) in screens)
            {
                Transform panel = menu.m_Panel.transform;
                Set(keylock, prefix + "_passwordInputField", Add<PasscodeInputFieldHandler>(prefix + "_passwordInputField", panel).GetComponent<TMP_InputField>());
                Set(keylock, prefix + "_highlightImage", UiGo(prefix + "_highlightImage", panel));
                if (menu != menus.m_DeletePasswordMenu)
                {
                    menu.m_OnActivateEvent.AddListener(keylock.OnCanvasActivate);
                    menu.m_OnDeactivateEvent.AddListener(keylock.OnCanvasDeactivate);
                }
            }
            // The refusals, shown for a while when a passcode is wrong or the retype differs.
            keylock._wrongPasswordText = Localized(Add<TextMeshProUGUI>("WrongPasscode", menus.m_PasswordMenu.m_Panel.transform), "Wrong_Passcode").gameObject;
            keylock.pwDoNotMatch_Text = Localized(Add<TextMeshProUGUI>("PasscodeMismatch", menus.m_RetypeNewPasswordMenu.m_Panel.transform), "Passcode_Mismatch").gameObject;
            keylock._wrongPasswordText.SetActive(false);
            Button reset = Button("ResetButton", menus.m_DeletePasswordMenu.m_Panel.transform);
            Button cancel = Button("CancelButton", menus.m_DeletePasswordMenu.m_Panel.transform);
            Localized(reset.GetComponentInChildren<TextMeshProUGUI>(), "Reset_Password");
            Localized(cancel.GetComponentInChildren<TextMeshProUGUI>(), "Back");
            reset.onClick.AddListener(keylock.OnResetPasswordButtonPressed);
            cancel.onClick.AddListener(keylock.OnCancelResetPasswordButtonPressed);
            // Side by side below the field, Back on the left as the yes/no dialogs' No, so that keys
            // reach both.
            Put(reset.transform, menus.m_DeletePasswordMenu.m_Panel.transform, 200f, -300f);
            Put(cancel.transform, menus.m_DeletePasswordMenu.m_Panel.transform, -200f, -300f);
            menus.m_DeletePasswordMenu.m_FirstSelectedGameObject = reset.gameObject;

            // The settings tabs: a button each, as the code selects them and finds their Button,
            // on the settings menu's panel like every control of the settings screen, so that keys
            // reach them only while the screen is open.
            var settings = Find<SettingsPanelController>();
            Transform screen = menus.m_SettingsMenu.m_Panel.transform;
            Tab(settings, screen, "SRDSettingButton", settings.SelectSRDSettingsPanel);
            Tab(settings, screen, "WMMSettingsButton", settings.SelectWMMSettingsPanel);
            Tab(settings, screen, "LanguageSettingButton", settings.SelectLanguagePanel);
            Tab(settings, screen, "OparationGuideSettingButton", settings.SelectOparationGuidePanel);
            // The Security and Controls tabs, and the Controls tab's gamepad and keyboard tabs, which
            // the code keeps no field for: buttons that show their panels.
            Button("SecuritySettingButton", screen).onClick.AddListener(settings.SelectSecurityPanel);
            Button("ControlsSettingButton", screen).onClick.AddListener(settings.SelectControlsPanel);
            Button("DpadButton", screen).onClick.AddListener(settings.SelectDpadPanel);
            Button("KeyboardButton", screen).onClick.AddListener(settings.SelectKeyboardPanel);
            Button password = Button("PasswordButton", screen);
            password.onClick.AddListener(settings.EnableSetPasswordOrResetPasswordCanvas);
            Set(settings, "_passwordButtonText", Localized(Add<TextMeshProUGUI>("_passwordButtonText", password.transform)));
        }

        static void Tab(SettingsPanelController settings, Transform screen, string field, UnityEngine.Events.UnityAction select)
        {
            Button tab = Button(field, screen);
            tab.onClick.AddListener(select);
            Set(settings, field, tab.gameObject);
        }

        // After the placeholders: the choices each dropdown offers, the labels the code sets by
        // key, the radio groups, and the controls joined to their handlers.
        static void WireSettings()
        {
            var settings = Find<SettingsPanelController>();
            // The rest of the screen's controls and panels, which the placeholders put under the
            // controller, join them; the key config, which holds no control and builds its rows
            // from the start, stays with the controller.
            Transform settingsScreen = Find<MenuController>().m_SettingsMenu.m_Panel.transform;
            Transform keyConfig = ((BuildKeyConfigItem)Get(settings, "buildKeyConfig")).transform;
            int kept = 0;
            while (settings.transform.childCount > kept)
            {
                Transform child = settings.transform.GetChild(kept);
                if (child == keyConfig)
                {
                    kept++;
                }
                else
                {
                    child.SetParent(settingsScreen, false);
                }
            }
            // The tabs in a column on the left, Language last, in the slot below the operation guide's
            // that SR1 moves it to once the wall-mount and display tabs are hidden; the screen opens
            // on the first. Each tab's controls on the panel its Select method shows, one under the
            // other right of the tabs (a label beside its control), OK with Cancel beside it below:
            // automatic navigation then moves along the tabs, right into the open tab and back left.
            string[] tabs = { "SecuritySettingButton", "ControlsSettingButton", "OparationGuideSettingButton", "WMMSettingsButton", "SRDSettingButton", "LanguageSettingButton" };
            for (int i = 0; i < tabs.Length; i++)
            {
                Put(settingsScreen.Find(tabs[i]), settingsScreen, -1400f, 500f - 150f * i);
            }
            FirstSelected(Find<MenuController>().m_SettingsMenu, settingsScreen.Find(tabs[0]).GetComponent<Button>());
            Lay(settings, "SecurityPanel", 0, "translateModelToggle translateModelText", "slideshowControlToggle slideshowControlText");
            Put(settingsScreen.Find("PasswordButton"), Member(settings, "SecurityPanel"), -600f, 200f);
            Lay(settings, "SecurityPanel", 3, "settingsOkButton settingsCancelButton");
            Put(settingsScreen.Find("DpadButton"), Member(settings, "ControlsPanel"), -600f, 500f);
            Put(settingsScreen.Find("KeyboardButton"), Member(settings, "ControlsPanel"), -600f, 350f);
            Put(Member(settings, "DpadPanel"), Member(settings, "ControlsPanel"), 0f, 0f);
            Put(Member(settings, "KeyboardPanel"), Member(settings, "ControlsPanel"), 0f, 0f);
            Lay(settings, "DpadPanel", 2, "rotateYGamepadToggle rotateYGamepadText", "rotateXGamepadToggle rotateXGamepadText", "gamepadPresetDropdown");
            Lay(settings, "KeyboardPanel", 2, "rotateYKeyboardToggle rotateYKeyboardText", "rotateXKeyboardToggle rotateXKeyboardText", "keyboardPresetDropdown");
            Lay(settings, "ControlsPanel", 5, "controllerOkButton controllerCancelButton");
            Lay(settings, "OparationGuideSettingPanel", 0, "OperationGuideControlToggle_5sec", "OperationGuideControlToggle_always", "OparationGuideOkButton OparationGuideCancelButton");
            Lay(settings, "WallMountModeSettingPanel", 0, "SRDWMMtoggle SRDWMMtxt", "WallMountModeOkButton WallMountModeCancelButton");
            Lay(settings, "LanguagePanel", 0, "languageDisplayLanguageDropdown", "languageOkButton languageCancelButton");
            var sr2 = Find<SRDSR2Settings>();
            string[] displayButtons = { "usageEnvButton", "crosstalkButton", "realityCreationButton" };
            for (int i = 0; i < displayButtons.Length; i++)
            {
                Put(Member(sr2, displayButtons[i]), Member(settings, "SRDSettingPanel"), -600f, 500f - 150f * i);
            }
            Lay(settings, "SRDSettingPanel", 3, "srdOkButton srdCancelButton");

            // In the order of the settings' language index (LocalSelector maps it to the locales).
            Options(settings, "languageDisplayLanguageDropdown", "English", "中文", "Français (Canada)", "日本語", "English (UK)", "Français (France)");
            Options(settings, "gamepadPresetDropdown", "1", "2");
            Options(settings, "keyboardPresetDropdown", "1", "2", "3", "4");
            foreach (string field in new[] { "translateModelText", "slideshowControlText", "rotateYGamepadText", "rotateXGamepadText", "rotateYKeyboardText", "rotateXKeyboardText", "SRDWMMtxt" })
            {
                Localized((TextMeshProUGUI)Get(settings, field));
            }
            // The operation guide: shown for a while or always, one of the two.
            var guideGroup = (ToggleGroup)Get(settings, "OperationGuideControlToggle");
            var always = (Toggle)Get(settings, "OperationGuideControlToggle_always");
            ((Toggle)Get(settings, "OperationGuideControlToggle_5sec")).group = guideGroup;
            always.group = guideGroup;
            always.onValueChanged.AddListener(settings.OparationGuidesetting);
            var wallMount = (Toggle)Get(settings, "SRDWMMtoggle");
            wallMount.onValueChanged.AddListener(_ => settings.SRDWallMountModeCheck());
            // The security toggles' Enable/Disable labels follow them.
            ((Toggle)Get(settings, "translateModelToggle")).onValueChanged.AddListener(_ => settings.UpdateSecurityPanelToggleText());
            ((Toggle)Get(settings, "slideshowControlToggle")).onValueChanged.AddListener(_ => settings.UpdateSecurityPanelToggleText());

            var keylock = Find<KeylockController>();
            foreach (string device in new[] { "KB", "PS", "XBOX", "SWITCH" })
            {
                foreach (string screen in new[] { "current", "new", "retype" })
                {
                    Localized((TextMeshProUGUI)Get(keylock, screen + "_deleteText_" + device));
                }
            }

            var usageEnvMenu = (Menu)Get(sr2, "usageEnvMenu");
            Transform usageEnv = usageEnvMenu.m_Panel.transform.Find("UI/BackgroundImage");
            var group = usageEnv.gameObject.AddComponent<ToggleGroup>();
            string[] modes = { "Creation Mode", "Exhibition Mode", "Viewer Switching Mode" };
            var modeToggles = new Toggle[modes.Length];
            for (int i = 0; i < modes.Length; i++)
            {
                Put(usageEnv.Find(modes[i]), usageEnv, 0f, 300f - 150f * i);
                modeToggles[i] = usageEnv.Find(modes[i] + "/Toggle_Radio").GetComponent<Toggle>();
                modeToggles[i].group = group;
            }
            // The three modes one under the other, the viewer-switching button and OK side by side
            // below, linked explicitly: the code links the last mode down to the button or OK and
            // OK left to the button as that mode turns the button on or off. The menu opens on the
            // first mode.
            var viewerSwitching = usageEnv.Find("V2_ButtonLong").GetComponent<Button>();
            var usageEnvOk = usageEnv.Find("V2_ButtonRegular (1)").GetComponent<Button>();
            Put(viewerSwitching.transform, usageEnv, -200f, -150f);
            Put(usageEnvOk.transform, usageEnv, 200f, -150f);
            modeToggles[0].navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnDown = modeToggles[1] };
            modeToggles[1].navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = modeToggles[0], selectOnDown = modeToggles[2] };
            modeToggles[2].navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = modeToggles[1] };
            viewerSwitching.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = modeToggles[2], selectOnRight = usageEnvOk };
            usageEnvOk.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = modeToggles[2] };
            FirstSelected(usageEnvMenu, modeToggles[0]);
            var crosstalkMenu = (Menu)Get(sr2, "crosstalkMenu");
            Transform crosstalk = crosstalkMenu.m_Panel.transform.Find("UI/BackgroundImage");
            Localized(crosstalk.Find("V2_RegualarText").GetComponent<TextMeshProUGUI>());
            // The toggle, the slider and OK one under the other, each linked explicitly: the code
            // relinks the toggle and OK around the slider as the toggle turns it on or off, and
            // Left and Right on the slider change its value. The value is the display's crosstalk
            // level in whole steps, 0 while the correction is off (the code casts it to an int,
            // shows it as one and saves it as one); the code gives no top, 10 is the scene's.
            var crosstalkToggle = crosstalk.Find("TokyoV2_Toggle").GetComponent<Toggle>();
            var crosstalkSlider = crosstalk.Find("V2_Slider").GetComponent<Slider>();
            var crosstalkOk = crosstalk.Find("V2_ButtonRegular (1)").GetComponent<Button>();
            crosstalkSlider.wholeNumbers = true;
            crosstalkSlider.maxValue = 10f;
            crosstalkToggle.navigation = new Navigation { mode = Navigation.Mode.Explicit };
            crosstalkSlider.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = crosstalkToggle, selectOnDown = crosstalkOk };
            crosstalkOk.navigation = new Navigation { mode = Navigation.Mode.Explicit };
            FirstSelected(crosstalkMenu, crosstalkToggle);
            var realityCreationMenu = (Menu)Get(sr2, "realityCreationMenu");
            Transform realityCreation = realityCreationMenu.m_Panel.transform.Find("UI/BackgroundImage");
            // The levels the display takes (0 to 2), above OK; the menu opens on them.
            var realityCreationDropdown = realityCreation.Find("V2_Dropdown").GetComponent<TMP_Dropdown>();
            realityCreationDropdown.AddOptions(new List<string> { "0", "1", "2" });
            Put(realityCreationDropdown.transform, realityCreation, 0f, 150f);
            Put(realityCreation.Find("V2_ButtonRegular (1)"), realityCreation, 0f, 0f);
            FirstSelected(realityCreationMenu, realityCreationDropdown);

            // The manual's languages: one on at a time.
            var manual = Find<ManualController>();
            var languages = ((GameObject)Get(manual, "m_languageSelectionPanel")).AddComponent<ToggleGroup>();
            foreach (Toggle toggle in (Toggle[])Get(manual, "m_languageToggles"))
            {
                toggle.group = languages;
            }

            ((GameObject)Get(Find<DebugLogExporter>(), "fpsObject")).AddComponent<FrameCounter>();
        }

        // The named members of a panel, a row each from the given row on (a row's members side by
        // side).
        static void Lay(object owner, string panel, int row, params string[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                string[] members = rows[i].Split(' ');
                for (int j = 0; j < members.Length; j++)
                {
                    Put(Member(owner, members[j]), Member(owner, panel), -600f + 400f * j, 500f - 150f * (row + i));
                }
            }
        }

        static Transform Member(object owner, string field)
        {
            object value = Get(owner, field);
            return value is GameObject go ? go.transform : ((Component)value).transform;
        }

        static void Put(Transform t, Transform parent, float x, float y)
        {
            t.SetParent(parent, false);
            t.localPosition = new Vector3(x, y, 0f);
        }

        static void Options(SettingsPanelController settings, string field, params string[] options)
        {
            ((TMP_Dropdown)Get(settings, field)).AddOptions(new List<string>(options));
        }

        static TextMeshProUGUI Localized(TextMeshProUGUI text, string key)
        {
            Localized(text).GetComponent<UnityEngine.Localization.Components.LocalizeStringEvent>().StringReference =
                new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", key);
            return text;
        }
    }

    // The frame counter on the debug log's FPS object: the frame rate, as F7 shows it and each log
    // entry copies it.
    public class FrameCounter : MonoBehaviour
    {
        TextMesh m_Text;

        void Awake()
        {
            m_Text = GetComponent<TextMesh>();
        }

        void Update()
        {
            m_Text.text = "FPS " + (1f / Time.unscaledDeltaTime).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
