using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Paroxe.PdfRenderer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Settings, passcode, key config and operation guide, manual, debug log: run from the start's
// scene with typed lines.
[Collection("Host")]
public class SettingsTests
{
    const string S = "SettingsMenu/Panel/";
    const string Sr2 = "Panel/UI/BackgroundImage/";

    // The global menu (F1), its fourth entry (settings): it opens on the entry chosen last, so to
    // the last and one back; each move waits for the menu's animation.
    static readonly string[] OpenSettings =
    {
        "f1", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "leftArrow", "wait 30", "enter", "wait 30",
    };

    static string Click(string path) => "click " + S + path;

    // Keys as a player presses them, each given time for the menus to follow.
    static string[] Keys(params string[] keys) => keys.SelectMany(key => new[] { key, "wait 40" }).ToArray();

    static string Text(string path) => GameObject.Find(path).GetComponent<TMP_Text>().text;

    static T Under<T>(string menu, string path) => MenuController.Instance.transform.Find(menu + "/" + Sr2 + path).GetComponent<T>();

    // Each setting chosen on its screen is saved and shown again after a restart, the
    // texts in the chosen language; Cancel discards.
    [Fact]
    public void SettingsAreKeptAcrossARestartAndCancelDiscards()
    {
        string reality = "click MenuController/srdRealityCreationMenu/" + Sr2;
        var s = new Session();
        s.Type("wait 40");
        s.Type(OpenSettings);
        // The language by keys: down the tabs to the last (Language), open it, right into it (OK),
        // up to the list, open it, down to the fourth, pick it, down to OK.
        s.Type(Keys("downArrow", "downArrow", "downArrow", "downArrow", "downArrow", "enter", "rightArrow", "upArrow", "enter", "downArrow", "downArrow", "downArrow", "enter", "downArrow", "enter"));
        s.Type(OpenSettings);
        s.Type(Click("SecuritySettingButton"));
        Assert.Equal("パスコードを設定", Text(S + "SecurityPanel/PasswordButton/_passwordButtonText"));
        // The security toggles off, the first by keys (right from its tab), the other by click: each label follows.
        s.Type(Keys("rightArrow", "enter"));
        Assert.Equal("無効", Text(S + "SecurityPanel/translateModelText"));
        s.Type(Click("SecurityPanel/slideshowControlToggle"));
        Assert.Equal("無効", Text(S + "SecurityPanel/slideshowControlText"));
        s.Type(Click("ControlsSettingButton"), Click("ControlsPanel/DpadPanel/gamepadPresetDropdown"), Click("ControlsPanel/DpadPanel/gamepadPresetDropdown/Dropdown List/Item 1: 2"),
            Click("ControlsPanel/DpadPanel/rotateYGamepadToggle"), Click("ControlsPanel/KeyboardButton"), Click("ControlsPanel/KeyboardPanel/keyboardPresetDropdown"),
            Click("ControlsPanel/KeyboardPanel/keyboardPresetDropdown/Dropdown List/Item 2: 3"), Click("ControlsPanel/KeyboardPanel/rotateXKeyboardToggle"), Click("ControlsPanel/controllerOkButton"), "wait 10");
        s.Type(OpenSettings);
        s.Type(Click("OparationGuideSettingButton"), Click("OparationGuideSettingPanel/OperationGuideControlToggle_always"), Click("OparationGuideSettingPanel/OparationGuideOkButton"), "wait 10");
        s.Type(OpenSettings);
        s.Type(Click("WMMSettingsButton"), Click("WallMountModeSettingPanel/SRDWMMtoggle"));
        Assert.Equal("有効", Text(S + "WallMountModeSettingPanel/SRDWMMtxt"));
        s.Type(Click("WallMountModeSettingPanel/WallMountModeOkButton"), "wait 10");
        s.Type(OpenSettings);
        // The usage environment by keys: down from the first mode to the second, on, down past the
        // third to OK.
        s.Type(Click("SRDSettingButton"), Click("SRDSettingPanel/usageEnvButton"), "wait 40");
        s.Type(Keys("downArrow", "enter", "downArrow", "downArrow", "enter"));
        // The crosstalk by keys: the toggle on, down to the slider, three steps right, down to OK.
        s.Type(Click("SRDSettingPanel/crosstalkButton"), "wait 40", "enter", "wait 40", "downArrow", "wait 40", "rightArrow", "wait 10", "rightArrow", "wait 10",
            "rightArrow", "wait 40", "downArrow", "wait 40", "enter", "wait 40");
        s.Type(Click("SRDSettingPanel/realityCreationButton"), "wait 10", reality + "V2_Dropdown", reality + "V2_Dropdown/Dropdown List/Item 2: 2",
            reality + "V2_ButtonRegular (1)", "wait 10");
        s.Type(OpenSettings);
        s.Type(Click("ControlsSettingButton"), Click("ControlsPanel/DpadPanel/rotateXGamepadToggle"), Click("ControlsPanel/KeyboardButton"), Click("ControlsPanel/KeyboardPanel/keyboardPresetDropdown"),
            Click("ControlsPanel/KeyboardPanel/keyboardPresetDropdown/Dropdown List/Item 0: 1"), Click("ControlsPanel/controllerCancelButton"), "wait 10");
        s.Type(OpenSettings);
        s.Type(Click("ControlsSettingButton"));
        Assert.Equal("オフ", Text(S + "ControlsPanel/DpadPanel/rotateXGamepadText"));

        s.Restart();
        s.Type("wait 40");
        s.Type(OpenSettings);
        s.Type(Click("LanguageSettingButton"));
        Assert.Equal("日本語", Text(S + "LanguagePanel/languageDisplayLanguageDropdown/Label"));
        s.Type(Click("ControlsSettingButton"));
        Assert.Equal("2", Text(S + "ControlsPanel/DpadPanel/gamepadPresetDropdown/Label"));
        Assert.Equal("オン", Text(S + "ControlsPanel/DpadPanel/rotateYGamepadText"));
        Assert.Equal("オフ", Text(S + "ControlsPanel/DpadPanel/rotateXGamepadText"));
        s.Type(Click("ControlsPanel/KeyboardButton"));
        Assert.Equal("3", Text(S + "ControlsPanel/KeyboardPanel/keyboardPresetDropdown/Label"));
        Assert.Equal("オン", Text(S + "ControlsPanel/KeyboardPanel/rotateXKeyboardText"));
        s.Type(Click("WMMSettingsButton"));
        Assert.Equal("有効", Text(S + "WallMountModeSettingPanel/SRDWMMtxt"));
        Assert.True(OperationsGuideManager.Instance.opGuideTogglestate);
        s.Type(Click("OparationGuideSettingButton"));
        Assert.True(GameObject.Find(S + "OparationGuideSettingPanel/OperationGuideControlToggle_always").GetComponent<Toggle>().isOn);
        Assert.False(GameObject.Find(S + "OparationGuideSettingPanel/OperationGuideControlToggle_5sec").GetComponent<Toggle>().isOn);
        Assert.True(Under<Toggle>("srdUsageEnvMenu", "Exhibition Mode/Toggle_Radio").isOn);
        Assert.False(Under<Toggle>("srdUsageEnvMenu", "Creation Mode/Toggle_Radio").isOn);
        Assert.True(Under<Toggle>("srdCrosstalkMenu", "TokyoV2_Toggle").isOn);
        Assert.Equal(3f, Under<Slider>("srdCrosstalkMenu", "V2_Slider").value);
        Assert.Equal(3, Object.FindObjectOfType<SRD.Core.SRDManager>().XtalkAdjustParam);
        Assert.Equal(2, Under<TMP_Dropdown>("srdRealityCreationMenu", "V2_Dropdown").value);
        Assert.True(Object.FindObjectOfType<SRD.Core.SRDManager>().IsWallmountMode);
    }

    static readonly string[] Digits1234 = { "digit1", "digit2", "digit3", "digit4" };

    // A passcode is set (a retype that differs is refused with its message), kept across a
    // restart, deleted, and a new one set.
    [Fact]
    public void PasscodeIsSetKeptDeletedAndSetAnew()
    {
        var s = new Session();
        s.Type("wait 40");
        s.Type(OpenSettings);
        // The passcode button by keys: the first tab (Security) open, right into it, down twice.
        s.Type(Keys("enter", "rightArrow", "downArrow", "downArrow", "enter"));
        s.Type(Digits1234);
        s.Type("enter", "wait 20", "digit1", "digit2", "digit3", "digit5", "enter", "wait 3");
        Assert.True(KeylockController.Instance.pwDoNotMatch_Text.activeSelf);
        Assert.Equal("Passcodes do not match. Try again.", KeylockController.Instance.pwDoNotMatch_Text.GetComponent<TMP_Text>().text);
        Assert.Equal(MenuCategory.RETYPENEWPASSWORDMENU, MenuController.Instance.ActiveMenuCategory);
        s.Type(Digits1234);
        s.Type("enter", "wait 30");
        Assert.Equal("Reset Passcode", Text(S + "SecurityPanel/PasswordButton/_passwordButtonText"));

        s.Restart();
        s.Type("wait 40");
        Assert.Equal("1234", PlayerPrefs.GetString("CurrentPassword"));
        s.Type(OpenSettings);
        Assert.Equal("Reset Passcode", Text(S + "SecurityPanel/PasswordButton/_passwordButtonText"));
        // Back, left of Reset by keys, keeps the passcode.
        s.Type(Click("SecurityPanel/PasswordButton"), "wait 20", "leftArrow", "wait 20", "enter", "wait 20");
        Assert.Equal("1234", PlayerPrefs.GetString("CurrentPassword"));
        s.Type(Click("SecurityPanel/PasswordButton"), "wait 20", "enter", "wait 20");
        Assert.Equal("", PlayerPrefs.GetString("CurrentPassword"));
        Assert.Equal("Set Passcode", Text(S + "SecurityPanel/PasswordButton/_passwordButtonText"));
        // With a pad, back on two frames in a row after one digit clears it without an exception; a later back leaves to the settings.
        int exceptions = 0;
        Application.logMessageReceived += (text, trace, type) => exceptions += type == LogType.Exception ? 1 : 0;
        s.Type(Click("SecurityPanel/PasswordButton"), "wait 20", "connect xbox", "dpad/up", "wait 10", "buttonEast", "buttonEast", "wait 20");
        Assert.Equal((0, MenuCategory.NEWPASSWORDMENU, ""), (exceptions, MenuController.Instance.ActiveMenuCategory, KeylockController.Instance.new_passwordInputField.GetComponent<PasscodeInputFieldHandler>().text));
        s.Type("buttonEast", "wait 20");
        Assert.Equal((0, MenuCategory.SETTINGSMENU), (exceptions, MenuController.Instance.ActiveMenuCategory));
        // The delete returns to the settings screen, open on its first tab.
        s.Type(Click("SecurityPanel/PasswordButton"), "wait 20", "digit5", "digit6", "digit7", "digit8", "enter", "wait 20", "digit5", "digit6", "digit7", "digit8", "enter", "wait 30");
        Assert.Equal("5678", SettingsPanelController.settings.security.password);
    }

    // With a passcode set, the options button in demo play asks for it (MenuController.cs, the
    // DEMOPLAY case): a wrong one is refused and the screen stays; the right one opens the options.
    [Fact]
    public void AWrongPasscodeIsRefusedAtTheDemoOptions()
    {
        var s = new Session();
        s.Type("wait 40");
        s.Type(OpenSettings);
        s.Type(Click("SecurityPanel/PasswordButton"), "wait 20");
        s.Type(Digits1234);
        s.Type("enter", "wait 20");
        s.Type(Digits1234);
        s.Type("enter", "wait 30");
        s.Restart();
        s.Type("wait 40", "f1", "wait 40", "rightArrow", "wait 20", "rightArrow", "wait 20", "enter", "wait 60");
        s.Type("click MenuController/DemoMode/Panel/DemoSetList/Content/Demo Sample/Thumbnail", "enter", "wait 60");
        Assert.Equal(MenuCategory.DEMOPLAY, MenuController.Instance.ActiveMenuCategory);
        s.Type("tab", "wait 20", "digit9", "digit8", "digit7", "digit6", "wait 2");
        Assert.True(KeylockController.Instance._wrongPasswordText.activeSelf);
        Assert.Equal(MenuCategory.PASSWORDMENU, MenuController.Instance.ActiveMenuCategory);
        Assert.Equal("", KeylockController.Instance.current_passwordInputField.GetComponent<PasscodeInputFieldHandler>().text);
        s.Type(Digits1234);
        s.Type("wait 30");
        Assert.Equal(MenuCategory.DEMOPLAYOPTIONSMENU, MenuController.Instance.ActiveMenuCategory);
    }

    static string[] Subtitles(string rows) => GameObject.Find("SettingsPanelController/KeyConfig/" + rows).GetComponentsInChildren<KeyConfigItemData>().Select(d => d._subtitleText.text).ToArray();

    static string[] GuideItems() =>
        OperationsGuideManager.Instance.transform.Find("MenuItemPrefab/Panel").GetComponentsInChildren<TMP_Text>().Select(t => t.transform.parent.name + ":" + t.text).ToArray();

    // The key config and the operation guide show the keys of the active preset, for the
    // keyboard and for the gamepad in use.
    [Fact]
    public void KeyConfigAndGuideShowTheActiveDeviceAndPreset()
    {
        var s = new Session();
        s.Type("wait 40", "f1", "wait 30");
        Assert.Equal(new[] { "W A S D E Q", "I K J L O U", "Enter", "Esc" }, Subtitles("KeyboardRows"));
        Assert.Equal(new[] { "Enter:Select", "Move:Move model", "Esc:Back" }, GuideItems());
        s.Type("f1", "wait 30", "connect switch", "rightShoulder", "wait 10", "f1", "wait 30");
        Assert.Equal(new[] { "Left stick", "Right stick", "B button", "A button" }, Subtitles("ControllerRows"));
        Assert.Equal(new[] { "SWITCH_B:Select", "Move:Move model", "SWITCH_A:Back" }, GuideItems());
        s.Type("f1", "wait 30");
        s.Type(OpenSettings);
        s.Type(Click("ControlsSettingButton"), Click("ControlsPanel/DpadPanel/gamepadPresetDropdown"), Click("ControlsPanel/DpadPanel/gamepadPresetDropdown/Dropdown List/Item 1: 2"), "wait 2");
        Assert.Equal(new[] { "Right stick", "Left stick", "B button", "A button" }, Subtitles("ControllerRows"));
    }

    // The manual shows the chosen language's PDF, kept, and pages through it.
    [Fact]
    public void ManualShowsTheChosenLanguageAndPages()
    {
        string languages = "click MenuController/ManualMenu/LanguageSelectionPanel/";
        string[] openManual = { "f1", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "rightArrow", "wait 30", "enter", "wait 30" };
        var s = new Session();
        s.Type("wait 40");
        s.Type(openManual);
        s.Type(languages + "4_Japanese", languages + "SubmitButton", "wait 10");
        var viewer = Object.FindObjectOfType<PDFViewer>(true);
        Assert.Equal("Manual_ja.pdf", viewer.FileName);
        Assert.Equal(3, viewer.PageCount);
        s.Type("pageDown", "wait 2", "pageDown", "wait 2", "pageDown", "wait 2", "pageUp", "wait 2");
        Assert.Equal(1, viewer.CurrentPageIndex);

        s.Restart();
        s.Type("wait 40");
        s.Type(openManual);
        Assert.Equal("Manual_ja.pdf", Object.FindObjectOfType<PDFViewer>(true).FileName);
        Assert.True(GameObject.Find("MenuController/ManualMenu/LanguageSelectionPanel/4_Japanese").GetComponent<Toggle>().isOn);
    }

    // F7 shows the frame counter and writes the log, its header then one entry per
    // message, until F7 again.
    [Fact]
    public void F7ShowsTheFrameCounterAndWritesTheLog()
    {
        var s = new Session();
        s.Type("wait 40", "f7", "wait 2");
        var fps = GameObject.Find("DebugLogExporter/FPS");
        Assert.True(fps.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("FPS 60.0", fps.GetComponent<TextMesh>().text);
        int messages = 0;
        Application.LogCallback count = (text, trace, type) => messages++;
        Application.logMessageReceived += count;
        s.Type("enter", "wait 30");
        Application.logMessageReceived -= count;
        s.Type("f7", "wait 2", "escape", "wait 30");
        string log = File.ReadAllText(Path.Combine(s.PersistentPath, "DebugLog", "SRDPlayerLog.txt"));
        Assert.StartsWith("\n================\nSDK Version\n0.0.0\n", log);
        Assert.True(messages > 0);
        Assert.Equal(messages, Regex.Matches(log, "\nPlayer Active Category\n").Count);
        Assert.Contains("FPS 60.0\n\nPlayer Active Category\nSINGLEVIEW", log);
    }
}
