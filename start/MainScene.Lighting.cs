/*
 * Builds the lighting part of the main scene in code, starting from the lighting home menu and the
 * information panel and then handing on to the background and light-screen builders. Each step
 * creates a control under a panel, places it, and stores it in a named field of a controller found
 * in the scene or added to a menu's object. It then reads that field back with Get to make the
 * control its menu's first selection, so every Set must come before the Get that reads it. Shared
 * helpers at the end place controls, make sliders and dropdowns, and add OK and Cancel pairs.
 */
using SRDPlayer.Theme;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Start.SceneKit;

namespace Start
{
    // Lighting's part of the main scene: the lighting home menu's buttons (the theme list is built
    // with the themes), the information panel menu, the background menus' controls, and the
    // lighting screens, each a Menu of the category the code switches to, its controller on the
    // menu and the labels it finds by name on the menu's panel.
    public static partial class MainScene
    {
        static void BuildLighting()
        {
            var menus = Find<MenuController>();
            Menu home = menus.m_LightingHomeMenu;
            var ui = home.GetComponent<ThemeUIController>();
            Transform homePanel = home.m_Panel.transform;
            // Lifts the theme list to y 200, above the two rows of buttons at y 100 and -100 in
            // columns x 0 and 240.
            homePanel.Find("ThemeList").localPosition = new Vector3(0f, 200f, 0f);
            Set(ui, "m_lightSettingsButton", Control<Button>("LightSettingsButton", homePanel, 0f, 100f));
            Set(ui, "m_backgroundSettingsButton", Control<Button>("BackgroundSettingsButton", homePanel, 240f, 100f));
            Set(ui, "m_cancelButton", Control<Button>("CancelButton", homePanel, 0f, -100f));
            Set(ui, "m_okButton", Control<Button>("OkButton", homePanel, 240f, -100f));
            // Reads back the OK button just stored through Set, so this line must stay after the
            // Set that fills m_okButton.
            FirstSelected(home, (Selectable)Get(ui, "m_okButton"));

            // The information panel: its picture (or the no-image text), the file name, the on/off
            // toggle and the buttons; the same menu for MenuController and the theme UI.
            Menu info = NewMenu("InfomationPanelMenu", MenuCategory.NULL);
            // Layout of this panel: the icon at the top (y 300), the picture and Delete buttons at
            // y 100, the toggle under the picture button at y -100, and Cancel and OK at y -300.
            Transform infoPanel = info.m_Panel.transform;
            menus.infomationPanel = info;
            Set(ui, "m_setInfomationPanelMenu", info);
            Set(ui, "m_infomationPanelIcon", Control<Image>("Icon", infoPanel, 0f, 300f));
            // m_noImageText takes the label's GameObject, whereas m_infomationPanelFileName takes
            // the TextMeshProUGUI component itself.
            Set(ui, "m_noImageText", Add<TextMeshProUGUI>("NoImageText", infoPanel).gameObject);
            Set(ui, "m_infomationPanelFileName", Add<TextMeshProUGUI>("FileName", infoPanel));
            Set(ui, "m_imfomationPanelButton", Control<Button>("SelectPngButton", infoPanel, -200f, 100f));
            Set(ui, "m_infomationPanelDeleteButton", Control<Button>("DeleteButton", infoPanel, 200f, 100f));
            Set(ui, "m_imfomationPanelEnableToggle", Control<Toggle>("EnableToggle", infoPanel, -200f, -100f));
            Set(ui, "m_infomationPanelCancelButton", Control<Button>("CancelButton", infoPanel, -200f, -300f));
            Set(ui, "m_infomationPanelOkButton", Control<Button>("OkButton", infoPanel, 200f, -300f));
            FirstSelected(info, (Selectable)Get(ui, "m_imfomationPanelButton"));

            // BuildLightScreens also stores the settings controller and the settings panel back on
            // this same ThemeUIController.
            BuildBackgroundControls(ui);
            BuildLightScreens(menus, ui);
        }

        // The background menu (wall and floor with their pictures and names), the wall and floor
        // pickers with their OK, Cancel and Delete, and the delete prompts under the pickers.
        static void BuildBackgroundControls(ThemeUIController ui)
        {
            // The controller and its Menu share one GameObject, so GetComponent finds the menu
            // that owns the panel.
            var surfaceUi = Find<ThemeUI2SurfaceController>();
            Menu twoSurface = surfaceUi.GetComponent<Menu>();
            Transform panel = twoSurface.m_Panel.transform;
            Set(surfaceUi, "m_wallIcon", Control<Image>("WallIcon", panel, -200f, 200f));
            Set(surfaceUi, "m_floorIcon", Control<Image>("FloorIcon", panel, 200f, 200f));
            // The two file-name labels go through Localized before they are stored. The wall and
            // floor icons and buttons mirror each other at x -200 and 200.
            Set(surfaceUi, "m_wallFileName", Localized(Add<TextMeshProUGUI>("WallFileName", panel)));
            Set(surfaceUi, "m_floorFileName", Localized(Add<TextMeshProUGUI>("FloorFileName", panel)));
            Set(surfaceUi, "m_wallSelectButton", Control<Button>("WallSelectButton", panel, -200f, 0f));
            Set(surfaceUi, "m_floorSelectButton", Control<Button>("FloorSelectButton", panel, 200f, 0f));
            Set(surfaceUi, "m_cancelButton", Control<Button>("CancelButton", panel, -200f, -300f));
            Set(surfaceUi, "m_okButton", Control<Button>("OkButton", panel, 200f, -300f));
            FirstSelected(twoSurface, (Selectable)Get(surfaceUi, "m_wallSelectButton"));

            // Both pickers are built by the same code, with field names composed from the side.
            // For "wall" it reads m_wallSelectMenu and m_wallDeleteMenu and fills
            // m_wallDeleteButton, m_wallCancelButton, m_wallOkButton, m_wallDecideCancel and
            // m_wallDecideDelete. Both menus must already be assigned on the controller, since Get
            // reads them here.
            foreach (string side in new[] { "wall", "floor" })
            {
                var select = (Menu)Get(surfaceUi, "m_" + side + "SelectMenu");
                var delete = (Menu)Get(surfaceUi, "m_" + side + "DeleteMenu");
                Transform selectPanel = select.m_Panel.transform;
                // Only the list object's name differs by side (WallList or FloorList), and it must
                // already exist under the picker's panel. It is lifted to y 200, above Delete at
                // -150.
                selectPanel.Find(side == "wall" ? "WallList" : "FloorList").localPosition = new Vector3(0f, 200f, 0f);
                Set(surfaceUi, "m_" + side + "DeleteButton", Control<Button>("DeleteButton", selectPanel, 0f, -150f));
                Set(surfaceUi, "m_" + side + "CancelButton", Control<Button>("CancelButton", selectPanel, -200f, -300f));
                Set(surfaceUi, "m_" + side + "OkButton", Control<Button>("OkButton", selectPanel, 200f, -300f));
                FirstSelected(select, (Selectable)Get(surfaceUi, "m_" + side + "OkButton"));
                // The delete prompt is set as the picker's child menu, with
                // m_CloseOnChildActivation switched on.
                select.m_ChildMenu = delete;
                select.m_CloseOnChildActivation = true;
                Set(surfaceUi, "m_" + side + "DecideCancel", Control<Button>("CancelButton", delete.m_Panel.transform, -200f, -300f));
                Set(surfaceUi, "m_" + side + "DecideDelete", Control<Button>("DeleteButton", delete.m_Panel.transform, 200f, -300f));
                // The prompt's first selection is its Cancel button on the left (x -200), not
                // Delete on the right.
                FirstSelected(delete, (Selectable)Get(surfaceUi, "m_" + side + "DecideCancel"));
            }
        }

        // The lighting screens: settings (exposure, environment), manual exposure, light sources
        // (a row a light, built by LightDataManager on its own menu), a light's details, and the
        // four edit screens of a light.
        static void BuildLightScreens(MenuController menus, ThemeUIController ui)
        {
            // The settings menu already exists on MenuController, and the seven others are created
            // here. Manual exposure and the four edit screens share the LIGHTUIADJUSTMENTMENU
            // category, while the source list and the detail screen each have their own.
            Menu settings = menus.m_LightingAdjustMenu;
            Menu exposure = NewMenu("ManualExposureMenu", MenuCategory.LIGHTUIADJUSTMENTMENU);
            Menu sources = NewMenu("LightSourceMenu", MenuCategory.LIGHTSOURCEADJUSTMENTMENU);
            Menu detail = NewMenu("LightDetailMenu", MenuCategory.LIGHTDETAILADJUSTMENTMENU);
            Menu temperature = NewMenu("ColorTemperatureMenu", MenuCategory.LIGHTUIADJUSTMENTMENU);
            Menu color = NewMenu("ColorMenu", MenuCategory.LIGHTUIADJUSTMENTMENU);
            Menu intensity = NewMenu("IntensityMenu", MenuCategory.LIGHTUIADJUSTMENTMENU);
            Menu angle = NewMenu("AngleMenu", MenuCategory.LIGHTUIADJUSTMENTMENU);

            // The settings controller is added here and given the panels of settings, manual
            // exposure and light sources, plus the home menu.
            var v2 = settings.gameObject.AddComponent<ThemeLightV2Controller>();
            Transform panel = settings.m_Panel.transform;
            Set(v2, "m_Panel", settings.m_Panel);
            Set(v2, "m_ManualExposurePanel", exposure.m_Panel);
            Set(v2, "m_LightSourcePanel", sources.m_Panel);
            // The exposure dropdown is at (0, 300) with its edit button to the right at (300,
            // 300); the environment dropdown and the light-source edit button sit below at y 200
            // and 100.
            Set(v2, "m_exposureDropdown", LightDropdown("ExposureDropdown", panel, 0f, 300f));
            Set(v2, "m_exposureEditButton", Control<Button>("ExposureEditButton", panel, 300f, 300f));
            Set(v2, "m_skyboxDropdown", LightDropdown("EnvironmentDropdown", panel, 0f, 200f));
            Set(v2, "m_LightsourceEditButton", Control<Button>("LightSourceEditButton", panel, 0f, 100f));
            OkCancel(v2, panel);
            Set(v2, "m_lightHomeMenu", menus.m_LightingHomeMenu);
            FirstSelected(settings, (Selectable)Get(v2, "m_exposureDropdown"));
            // The theme UI receives this same controller and the settings panel through its own
            // fields.
            Set(ui, "themeLightV2Controller", v2);
            Set(ui, "m_LightSettingsPanel", settings.m_Panel);

            var manual = exposure.gameObject.AddComponent<ThemeManualExposureController>();
            panel = exposure.m_Panel.transform;
            Set(manual, "m_Panel", exposure.m_Panel);
            Set(manual, "m_LightSettingsPanel", settings.m_Panel);
            // The slider's minimum stays at its default of 0, so exposure runs over the whole
            // numbers 0 to 20.
            Set(manual, "m_exposureSlider", LightSlider("ExposureSlider", panel, 100f, 20f, true));
            // The current-value label is added to the panel but not stored in any field.
            Add<TextMeshProUGUI>("Exposure_Current_Value", panel);
            OkCancel(manual, panel);
            FirstSelected(exposure, (Selectable)Get(manual, "m_exposureSlider"));

            // A row a light: its name, its on/off toggle and its edit button, which names the
            // light it edits by the row's name (LightSorceUINotificationController).
            var source = sources.gameObject.AddComponent<ThemeLightSourceController>();
            var lightData = sources.gameObject.AddComponent<LightDataManager>();
            // The panel is moved to y 600, which shifts every control on it: OK at local y -800
            // ends at -200 relative to the menu, and Preview at -700 ends at -100.
            panel = sources.m_Panel.transform;
            // The rows stack downwards from the top of the screen.
            panel.localPosition = new Vector3(0f, 600f, 0f);
            // The row is created under the menu's object, beside the panel rather than on it, and
            // is given to LightDataManager as m_lightButtonManagerTemp.
            GameObject row = UiGo("LightButton", sources.transform, false);
            var notify = row.AddComponent<LightSorceUINotificationController>();
            Localized(Add<TextMeshProUGUI>("Label", row.transform));
            // The toggle sits left of the label at x -100 and the edit button right of it at x
            // 100, each with its own Highlight child.
            UiGo("Highlight", Control<Toggle>("_Toggle", row.transform, -100f, 0f).transform, false);
            var edit = Control<Button>("EditButton", row.transform, 100f, 0f);
            UiGo("Highlight", edit.transform, false);
            // The edit button's click calls SetSelectedLightManagerName on this row's own
            // LightSorceUINotificationController.
            edit.onClick.AddListener(notify.SetSelectedLightManagerName);
            Set(lightData, "m_lightButtonManagerTemp", row);
            Set(source, "m_Panel", sources.m_Panel);
            Set(source, "m_LightSettingsPanel", settings.m_Panel);
            Set(source, "m_LightDetailSettingsPanel", detail.m_Panel);
            // This button is created under the menu's object outside the panel, switched off at
            // once, and still handed to the controller's m_spotTopLightAdjustbutton.
            Button unused = Button("SpotTopLightAdjustButton", sources.transform);
            unused.gameObject.SetActive(false);
            Set(source, "m_spotTopLightAdjustbutton", unused);
            Set(source, "m_previewButton", Control<Button>("PreviewButton", panel, 0f, -700f));
            Set(source, "m_okButton", Control<Button>("OkButton", panel, 200f, -800f));
            Set(source, "m_cancelButton", Control<Button>("CancelButton", panel, -200f, -800f));
            Set(source, "m_lightPreviewMenu", menus.m_LightingPreviewMenu);
            // The mini map is made under the menu's object, beside the panel, and stored on the
            // source controller.
            Set(source, "m_miniMap", BuildMiniMap(sources.transform));
            FirstSelected(sources, (Selectable)Get(source, "m_okButton"));

            var details = detail.gameObject.AddComponent<ThemeLightDetailSettingsController>();
            panel = detail.m_Panel.transform;
            Set(details, "m_Panel", detail.m_Panel);
            Set(details, "m_LightSourcePanel", sources.m_Panel);
            string[] edits = { "colorTemperature", "color", "intensity", "angle" };
            Menu[] editMenus = { temperature, color, intensity, angle };
            for (int i = 0; i < edits.Length; i++)
            {
                Set(details, "m_" + edits[i] + "Button", Control<Button>(edits[i] + "Button", panel, -200f, 300f - 100f * i));
                Set(details, "m_" + edits[i] + "Panel", editMenus[i].m_Panel);
            }
            // These labels and the colour image are added by name only; none is stored in a field.
            foreach (string label in new[] { "ColorTemperature_Value", "Hex_Text", "Strength_Value", "Angle_Value" })
            {
                Add<TextMeshProUGUI>(label, panel);
            }
            Add<Image>("Color_Image", panel);
            Set(details, "m_resetButton", Control<Button>("ResetButton", panel, 0f, -150f));
            OkCancel(details, panel);
            // Depends on the loop above having filled m_colorTemperatureButton.
            FirstSelected(detail, (Selectable)Get(details, "m_colorTemperatureButton"));

            // Each edit screen returns its controller, so the screen's own slider can be stored
            // after OK, Cancel and the labels are in place.
            var temperatureUi = LightEditScreen<ThemeColorTemperatureController>(temperature, detail, "ColorTemperature_Value_Text");
            // The temperature slider takes whole numbers from 0 to 115, with the minimum left at
            // the default 0.
            Set(temperatureUi, "m_temperatureSlider", LightSlider("TemperatureSlider", temperature.m_Panel.transform, 100f, 115f, true));
            Set(temperatureUi, "m_temperatureMinValueText", Add<TextMeshProUGUI>("MinValue", temperature.m_Panel.transform));
            Set(temperatureUi, "m_temperatureMaxValueText", Add<TextMeshProUGUI>("MaxValue", temperature.m_Panel.transform));
            FirstSelected(temperature, (Selectable)Get(temperatureUi, "m_temperatureSlider"));

            var colorUi = LightEditScreen<ThemeColorController>(color, detail, "Color_Red_Value_Text", "Color_Green_Value_Text", "Color_Blue_Value_Text", "Hex_Text");
            Add<Image>("Color_Image", color.m_Panel.transform);
            string[] channels = { "red", "green", "blue" };
            for (int i = 0; i < channels.Length; i++)
            {
                // The red, green and blue sliders sit at y 300, 200 and 100, each continuous over
                // 0 to 1, and fill m_redColorSlider, m_greenColorSlider and m_blueColorSlider.
                Set(colorUi, "m_" + channels[i] + "ColorSlider", LightSlider(channels[i] + "Slider", color.m_Panel.transform, 300f - 100f * i, 1f, false));
            }
            FirstSelected(color, (Selectable)Get(colorUi, "m_redColorSlider"));

            var intensityUi = LightEditScreen<ThemeIntensityController>(intensity, detail, "Strength_Value");
            // Intensity runs continuously from 0 to 1000. Its Fill image is added as a child of
            // the slider and stored as sliderFillImage.
            Slider strength = LightSlider("IntensitySlider", intensity.m_Panel.transform, 100f, 1000f, false);
            Set(intensityUi, "m_intensitySlider", strength);
            Set(intensityUi, "sliderFillImage", Add<Image>("Fill", strength.transform));
            FirstSelected(intensity, strength);

            var angleUi = LightEditScreen<ThemeAngleController>(angle, detail, "Angle_Value_Text");
            Slider spotAngle = LightSlider("AngleSlider", angle.m_Panel.transform, 100f, 179f, true);
            // Set after LightSlider has raised the maximum to 179, so the range becomes the whole
            // numbers 1 to 179.
            spotAngle.minValue = 1f;
            Set(angleUi, "m_angleSlider", spotAngle);
            FirstSelected(angle, spotAngle);
        }

        // An edit screen of a light: its controller on its menu, the labels it writes, OK and Cancel.
        static T LightEditScreen<T>(Menu menu, Menu detail, params string[] labels) where T : MonoBehaviour
        {
            // T must have m_Panel, m_LightDetailSettingsPanel, m_okButton and m_cancelButton,
            // since all four are filled by name. The labels are added to the panel but not stored.
            var screen = menu.gameObject.AddComponent<T>();
            Set(screen, "m_Panel", menu.m_Panel);
            Set(screen, "m_LightDetailSettingsPanel", detail.m_Panel);
            foreach (string label in labels)
            {
                Add<TextMeshProUGUI>(label, menu.m_Panel.transform);
            }
            OkCancel(screen, menu.m_Panel.transform);
            return screen;
        }

        // The light-source map: the stage with its markers (a marker a light, by kind), shown while
        // the light sources are edited.
        static GameObject BuildMiniMap(Transform parent)
        {
            // Works on the MinMapLightViewer in the scene. The map and its background go under the
            // given parent, but the stage chain is built under the viewer itself: MinimapStagePos,
            // then MinimapStage, then StageCenter.
            var map = Find<MinMapLightViewer>();
            GameObject miniMap = Go("MiniMap", parent, false);
            map.m_MinimapPos = miniMap.transform;
            map.m_MinimapStagePos = Go("MinimapStagePos", map.transform).transform;
            map.m_MinimapStage = Go("MinimapStage", map.m_MinimapStagePos);
            map.m_StageCenter = Go("StageCenter", map.m_MinimapStage.transform);
            map.m_MinimapBackGround = Add<Image>("MinimapBackGround", miniMap.transform).gameObject;
            // Only the spot marker gets a Beam child with a LineRenderer; the point and area
            // markers are the same cube without one.
            map.m_spotlightPrefab = MiniMapMarker("SpotMarker", true);
            map.m_normallightPrefab = MiniMapMarker("PointMarker", false);
            map.m_arealightPrefab = MiniMapMarker("AreaMarker", false);
            return miniMap;
        }

        static GameObject MiniMapMarker(string name, bool beam)
        {
            // Every marker shares the Cube mesh but gets its own copy of BlankMaterial, so
            // changing one kind's material leaves the other kinds and BlankMaterial untouched.
            GameObject marker = Prefab(name, typeof(MeshFilter), typeof(MeshRenderer));
            marker.GetComponent<MeshFilter>().sharedMesh = Cube;
            marker.GetComponent<MeshRenderer>().sharedMaterial = new Material(BlankMaterial);
            Go("ActiveObj", marker.transform, false);
            if (beam)
            {
                Go("Beam", marker.transform).AddComponent<LineRenderer>();
            }
            return marker;
        }

        static void OkCancel(MonoBehaviour screen, Transform panel)
        {
            // Every screen built through this keeps Cancel at (-200, -300) and OK at (200, -300),
            // and it must have m_cancelButton and m_okButton fields.
            Set(screen, "m_cancelButton", Control<Button>("CancelButton", panel, -200f, -300f));
            Set(screen, "m_okButton", Control<Button>("OkButton", panel, 200f, -300f));
        }

        static TMP_Dropdown LightDropdown(string name, Transform parent, float x, float y)
        {
            // Gives the dropdown a Label child as its caption and a Template child as its list
            // template. Unlike the viewer's Dropdown, it adds no DropdownNavigator.
            var dropdown = Control<TMP_Dropdown>(name, parent, x, y);
            dropdown.captionText = Add<TextMeshProUGUI>("Label", dropdown.transform);
            dropdown.template = (RectTransform)UiGo("Template", dropdown.transform, false).transform;
            return dropdown;
        }

        static Slider LightSlider(string name, Transform parent, float y, float max, bool whole)
        {
            // Always placed at x 0. Only the maximum is set, so the minimum stays at the slider
            // default of 0 unless the caller changes it, as the angle slider does.
            var slider = Control<Slider>(name, parent, 0f, y);
            slider.maxValue = max;
            slider.wholeNumbers = whole;
            return slider;
        }

        // A control at its place on the panel, so that keys move between controls by position.
        static T Control<T>(string name, Transform parent, float x, float y) where T : Component
        {
            // Buttons come from the kit's Button helper and everything else from Add. The cast
            // through Component is needed because C# will not convert a Button to T directly.
            T control = typeof(T) == typeof(Button) ? (T)(Component)Button(name, parent) : Add<T>(name, parent);
            control.transform.localPosition = new Vector3(x, y, 0f);
            // Any other Selectable without a target graphic, such as a Toggle from Add, gets an
            // Image as its target graphic; sliders are left as they are.
            if (control is Selectable selectable && selectable.targetGraphic == null && !(control is Slider))
            {
                selectable.targetGraphic = control.gameObject.AddComponent<Image>();
            }
            return control;
        }

        // The control a menu selects when it opens, in place of the menu's placeholder button.
        static void FirstSelected(Menu menu, Selectable first)
        {
            // Destroys the menu's current first selection before replacing it, so call this once
            // per menu: a second call would destroy the control chosen by the first.
            Object.DestroyImmediate(menu.m_FirstSelectedGameObject);
            menu.m_FirstSelectedGameObject = first.gameObject;
        }
    }
}
