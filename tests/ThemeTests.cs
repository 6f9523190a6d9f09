/*
 * Drives the player through scripted key presses, clicks and waits on a Session, then checks the
 * scene, the menu controller's category and the saved userTheme_HDRP.json. Each test starts a
 * fresh Session, changes settings through the menus, calls Restart, reopens the first model and
 * asserts that the choices survived. The shared step arrays and the Options builder produce the
 * key sequences. Small lookup helpers find sliders, lights, the exposure override and surface
 * textures by scene path, so those strings must match the scene hierarchy exactly.
 */
using System.IO;
using System.Linq;
using SRDPlayer.Theme;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;
using Xunit;

[Collection("Host")]
public class ThemeTests
{
    // Single view of the grid's first model, then options row 5: the lighting home menu.
    static readonly string[] OpenFirstModel = { "wait 40", "enter", "wait 80" };
    /// <summary>
    /// Options is a static method, so this initializer can call it safely while the static fields
    /// are being set up.
    /// </summary>
    static readonly string[] LightingHome = Options(5);
    const string Click = "click MenuController/";
    /// <summary>
    /// Both constants are built at compile time; Home prefixes every click on a lighting home panel
    /// control.
    /// </summary>
    const string Home = Click + "LightingHomeMenu/Panel/";

    /// <summary>
    /// Builds the key sequence that opens the options list with tab, presses downArrow once per row
    /// and confirms with enter. For example, Options(2) gives eight steps: tab, wait 30, downArrow,
    /// wait 10, downArrow, wait 10, enter, wait 80. Options(0) confirms the first row.
    /// </summary>
    static string[] Options(int downs)
    {
        var lines = new System.Collections.Generic.List<string> { "tab", "wait 30" };
        for (int i = 0; i < downs; i++)
        {
            lines.Add("downArrow");
            lines.Add("wait 10");
        }
        lines.Add("enter");
        lines.Add("wait 80");
        return lines.ToArray();
    }

    static string ActiveTheme()
    {
        // Single throws unless exactly one ThemeObjects child is active, so every caller also
        // checks that only one theme is shown.
        return GameObject.Find("ThemeObjects").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf).name;
    }

    static UserTheme SavedThemes(Session s)
    {
        // Reads the file back from the session's persistent path, so the assertions check what was
        // written to disk and not only the scene.
        return JsonUtility.FromJson<UserTheme>(File.ReadAllText(Path.Combine(s.PersistentPath, "userTheme_HDRP.json")));
    }

    // A theme for one model and another for a second model, by keys; Escape cancels a
    // choice; both kept.
    [Fact]
    public void ThemesChosenPerModelAreAppliedAndKept()
    {
        var s = new Session();
        s.Type(OpenFirstModel);
        s.Type(LightingHome);
        Assert.Equal(MenuCategory.LIGHTHOMEMENU, Singleton<MenuController>.Instance.ActiveMenuCategory);
        // Checks the theme list entry label before any arrow keys move the selection.
        Assert.Equal("Studio", GameObject.Find("MenuController/LightingHomeMenu/Panel/ThemeList/Content/Studio 2/Text").GetComponent<TMPro.TMP_Text>().text);
        // After the final enter the menu closes, which the SINGLEVIEW check below confirms.
        s.Type("rightArrow", "wait 10", "enter", "wait 10", "downArrow", "wait 10", "downArrow", "wait 10", "rightArrow", "wait 10", "enter", "wait 60");
        Assert.Equal(MenuCategory.SINGLEVIEW, Singleton<MenuController>.Instance.ActiveMenuCategory);
        Assert.Equal("Studio(Clone)", ActiveTheme());

        // Escape leaves the first model, rightArrow moves to the second in the grid, and enter
        // opens it in single view.
        s.Type("escape", "wait 100", "rightArrow", "wait 20", "enter", "wait 100");
        Assert.Equal("Gallery(Clone)", ActiveTheme());
        s.Type(LightingHome);
        s.Type("rightArrow", "wait 10", "rightArrow", "wait 10", "enter", "wait 10", "downArrow", "wait 10", "downArrow", "wait 10", "enter", "wait 60");
        Assert.Equal("Custom(Clone)", ActiveTheme());
        s.Type(LightingHome);
        // Enter on the third choice previews Gallery. The escape that follows must drop that
        // choice and bring back Custom.
        s.Type("leftArrow", "wait 10", "leftArrow", "wait 10", "enter", "wait 40");
        Assert.Equal("Gallery(Clone)", ActiveTheme());
        s.Type("escape", "wait 60");
        Assert.Equal(MenuCategory.SINGLEVIEW, Singleton<MenuController>.Instance.ActiveMenuCategory);
        Assert.Equal("Custom(Clone)", ActiveTheme());

        s.Restart();
        s.Type(OpenFirstModel);
        Assert.Equal("Studio(Clone)", ActiveTheme());
        s.Type("escape", "wait 100", "rightArrow", "wait 20", "enter", "wait 100");
        Assert.Equal("Custom(Clone)", ActiveTheme());
        // The saved file holds one entry per model in grid order, with the indices this test
        // expects.
        Assert.Equal(new[] { 1, 2 }, SavedThemes(s).models.Select(m => m.activeThemeIndex));
    }

    // Exposure (auto, manual), environment, and a light's on/off, temperature, colour,
    // intensity and angle reach the volume and the lights, are saved and kept.
    [Fact]
    public void LightingReachesTheVolumeAndTheLightsAndIsKept()
    {
        var s = new Session();
        s.Type(OpenFirstModel);
        s.Type(LightingHome);
        const string Settings = Click + "LightingAdjustMenu/Panel/";
        // Each click step is followed by a wait so that the next menu is built before its controls
        // are clicked.
        s.Type(Home + "LightSettingsButton", "wait 60");
        s.Type(Settings + "EnvironmentDropdown", "wait 2", Settings + "EnvironmentDropdown/Dropdown List/Item 1: Night", "wait 5");
        s.Type(Settings + "ExposureDropdown", "wait 2", Settings + "ExposureDropdown/Dropdown List/Item 0: Auto", "wait 5");
        // The Auto item must map to AutomaticHistogram on the volume's Exposure override, which
        // the helper below reads.
        Assert.Equal(ExposureMode.AutomaticHistogram, Exposure().mode.value);
        s.Type(Settings + "ExposureDropdown", "wait 2", Settings + "ExposureDropdown/Dropdown List/Item 1: Manual_Ex", "wait 5");
        s.Type(Settings + "ExposureEditButton", "wait 60");
        // Setting Slider.value from code fires onValueChanged just as dragging does; the short
        // wait lets the label refresh to 7EV.
        Slider("ManualExposureMenu/Panel/ExposureSlider").value = 7f;
        s.Type("wait 2");
        Assert.Equal("7EV", GameObject.Find("MenuController/ManualExposureMenu/Panel/Exposure_Current_Value").GetComponent<TMPro.TMP_Text>().text);
        s.Type(Click + "ManualExposureMenu/Panel/OkButton", "wait 60");

        const string Sources = Click + "LightSourceMenu/Panel/";
        const string Detail = Click + "LightDetailMenu/Panel/";
        s.Type(Settings + "LightSourceEditButton", "wait 60");
        // Turns Spotlight 2 off, which is later checked as a disabled Light, and opens the detail
        // menu for Spotlight 1.
        s.Type(Sources + "Spotlight 2/_Toggle", "wait 3", Sources + "Spotlight 1/EditButton", "wait 60");
        Assert.Equal(MenuCategory.LIGHTDETAILADJUSTMENTMENU, Singleton<MenuController>.Instance.ActiveMenuCategory);
        s.Type(Detail + "colorTemperatureButton", "wait 60");
        Slider("ColorTemperatureMenu/Panel/TemperatureSlider").value = 10f;
        s.Type(Click + "ColorTemperatureMenu/Panel/OkButton", "wait 60", Detail + "colorButton", "wait 60");
        Slider("ColorMenu/Panel/greenSlider").value = 0.5f;
        s.Type(Click + "ColorMenu/Panel/OkButton", "wait 60", Detail + "intensityButton", "wait 60");
        // Holding rightArrow for a fixed wait raises the intensity. The saved strength and the
        // light's intensity are both expected to end at 1000.
        s.Type("hold rightArrow", "wait 60", "release rightArrow", "wait 2");
        s.Type(Click + "IntensityMenu/Panel/OkButton", "wait 60", Detail + "angleButton", "wait 60");
        Slider("AngleMenu/Panel/AngleSlider").value = 60f;
        // The OK buttons are pressed from the innermost menu outward, unwinding every menu back to
        // the lighting settings.
        s.Type(Click + "AngleMenu/Panel/OkButton", "wait 60", Detail + "OkButton", "wait 60", Sources + "OkButton", "wait 60");
        s.Type(Settings + "OkButton", "wait 60", Home + "OkButton", "wait 60");

        s.Restart();
        s.Type(OpenFirstModel);
        // Gives the reopened model extra time before the volume and lights are read.
        s.Type("wait 200");
        Assert.Equal("Night", GameObject.Find("ThemeObjects/Gallery(Clone)/Volume").GetComponent<Volume>().profile.name);
        Assert.Equal(ExposureMode.Fixed, Exposure().mode.value);
        Assert.Equal(7f, Exposure().fixedExposure.value);
        Light spot = Light("Spotlight 1");
        Assert.Equal(4500f, spot.colorTemperature);
        // Only the green channel should differ after the green slider is set to 0.5.
        Assert.Equal(new Color(1f, 0.5f, 1f, 1f), spot.color);
        Assert.Equal(60f, spot.spotAngle);
        Assert.Equal(1000f, SavedThemes(s).models[0].themes[0].lightSettings[0].strength);
        // The last argument compares the two values to one decimal place.
        Assert.Equal(1000f, spot.GetComponent<HDAdditionalLightData>().intensity, 1);
        // The toggle on Spotlight 2 must survive the restart, while the untouched Pointlight 1
        // stays on.
        Assert.False(Light("Spotlight 2").enabled);
        Assert.True(Light("Pointlight 1").enabled);
    }

    // Wall and floor chosen from two PNGs of the user's, listed and applied (Cancel in the
    // browser goes back to the picker or the panel menu); the information panel's PNG and its
    // on/off; all kept.
    [Fact]
    public void UserPicturesOnWallFloorAndInformationPanelAreKept()
    {
        var s = new Session();
        // The folder sits next to the persistent path, not inside it, and is typed into the file
        // browser by Pick.
        string pictures = s.PersistentPath + "-pictures";
        Directory.CreateDirectory(pictures);
        foreach ((string name, int size) in new[] { ("brick.png", 3), ("tile.png", 5), ("info.png", 7) })
        {
            // Each picture is a blank square of a different size, so its width (3, 5 or 7) shows
            // which surface received which file.
            File.WriteAllBytes(Path.Combine(pictures, name), new Texture2D(size, size).EncodeToPNG());
        }
        const string Background = Click + "TwoSurfaceMenu/Panel/";
        s.Type(OpenFirstModel);
        s.Type(LightingHome);
        // Selects the Custom entry and opens the background settings; rightArrow must then leave
        // focus on FloorSelectButton.
        s.Type(Home + "ThemeList/Content/Custom 3", "wait 5", Home + "BackgroundSettingsButton", "wait 60", "rightArrow", "wait 40");
        Assert.Equal("FloorSelectButton", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
        s.Type(Background + "WallSelectButton", "wait 60", Click + "WallSelectMenu/Panel/WallList/Content/WallAddPng", "wait 30");
        s.Type("click FileBrowser/CancelButton", "wait 60");
        // Cancelling the browser must return to wall selection with the picker flag cleared.
        Assert.Equal((MenuCategory.TWOSURFACE_WALL_SELECT, false), (Singleton<MenuController>.Instance.ActiveMenuCategory, Singleton<PNGFileBrowser>.Instance.pngBool));
        s.Type(Click + "WallSelectMenu/Panel/WallList/Content/WallAddPng", "wait 30");
        s.Type(Pick(pictures, "brick.png"));
        // From the newly listed picture, downArrow must move focus to the wall menu's OK button.
        s.Type("downArrow", "wait 20");
        Assert.Same(GameObject.Find("MenuController/WallSelectMenu/Panel/OkButton"), UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
        // A picture picked then cancelled in the picker leaves the built-in wall undeletable: Delete and its prompt do nothing.
        int exceptions = 0;
        // Counts only LogType.Exception messages; the handler is removed right after the delete
        // steps so later logs are not counted.
        Application.LogCallback log = (text, trace, type) => exceptions += type == LogType.Exception ? 1 : 0;
        Application.logMessageReceived += log;
        s.Type(Click + "WallSelectMenu/Panel/WallList/Content/brick.png 3", "wait 5", Click + "WallSelectMenu/Panel/CancelButton", "wait 60", Background + "WallSelectButton", "wait 60");
        s.Type(Click + "WallSelectMenu/Panel/DeleteButton", "wait 30", Click + "WallDeleteMenu/Panel/DeleteButton", "wait 60");
        Application.logMessageReceived -= log;
        // After the delete attempt the menu, the exception count and the listed brick entry must
        // all be unchanged.
        Assert.Equal((MenuCategory.TWOSURFACE_WALL_SELECT, 0, true), (Singleton<MenuController>.Instance.ActiveMenuCategory, exceptions, GameObject.Find("MenuController/WallSelectMenu/Panel/WallList/Content/brick.png 3") != null));
        s.Type(Click + "WallSelectMenu/Panel/WallList/Content/brick.png 3", "wait 5", Click + "WallSelectMenu/Panel/OkButton", "wait 60");
        s.Type(Background + "FloorSelectButton", "wait 60", Click + "FloorSelectMenu/Panel/FloorList/Content/FloorAddPng", "wait 30");
        s.Type(Pick(pictures, "tile.png"));
        s.Type(Click + "FloorSelectMenu/Panel/FloorList/Content/tile.png 3", "wait 5", Click + "FloorSelectMenu/Panel/OkButton", "wait 60");
        // The panel labels show the file names without their .png extension.
        Assert.Equal("brick", GameObject.Find("MenuController/TwoSurfaceMenu/Panel/WallFileName").GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("tile", GameObject.Find("MenuController/TwoSurfaceMenu/Panel/FloorFileName").GetComponent<TMPro.TMP_Text>().text);
        s.Type(Background + "OkButton", "wait 60", Home + "OkButton", "wait 60");

        // Options row 9 opens the information panel menu, as the CurrentMenu check after the
        // cancel confirms.
        s.Type(Options(9));
        s.Type(Click + "InfomationPanelMenu/Panel/SelectPngButton", "wait 30", "click FileBrowser/CancelButton", "wait 60");
        Assert.Same(Singleton<MenuController>.Instance.infomationPanel, Singleton<MenuController>.Instance.CurrentMenu);
        s.Type(Click + "InfomationPanelMenu/Panel/SelectPngButton", "wait 30");
        s.Type(Pick(pictures, "info.png"));
        // Turns the panel on; after the restart the panel object must be active.
        s.Type(Click + "InfomationPanelMenu/Panel/EnableToggle", "wait 5", Click + "InfomationPanelMenu/Panel/OkButton", "wait 60");

        s.Restart();
        s.Type(OpenFirstModel);
        Assert.Equal(3, Picture("ThemeObjects/Custom(Clone)/Wall/WallUserPNG(Clone)").width);
        Assert.Equal(5, Picture("ThemeObjects/Custom(Clone)/Floor/FloorUserPNG(Clone)").width);
        // User pictures are appended after the two built-in entries in each list.
        Assert.Equal(new[] { "Concrete", "Nothing", "brick" }, Singleton<TwoSurfaceThemes>.Instance.walls.Select(w => w.name));
        Assert.Equal(new[] { "Wood", "Nothing", "tile" }, Singleton<TwoSurfaceThemes>.Instance.floors.Select(f => f.name));
        GameObject panel = Singleton<ThemeController>.Instance.GetImhObject();
        Assert.True(panel.activeSelf);
        // A width of 7 identifies info.png as the panel's background texture.
        Assert.Equal(7, ((Texture2D)panel.GetComponent<MeshRenderer>().material.GetTexture("_BackGround")).width);
    }

    // The file browser: the folder typed in its path field, the file name in its name field, Load.
    static string[] Pick(string folder, string file)
    {
        return new[]
        {
            "click FileBrowser/Path", "type " + folder, "wait 2", "click FileBrowser/Filename", "type " + file, "wait 2",
            "click FileBrowser/SubmitButton", "wait 30",
        };
    }

    /// <summary>
    /// Fails the test if the surface is hidden before its texture is read.
    /// </summary>
    static Texture2D Picture(string path)
    {
        GameObject surface = GameObject.Find(path);
        Assert.True(surface.activeSelf);
        return (Texture2D)surface.GetComponent<MeshRenderer>().material.GetTexture("_BackGround");
    }

    static Slider Slider(string path)
    {
        return GameObject.Find("MenuController/" + path).GetComponent<Slider>();
    }

    static Light Light(string name)
    {
        // Lights are looked up under the Gallery theme object, the theme the lighting test edits.
        return GameObject.Find("ThemeObjects/Gallery(Clone)/" + name).GetComponent<Light>();
    }

    static Exposure Exposure()
    {
        // If the profile has no Exposure override, TryGet leaves the value null and the callers'
        // .mode access throws.
        GameObject.Find("ThemeObjects/Gallery(Clone)/Volume").GetComponent<Volume>().profile.TryGet(out Exposure exposure);
        return exposure;
    }
}
