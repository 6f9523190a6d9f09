/*
 * Builds the whole main scene in code: Load hands Build to Host.BuildScene, and Build creates the
 * display, camera, light and event system, then puts every singleton manager of the assembly on
 * its own object before the Build* helpers hang menus, panels, guides, themes, the grid and labels
 * onto them. The helpers reach the managers with Find and fill their fields, many of them named as
 * strings through Set, so each helper relies on objects that earlier steps made, and the order of
 * calls in Build carries meaning. The static tables (Samples, MenuCategories and the options rows)
 * decide what gets built. PerModel, Grid and OnMenus keep the generic manager loop from adding
 * components that are placed elsewhere.
 */
using System;
using System.Collections.Generic;
using nUtil;
using SRD.Core;
using SRD.Utils;
using SRDPlayer.MouseSupport;
using SRDPlayer.Theme;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Start.SceneKit;
using Object = UnityEngine.Object;

namespace Start
{
    // The app's main scene, written in code: the managers, the Explore grid with the sample models,
    // the menus and the UI that the code reads. Art is a blank placeholder.
    public static partial class MainScene
    {
        // Sample models on the grid: game object name, model name, category.
        public static readonly (string prefab, string model, Category category)[] Samples =
        {
            ("Couch", "Couch", Category.ARCHITECTURE_HOME),
            ("RotateTrex", "Trex", Category.ANIMAL),
            ("RotateEV Car", "EV Car", Category.VEHICLES),
            ("KartonCity", "City", Category.PLACE_NATURE),
            ("Robot", "Robot", Category.ROBOT),
            ("Guitar", "Guitar", Category.ART_MUSIC),
            ("Chair", "Chair", Category.ARCHITECTURE_HOME),
        };

        // Per-model components that the code adds to each viewer model, so not in the scene.
        static readonly Type[] PerModel = { typeof(ModelOrientationHandler), typeof(ModelTransformationHandler), typeof(ModelAnimationDataHandler) };

        // Built last, on one object, so that the grid starts after the label and the managers.
        static readonly Type[] Grid = { typeof(LayoutHandler), typeof(LayoutDataHandler) };

        // Managers that sit on the menu they drive (built with the menus).
        static readonly Type[] OnMenus = { typeof(DynamicDemoSetList), typeof(LightDataManager) };

        /// <summary>
        /// Each key serves twice: it is the MenuController field that BuildMenus writes through
        /// Set, and, with "m_" removed, the name of the menu object. For example, "m_SearchMenu"
        /// becomes an object "SearchMenu" with category SEARCHMENU, while "srdUsageEnvMenu" keeps
        /// its whole name because it has no "m_". Replace removes every "m_", not only a leading
        /// one, so a key with "m_" inside it would lose that too. Adding a menu here therefore
        /// needs a MenuController field spelled exactly like the key.
        /// </summary>
        static readonly Dictionary<string, MenuCategory> MenuCategories = new Dictionary<string, MenuCategory>
        {
            { "m_ExploreMenu", MenuCategory.EXPLORE },
            { "m_ExploreOptionsMenu", MenuCategory.EXPLOREOPTIONSMENU },
            { "m_SingleViewMenu", MenuCategory.SINGLEVIEW },
            { "m_SingleViewOptionsMenu", MenuCategory.SINGLEVIEWOPTIONSMENU },
            { "m_DemoPlayOptionsMenu", MenuCategory.DEMOPLAYOPTIONSMENU },
            { "m_GlobalMenu", MenuCategory.GLOBALMENU },
            { "m_CreateDemo", MenuCategory.DEMOCREATION },
            { "m_DemoPlay", MenuCategory.DEMOPLAY },
            { "m_SearchMenu", MenuCategory.SEARCHMENU },
            { "m_SortMenu", MenuCategory.SORTMENU },
            { "m_AdjustOrientationMenu", MenuCategory.ADJUSTORIENTATION },
            { "m_AdjustOrientationAdjustPositionMenu", MenuCategory.ADJUSTORIENTATION_ADJUSTPOSITION },
            { "m_AdjustOrientationAdjustScaleMenu", MenuCategory.ADJUSTORIENTATION_ADJUSTSCALE },
            { "m_AdjustOrientationPreviewMenu", MenuCategory.ADJUSTORIENTATION_PREVIEW },
            { "m_AnimationControlMenu", MenuCategory.ANIMATIONCONTROLMENU },
            { "m_LightingHomeMenu", MenuCategory.LIGHTHOMEMENU },
            { "m_LightingAdjustMenu", MenuCategory.LIGHTADJUSTMENTMENU },
            { "m_LightingPreviewMenu", MenuCategory.LIGHTSETTINGPREVIEW },
            { "m_MaterialSettingMenu", MenuCategory.MATERIALSETTINGS },
            { "m_SettingsMenu", MenuCategory.SETTINGSMENU },
            { "m_ManualMenu", MenuCategory.MANUALMENU },
            { "m_EditTagMenu", MenuCategory.EDITCATEGORY },
            { "m_ThemesMenu", MenuCategory.LIGHTUIADJUSTMENTMENU },
            { "m_PasswordMenu", MenuCategory.PASSWORDMENU },
            { "m_NewPasswordMenu", MenuCategory.NEWPASSWORDMENU },
            { "m_RetypeNewPasswordMenu", MenuCategory.RETYPENEWPASSWORDMENU },
            { "srdUsageEnvMenu", MenuCategory.USAGEENVIRONMENTSETTINGS },
            { "srdCrosstalkMenu", MenuCategory.CROSSTALKAJUSTMENT },
            { "srdRealityCreationMenu", MenuCategory.REALITYCREATION },
            { "m_DemoMode", MenuCategory.SELECTDEMO },
            { "m_DemoReorderList", MenuCategory.DEMOREORDER },
            { "m_DemoPreview", MenuCategory.DEMOPREVIEW },
            { "m_DemoSettings", MenuCategory.DEMOSETTINGS },
            { "m_FileBrowserMenu", MenuCategory.FILEIMPORT },
            { "m_FileBrowserSelectCategoryMenu", MenuCategory.FILEIMPORTSELECTCATEGORY },
        };

        /// <summary>
        /// Entry point: it does not build anything itself but passes Build to Host, which decides
        /// when the build runs.
        /// </summary>
        public static void Load()
        {
            Host.BuildScene(Build);
        }

        /// <summary>
        /// Creates everything in a fixed order: core objects and managers first, then the helpers,
        /// each of which looks up objects that earlier steps made, and last the steps that rewire
        /// what exists. Moving a helper earlier can make its Find or field lookups come back empty.
        /// </summary>
        public static void Build()
        {
            // Called before any object is created, so every helper below starts from a freshly
            // reset SceneKit.
            SceneKit.Reset();

            // The display and its watcher camera; a Presence scale other than 1 means an SR2 display.
            var srd = Go("SRDisplayManager").AddComponent<SRDManager>();
            // Per the comment above, a scale of 1.5 puts the scene on the SR2 path; the camera is
            // a child of Presence, so its local offsets below are scaled by it too.
            srd.Presence.localScale = Vector3.one * 1.5f;
            // The camera sits under Presence, so moving or scaling the display moves the viewer
            // with it.
            var cameraGo = Go("Main Camera", srd.Presence);
            // The MainCamera tag is what Camera.main looks for.
            cameraGo.tag = "MainCamera";
            // The viewer's eye: in front of the display and above it, looking down at the grid.
            cameraGo.transform.localPosition = new Vector3(0f, 0.2f, -0.2f);
            // Pitch 45° matches the equal 0.2 height and 0.2 distance: from (0, 0.2, -0.2) the
            // forward axis (0, -0.707, 0.707) passes through Presence's origin after about 0.283
            // units, so the view centres on the display.
            cameraGo.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
            cameraGo.AddComponent<Camera>();
            // A scene-wide directional light with no parent and intensity 1, apart from the
            // explore and theme lights built later.
            NewLight("Directional Light", null, LightType.Directional, 1f);

            // Kept in a variable because GameController receives this same EventSystem once the
            // managers exist.
            var eventSystem = Go("EventSystem").AddComponent<EventSystem>();
            // The input module goes on the EventSystem's own object, as Unity's UI input expects.
            eventSystem.gameObject.AddComponent<SRDStandaloneInputModule>();

            // The settings first: other managers read the saved settings in their Start.
            Go(nameof(SettingsPanelController)).AddComponent<SettingsPanelController>();
            // Every manager of the scene on its own object, in this order.
            foreach (Type type in typeof(Menu).Assembly.GetTypes())
            {
                // A type qualifies only if it is concrete, not generic, derives from Singleton<>
                // somewhere in its chain, is absent from the three exclusion lists, and has no
                // instance yet. FindObjectOfType with true also counts inactive objects, which is
                // why SettingsPanelController, created just above, is not made a second time.
                if (!type.IsAbstract && !type.IsGenericType && IsSceneManager(type)
                    && Array.IndexOf(PerModel, type) < 0 && Array.IndexOf(Grid, type) < 0 && Array.IndexOf(OnMenus, type) < 0 && Object.FindObjectOfType(type, true) == null)
                {
                    // Each manager gets its own object named after its type, so the objects read
                    // like the types they carry.
                    Go(type.Name).AddComponent(type);
                }
            }
            // These seven are added by name rather than by the Singleton<> test, each on its own
            // object named after its type.
            foreach (Type type in new[] { typeof(AudioManager), typeof(AppEventDispatcher), typeof(ApplicationManager), typeof(DemoModeThumbnailHandler), typeof(AddLocalization), typeof(LocalSelector), typeof(DebugLogExporter) })
            {
                Go(type.Name).AddComponent(type);
            }

            // GameController has to be among the managers the loop created; the field gets the
            // EventSystem built above.
            Find<GameController>().m_EventSystem = eventSystem;
            // Two sounds, "Background" as music and "Click" as a sound effect (the second argument
            // of Sound).
            Find<AudioManager>().sounds = new[] { Sound("Background", false), Sound("Click", true) };

            // DebugLogExporter reads its textAsset field as an inline JSON string; it is written
            // through Set by field name.
            Set(Find<DebugLogExporter>(), "textAsset", new TextAsset(
                "{\"name\":\"srd-plugin\",\"displayName\":\"SRD plugin\",\"version\":\"0.0.0\",\"unity\":\"2021.3\",\"description\":\"placeholder\"}"));
            // The FPS object is made under the exporter by FpsObject and handed back to the same
            // exporter.
            Set(Find<DebugLogExporter>(), "fpsObject", FpsObject());

            // The viewer: the parent of the models shown in single view, and the stand under them.
            // Its top is the floor of the grid too: the pointer's ray lands on it, and the ray cast
            // down from there finds the cell below.
            var stand = Go("ViewerSceneDisplayStand");
            // With the box 0.01 tall centred at y = -0.005, its top face lies exactly at y = 0,
            // the floor the comment above speaks of. It spans x from -0.15 to 0.15 and z from
            // -0.08 to 0.22.
            stand.transform.position = new Vector3(0f, -0.005f, 0.07f);
            stand.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.01f, 0.3f);
            // The stand component is added after its collider, on the same object.
            stand.AddComponent<ViewerSceneDisplayStand>();

            // Menus come first: nearly every later helper reads MenuController fields such as
            // m_DemoMode, m_ManualMenu or m_LightingHomeMenu that this step fills.
            BuildMenus();
            // Needs the ManualController that BuildMenus adds to the manual menu, and the settings
            // menu's panel.
            BuildPanels();
            BuildCategoryMenus();
            BuildDioramaPanel();
            BuildDemo();
            // The viewer is built after the menus and demo objects it sits among.
            BuildViewer();
            BuildGuides();
            // The explore lights go on LightFadingController, which the manager loop created.
            BuildLights();
            // Themes follow the menus because the theme UI lives on m_LightingHomeMenu.
            BuildThemes();
            BuildLighting();
            // The grid must exist before BuildNameLabel, which hands Find<LayoutHandler>() to the
            // name label's animation.
            BuildGrid();
            // Also runs after BuildMenus, since it gives its animation to every commonListScriptv1
            // that the options lists created.
            BuildNameLabel();

            // The right-click menus are made here, before the loop at the end of Build that moves
            // their buttons onto their panels.
            BuildMouseMenus();
            BuildMouse();
            BuildImport();

            // These three run once every object exists, so filling and wiring can reach all of
            // them.
            BuildSettings();
            FillAll();
            WireSettings();
            // The legacy catalogue's path field is on its own object, hidden as the catalogue is.
            var catalogue = Find<GameController>();
            // The false argument keeps the field's local layout instead of its world position when
            // it moves under its own object.
            catalogue.modelPathInputField.transform.SetParent(catalogue.modelPathInputFieldGameObject.transform, false);
            // The true argument includes inactive objects, so the mouse menus are found even where
            // their objects are off.
            foreach (MiniMenuController mini in Object.FindObjectsOfType<MiniMenuController>(true))
            {
                // For the mouse menus this is the "Panel" child that MouseMenu stored in m_panel.
                var panel = (RectTransform)Get(mini, "m_panel");
                // Its buttons are on its panel (the code counts them there), shown with it.
                foreach (Button button in mini.GetComponentsInChildren<Button>(true))
                {
                    // The panel is itself a child of the menu, so buttons already on it are found
                    // too and just stay where they are.
                    button.transform.SetParent(panel, false);
                }
                // Hidden until the menu is opened; the buttons go with it.
                panel.gameObject.SetActive(false);
                // The layout group is added after the buttons are in place, so it arranges them
                // all in a grid.
                panel.gameObject.AddComponent<GridLayoutGroup>();
            }
        }

        // The right-click menus, each valid in its screen.
        static void BuildMouseMenus()
        {
            // A separate canvas holds every right-click menu, sized to a 3840 x 2160 screen.
            Transform canvas = UiGo("MouseMenus").transform;
            canvas.gameObject.AddComponent<Canvas>();
            ((RectTransform)canvas).sizeDelta = new Vector2(3840f, 2160f);
            // Each call pairs a screen with the menu category in which the controller applies;
            // several share a screen, such as the three on EXPLORE with different categories.
            MouseMenu<ExploreMiniMenuController>(canvas, ActiveScene.EXPLORE, MenuCategory.EXPLORE);
            MouseMenu<SingleViewMiniMenuController>(canvas, ActiveScene.SINGLEVIEW, MenuCategory.SINGLEVIEW);
            MouseMenu<DemoPlayMiniMenuController>(canvas, ActiveScene.DEMOPLAY, MenuCategory.DEMOPLAY);
            MouseMenu<DemoPreviewMiniMenuController>(canvas, ActiveScene.DEMOPLAY, MenuCategory.DEMOPREVIEW);
            MouseMenu<CreateDemoMiniMenuController>(canvas, ActiveScene.DEMOCREATION, MenuCategory.DEMOCREATION);
            MouseMenu<ReorderMiniMenuController>(canvas, ActiveScene.DEMOCREATION, MenuCategory.DEMOREORDER);
            MouseMenu<SelectDemoMiniMenuController>(canvas, ActiveScene.EXPLORE, MenuCategory.SELECTDEMO);
            // SELECTDEMO gets two controllers, one to select and one to go back, both under the
            // EXPLORE screen.
            MouseMenu<SelectDemoBackMiniMenuController>(canvas, ActiveScene.EXPLORE, MenuCategory.SELECTDEMO);
            MouseMenu<ManualMiniMenuController>(canvas, ActiveScene.EXPLORE, MenuCategory.MANUALMENU);
        }

        /// <summary>
        /// Creates T on an object named after the type under the canvas and sets its scene, its
        /// menu and a "Panel" child. m_considerMenu is true for all of them, so the menu category
        /// counts as well as the screen. The panel starts empty; Build's final loop moves the
        /// buttons onto it.
        /// </summary>
        static void MouseMenu<T>(Transform canvas, ActiveScene scene, MenuCategory menu) where T : MiniMenuController
        {
            var mini = Add<T>(typeof(T).Name, canvas);
            Set(mini, "m_scene", scene);
            Set(mini, "m_menu", menu);
            Set(mini, "m_considerMenu", true);
            Set(mini, "m_panel", (RectTransform)UiGo("Panel", mini.transform).transform);
        }

        /// <summary>
        /// Walks the base classes, not the type itself, looking for any closed Singleton&lt;X&gt;.
        /// For class A : Singleton&lt;A&gt; the first base is Singleton&lt;A&gt;, whose generic
        /// definition is Singleton&lt;&gt;, so it returns true. A type whose chain reaches object
        /// without one returns false when BaseType becomes null.
        /// </summary>
        static bool IsSceneManager(Type type)
        {
            for (Type b = type.BaseType; b != null; b = b.BaseType)
            {
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
                {
                    return true;
                }
            }
            return false;
        }

        static Sound Sound(string name, bool sfx)
        {
            // A clip of 4410 samples at 44100 Hz, mono and not streamed: 4410 / 44100 = 0.1
            // seconds long. volume and pitch are both 1.
            return new Sound { Name = name, Clip = AudioClip.Create(name, 4410, 1, 44100, false), m_IsSFX = sfx, volume = 1f, pitch = 1f };
        }

        /// <summary>
        /// The FPS display: a small mesh object (size argument 0.01) under the exporter, with a
        /// TextMesh for its text.
        /// </summary>
        static GameObject FpsObject()
        {
            GameObject fps = MeshObject("FPS", Find<DebugLogExporter>().transform, 0.01f);
            fps.AddComponent<TextMesh>();
            // The renderer is off, so the text is not drawn as built.
            fps.GetComponent<MeshRenderer>().enabled = false;
            return fps;
        }

        // The menus that MenuController switches between, each with its category and panel.
        static void BuildMenus()
        {
            // Every menu in MenuCategories is created and then written into the MenuController
            // field of the same name.
            var menus = Find<MenuController>();
            foreach (KeyValuePair<string, MenuCategory> entry in MenuCategories)
            {
                // The object name drops "m_", so field "m_GlobalMenu" gets a menu object called
                // "GlobalMenu" with category GLOBALMENU.
                Set(menus, entry.Key, NewMenu(entry.Key.Replace("m_", ""), entry.Value));
            }
            // The search menu's filter and the manual's controller live on their menu objects;
            // BuildPanels later reads the ManualController back from there.
            menus.m_SearchMenu.gameObject.AddComponent<FilterControlPanel>();
            menus.m_ManualMenu.gameObject.AddComponent<ManualController>();

            // The app opens on the Explore grid.
            Set(menus, "mActiveMenuCategory", MenuCategory.EXPLORE);
            // The active scene, category and current menu are written straight into
            // MenuController's fields, so it starts as if Explore had already been opened.
            Set(menus, "mActiveScene", ActiveScene.EXPLORE);
            Set(menus, "mCurrentMenu", menus.m_ExploreMenu);
            // Both the menu's Active flag and its panel are switched on, matching the state set
            // just above.
            menus.m_ExploreMenu.Active = true;
            menus.m_ExploreMenu.m_Panel.SetActive(true);

            // The global menu's 3D content goes under the menu that BuildMenus just made.
            menus.m_GlobalMenuGlobalMenu = GlobalMenu(menus.m_GlobalMenu);
            // Each options list returns its panel through out; the Explore and single-view panels
            // are stored on MenuController.
            menus.m_ExploreOptionsCommonList = OptionsList("ExploreOptions", menus.m_ExploreOptionsMenu, ExploreOptions, out menus.m_ExplorerViewOptionsPanel);
            menus.m_SingleViewOptionsCommonList = OptionsList("SingleViewOptions", menus.m_SingleViewOptionsMenu, SingleViewOptions, out menus.m_SingleViewOptionsPanel);
            menus.m_DemoPlayOptionsCommonList = OptionsList("DemoPlayOptions", menus.m_DemoPlayOptionsMenu, DemoPlayOptions, out GameObject demoPanel);
            // The demo-play panel is switched on here, while the other two options panels stay as
            // OptionsList left them.
            demoPanel.SetActive(true);
            // transform.Find needs a row named exactly "AnimationControlPanel", the entry in
            // SingleViewOptions; renaming that entry breaks both lookups below.
            Transform animationRow = menus.m_SingleViewOptionsPanel.transform.Find("AnimationControlPanel");
            // "Label" and "Selected" are the two children that RowLabel gives every row.
            menus.textFader_tm_animPanel1 = animationRow.Find("Label").GetComponent<textFader_tm>();
            menus.textFader_tm_animPanel2 = animationRow.Find("Selected").GetComponent<textFader_tm>();
            // The views, the options lists and the global menu take their keys in code (the grid,
            // the model, the rows, the entries): what they focus is no place for the keys to move
            // to from the screens that open over them.
            foreach (Menu view in new[] { menus.m_ExploreMenu, menus.m_SingleViewMenu, menus.m_ExploreOptionsMenu, menus.m_SingleViewOptionsMenu, menus.m_DemoPlayOptionsMenu, menus.m_GlobalMenu })
            {
                // Each of these menus must have a first-selected object that carries a Selectable;
                // turning its navigation off leaves key handling to the code, as the comment above
                // says.
                view.m_FirstSelectedGameObject.GetComponent<Selectable>().navigation = new Navigation { mode = Navigation.Mode.None };
            }
            // The black screen is made under MenuController and given a CanvasGroup, then handed
            // to SingleViewScroll.
            var black = UiGo("BlackScreen", menus.transform, false);
            black.AddComponent<CanvasGroup>();
            Find<SingleViewScroll>().blackScreen = black;
        }

        // Controllers that sit on the menus they drive, and the UI they find by name.
        static void BuildPanels()
        {
            // Relies on the menus that BuildMenus created and on the components it added to them.
            var menus = Find<MenuController>();

            // Animation control: its object is switched on when the menu opens.
            menus.m_AnimationControlMenuGo = Go("AnimationControl", menus.transform, false);
            // The animation menu moves under the new object, which was passed false like the other
            // objects here that start hidden, so it only shows once that object is switched on.
            menus.m_AnimationControlMenu.transform.SetParent(menus.m_AnimationControlMenuGo.transform, false);

            // DemoSettings gets an AudioSource on its own object.
            Find<DemoSettings>().gameObject.AddComponent<AudioSource>();

            // The demo sets: a tile per set on the demo-mode menu, rebuilt whenever the menu opens.
            var demoSets = menus.m_DemoMode.gameObject.AddComponent<DynamicDemoSetList>();
            // The scroll view sits on the demo-mode panel, and its Content is where the set tiles
            // are placed.
            var demoScroll = Add<ScrollRect>("DemoSetList", menus.m_DemoMode.m_Panel.transform);
            demoScroll.content = (RectTransform)UiGo("Content", demoScroll.transform).transform;
            // The mouse-scroll component sits on the scroll view's object and is handed to the
            // list.
            demoSets.mouseScroll = demoScroll.gameObject.AddComponent<SelectDemoMouseScroll>();
            demoSets.ListParentObject = demoScroll.content.gameObject;
            // The tile built by DemoSetTile is the template for each demo set.
            demoSets.ListPrefab = DemoSetTile();
            // ResetUI is hooked to the menu's activation event, so the tiles are rebuilt each time
            // the menu opens.
            menus.m_DemoMode.m_OnActivateEvent.AddListener(demoSets.ResetUI);
            Button play = Button("PlayButton", menus.m_DemoMode.m_Panel.transform);
            Button edit = Button("EditButton", menus.m_DemoMode.m_Panel.transform);
            Button delete = Button("DeleteButton", menus.m_DemoMode.m_Panel.transform);
            // Each button calls the list directly: play, edit and delete.
            play.onClick.AddListener(demoSets.GoToDemoPlay);
            edit.onClick.AddListener(demoSets.EditButtonEnabled);
            delete.onClick.AddListener(demoSets.EnableDeleteDialogCanavas);
            // buttonList keeps the order play, edit, delete.
            demoSets.buttonList = new List<GameObject> { play.gameObject, edit.gameObject, delete.gameObject };

            // The notices about a model that cannot be loaded or was not found.
            menus.m_UnsupportedModelCanvas = NewMenu("UnsupportedModelCanvas", MenuCategory.NULL).gameObject;
            // Both notices are menus with category NULL, stored as their GameObjects rather than
            // as Menus.
            menus.m_NotFoundFileCanvas = NewMenu("NotFoundFileCanvas", MenuCategory.NULL).gameObject;

            // The file browser's key navigation, switched on while the browser shows.
            var navigator = Find<FileBrowserModule>().gameObject.AddComponent<FileBrowserNavigator>();
            // Disabled at build time; the comment above says it is switched on while the browser
            // shows.
            navigator.enabled = false;

            // Read back from the manual menu, where BuildMenus added it, so BuildMenus must run
            // first.
            var manual = menus.m_ManualMenu.GetComponent<ManualController>();
            // The PDF viewer sits on the manual's panel, with its own scroll view and a vertical
            // scrollbar.
            var pdf = Add<Paroxe.PdfRenderer.PDFViewer>("PDFViewer", menus.m_ManualMenu.m_Panel.transform);
            var pdfScroll = Add<ScrollRect>("ScrollView", pdf.transform);
            pdfScroll.content = (RectTransform)UiGo("Content", pdfScroll.transform).transform;
            pdfScroll.verticalScrollbar = Add<Scrollbar>("Scrollbar", pdfScroll.transform);
            Set(manual, "m_pdfViewer", pdf);
            // The paths are index-aligned with the toggles below: toggle "4_Japanese" at index 3
            // pairs with "Manual_ja.pdf", and "6_French" at index 5 with "Manual_fr-FR.pdf".
            // Reordering one list without the other mismatches the language and its file.
            Set(manual, "m_pdfPaths", new[] { "Manual_en.pdf", "Manual_zh.pdf", "Manual_fr-CA.pdf", "Manual_ja.pdf", "Manual_en-GB.pdf", "Manual_fr-FR.pdf" });
            // The language choice: toggles named "<1-based language>_...", and its two buttons.
            GameObject languages = UiGo("LanguageSelectionPanel", menus.m_ManualMenu.transform, false);
            // The leading number is the index plus one, as the comment above describes.
            string[] languageNames = { "1_English", "2_Chinese", "3_FrenchCanada", "4_Japanese", "5_EnglishUK", "6_French" };
            var toggles = new Toggle[languageNames.Length];
            for (int i = 0; i < toggles.Length; i++)
            {
                // One Toggle per name, under the language panel, in the same order as the paths.
                toggles[i] = Add<Toggle>(languageNames[i], languages.transform);
            }
            Set(manual, "m_languageSelectionPanel", languages);
            Set(manual, "m_languageToggles", toggles);
            Button cancel = Button("CancelButton", languages.transform);
            Button submit = Button("SubmitButton", languages.transform);
            // UI_Highlight goes on both buttons of the language panel.
            cancel.gameObject.AddComponent<UI_Highlight>();
            submit.gameObject.AddComponent<UI_Highlight>();
            Set(manual, "m_cancelButton", cancel);
            Set(manual, "m_submitButton", submit);

            // The display settings of the SR2, found by path under each menu's panel (child 1).
            var sr2 = Find<SRDSR2Settings>();
            // The SR2 menus are read back from MenuController by field name. Each spec is
            // "path:kind", built by Sr2Menu under the panel's UI/BackgroundImage.
            Set(sr2, "usageEnvMenu", Sr2Menu((Menu)Get(menus, "srdUsageEnvMenu"),
                "Creation Mode/Toggle_Radio:Toggle", "Exhibition Mode/Toggle_Radio:Toggle", "Viewer Switching Mode/Toggle_Radio:Toggle",
                "V2_ButtonLong:Button", "V2_ButtonLong/Text (TMP):TextColorSwitch", "V2_ButtonRegular (1):Button"));
            Set(sr2, "crosstalkMenu", Sr2Menu((Menu)Get(menus, "srdCrosstalkMenu"),
                "TokyoV2_Toggle:Toggle", "V2_Slider:Slider", "V2_RegualarText:TMP", "V2_RegualarText (1):TMP", "V2_ButtonRegular (1):Button"));
            Set(sr2, "realityCreationMenu", Sr2Menu((Menu)Get(menus, "srdRealityCreationMenu"),
                "V2_Dropdown:Dropdown", "V2_ButtonRegular (1):Button"));

            // Their buttons are on the settings screen, which opens them and which they return to.
            foreach (string field in new[] { "usageEnvButton", "crosstalkButton", "realityCreationButton" })
            {
                // Each button is named after the SRDSR2Settings field it fills and is placed on
                // the settings menu's panel.
                Set(sr2, field, Button(field, menus.m_SettingsMenu.m_Panel.transform));
            }

            // Three slots on the diorama edit UI, index-aligned across the three arrays: "Model1"
            // owns images[1] and texts[1].
            var diorama = Find<Diorama_EditUI>();
            var images = new GameObject[3];
            var texts = new TextMeshProUGUI[3];
            var parents = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Each slot's parent is created with false, like the other objects here that start
                // hidden; the image and text go under it.
                parents[i] = UiGo("Model" + i, diorama.transform, false);
                images[i] = Add<Image>("Image", parents[i].transform).gameObject;
                images[i].AddComponent<UI_Highlight>();
                texts[i] = Add<TextMeshProUGUI>("Text", parents[i].transform);
            }
            Set(diorama, "Image", images);
            Set(diorama, "ModelText", texts);
            Set(diorama, "ModelCanvasParent", parents);
        }

        // A demo set tile: its frame (child 0), its thumbnail that is its button (child 1) and name.
        static GameObject DemoSetTile()
        {
            // Children are added in the order Frame, thumbnail button, Name, which fixes the child
            // indices 0, 1 and 2 that the comment above names; reordering these lines shifts them.
            GameObject tile = Prefab("DemoSetTile", typeof(RectTransform), typeof(DemoSetListPrefabContent));
            var content = tile.GetComponent<DemoSetListPrefabContent>();
            content.highlightImage = Add<Image>("Frame", tile.transform);
            content.thumbnail2DImage = ThumbnailButton(tile.transform);
            content.demoNameText = Add<Text>("Name", tile.transform);
            return tile;
        }

        // The key configuration rows of the settings and the operation guide, for every device and
        // preset: a few rows each, as the templates the scene holds.
        static void BuildGuides()
        {
            // The key-config builder lives under SettingsPanelController, which Build created
            // before the manager loop.
            var settings = Find<SettingsPanelController>();
            var keyConfig = Add<BuildKeyConfigItem>("KeyConfig", settings.transform);
            Set(keyConfig, "_applyAlwaysOnTopToUI", keyConfig.gameObject.AddComponent<ApplyAlwaysOnTopToUI>());
            Set(keyConfig, "parentTransformController", UiGo("ControllerRows", keyConfig.transform).transform);
            Set(keyConfig, "parentTransformKeyboard", UiGo("KeyboardRows", keyConfig.transform).transform);
            // One row prefab serves both controller and keyboard rows: a localized title and
            // subtitle plus an icon holder.
            GameObject row = Prefab("KeyConfigRow", typeof(RectTransform), typeof(KeyConfigItemData));
            var data = row.GetComponent<KeyConfigItemData>();
            data._titleText = Localized(Add<TextMeshProUGUI>("Title", row.transform));
            data._subtitleText = Localized(Add<TextMeshProUGUI>("Subtitle", row.transform));
            data._imageParent = UiGo("Icons", row.transform).transform;
            data._image = Add<Image>("Icon", data._imageParent);
            // The icon is a template under "Icons" and starts inactive.
            data._image.gameObject.SetActive(false);
            Set(keyConfig, "keyconfigItemControllerPrefab", row);
            Set(keyConfig, "keyconfigItemKeyboardPrefab", row);
            // Each device's rows, a preset each: the action (a string-table key), then its keys.
            Set(keyConfig, "KeyConfigUITemplatesKB", KeyConfigTemplates(
                KeyRows("W A S D E Q", "I K J L O U", "Enter", "Esc"), KeyRows("I K J L O U", "W A S D E Q", "Enter", "Esc"),
                KeyRows("Num 8 2 4 6 9 7", "W A S D E Q", "Enter", "Esc"), KeyRows("W A S D E Q", "Num 8 2 4 6 9 7", "Enter", "Esc")));
            // The controller devices have two presets each, the second with the sticks swapped.
            Set(keyConfig, "KeyConfigUITemplatesPS", KeyConfigTemplates(
                KeyRows("Left_Stick", "Right_Stick", "PS_Cross", "PS_Circle"), KeyRows("Right_Stick", "Left_Stick", "PS_Cross", "PS_Circle")));
            Set(keyConfig, "KeyConfigUITemplatesXBOX", KeyConfigTemplates(
                KeyRows("Left_Stick", "Right_Stick", "XBOX_A", "XBOX_B"), KeyRows("Right_Stick", "Left_Stick", "XBOX_A", "XBOX_B")));
            Set(keyConfig, "KeyConfigUITemplatesSWITCHPRO", KeyConfigTemplates(
                KeyRows("Left_Stick", "Right_Stick", "SWITCH_B", "SWITCH_A"), KeyRows("Right_Stick", "Left_Stick", "SWITCH_B", "SWITCH_A")));
            // The settings controller gets the key-config builder through its field.
            Set(settings, "buildKeyConfig", keyConfig);

            // The guide builder is added to the object of OperationsGuideManager, a manager from
            // the loop.
            var guide = Find<OperationsGuideManager>().gameObject.AddComponent<BuildMenuItem>();
            // The guide shows for a while, or always as the settings say.
            guide.MenuItemPrefab = Prefab("MenuItem", typeof(RectTransform), typeof(CanvasGroup), typeof(DisableAfterOperationsGuide));
            // The fade component gets the CanvasGroup of its own prefab.
            guide.MenuItemPrefab.GetComponent<DisableAfterOperationsGuide>()._canvasGroup = guide.MenuItemPrefab.GetComponent<CanvasGroup>();
            UiGo("Panel", guide.MenuItemPrefab.transform);
            guide.LPanelPrefab = Prefab("LPanel", typeof(RectTransform));
            guide.RPanelPrefab = Prefab("RPanel", typeof(RectTransform));
            guide.SubMenuItemPrefab = Prefab("SubMenuItem", typeof(RectTransform));
            guide.SubMenuItemImagePrefab = Prefab("SubMenuItemImage", typeof(RectTransform), typeof(Image));
            // The text prefab is made localized before it becomes the template, so every copy
            // carries its own string event.
            guide.SubMenuItemTextprefab = Localized(Prefab("SubMenuItemText", typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>()).gameObject;
            guide.font = new Font("Arial");
            // The name of the string table that the guide texts are looked up in.
            guide.tableReference = "SRDPlayerLocals";
            // Each device's guide names its own buttons; the keyboard's move keys follow its preset.
            string[] sticks = { "Left_Stick", "Right_Stick" };
            // For the keyboard, select is Enter, back is Esc, and the four move strings are
            // presets 0 to 3.
            guide.helperGuideUITemplatesKB = GuideTemplates("Enter", "Esc", "W A S D E Q", "I K J L O U", "Num 8 2 4 6 9 7", "W A S D E Q");
            // With only two move strings, presets 2 and 3 reuse the last one, since GuideItem
            // clamps with Math.Min.
            guide.helperGuideUITemplatesPS = GuideTemplates("PS_Cross", "PS_Circle", sticks);
            guide.helperGuideUITemplatesXBOX = GuideTemplates("XBOX_A", "XBOX_B", sticks);
            guide.helperGuideUITemplatesSWITCH = GuideTemplates("SWITCH_B", "SWITCH_A", sticks);
            // The mouse has a single move string, so all four presets show "Drag".
            guide.helperGuideUITemplatesMouse = GuideTemplates("Left_Click", "Right_Click", "Drag");
        }

        /// <summary>
        /// Returns four title and subtitle pairs, eight strings in all; KeyConfigTemplates reads
        /// them two at a time.
        /// </summary>
        static string[] KeyRows(string move, string rotate, string select, string back)
        {
            return new[] { "Move_Model", move, "Rotate_Model", rotate, "Select", select, "Back", back };
        }

        /// <summary>
        /// One template per preset array, with one item per pair of strings.
        /// </summary>
        static List<KeyConfigUITemplate> KeyConfigTemplates(params string[][] presets)
        {
            var list = new List<KeyConfigUITemplate>();
            foreach (string[] rows in presets)
            {
                var template = ScriptableObject.CreateInstance<KeyConfigUITemplate>();
                template.KeyConfigUIMenuItems = new List<KeyConfigSubMenuItem>();
                // Steps by two, so an odd-length array would read past its end at rows[i + 1];
                // KeyRows always gives eight, so four items.
                for (int i = 0; i < rows.Length; i += 2)
                {
                    // Each item has one blank icon.
                    template.KeyConfigUIMenuItems.Add(new KeyConfigSubMenuItem { titleValue = rows[i], subtitleValue = rows[i + 1], icons = new[] { BlankSprite } });
                }
                list.Add(template);
            }
            return list;
        }

        // One guide per screen (OperationsGuideManager numbers them 0 to 12): select and back, named
        // after the device's buttons, and the move item whose icons follow the preset (0 to 3).
        static List<HelperGuideUITemplate> GuideTemplates(string select, string back, params string[] moveByPreset)
        {
            var list = new List<HelperGuideUITemplate>();
            // Thirteen identical templates, one for each guide index 0 to 12.
            for (int i = 0; i < 13; i++)
            {
                var template = ScriptableObject.CreateInstance<HelperGuideUITemplate>();
                // Select goes on the left and back on the right, then the move item on the left.
                template.uISubMenuItems = new List<UISubMenuItem>
                {
                    GuideItem("Select", select, true, select),
                    GuideItem("Back", back, false, back),
                    GuideItem("Move_Model", "Move", true, moveByPreset),
                };
                list.Add(template);
            }
            return list;
        }

        static UISubMenuItem GuideItem(string text, string itemName, bool left, params string[] keysByPreset)
        {
            // One sprite list per keyboard preset, 0 to 3, which fill sprites and the three
            // replacementSprites fields in order.
            var sprites = new List<Sprite>[4];
            for (int p = 0; p < sprites.Length; p++)
            {
                Sprite icon = BlankSprite;
                // Math.Min keeps the index in range: with ("Left_Stick", "Right_Stick") p = 0
                // takes Left_Stick and p = 1, 2, 3 take Right_Stick; with a single string every
                // preset uses it.
                icon.name = keysByPreset[Math.Min(p, keysByPreset.Length - 1)];
                sprites[p] = new List<Sprite> { icon };
            }
            return new UISubMenuItem
            {
                subMenuTextString = text, itemName = itemName, isPlaceItemOnLeft = left,
                sprites = sprites[0], replacementSprites = sprites[1], replacementSprites2 = sprites[2], replacementSprites3 = sprites[3],
            };
        }

        // A display-settings menu: child 0 a title, child 1 "Panel/UI/BackgroundImage" holding the
        // named controls ("path:kind").
        static Menu Sr2Menu(Menu menu, params string[] controls)
        {
            // The title is moved to child 0 and the panel to child 1, the order the comment above
            // describes.
            UiGo("Title", menu.transform).transform.SetAsFirstSibling();
            menu.m_Panel.transform.SetSiblingIndex(1);
            // The chain Panel/UI/BackgroundImage is created fresh, and every control path starts
            // from BackgroundImage.
            Transform background = UiGo("BackgroundImage", UiGo("UI", menu.m_Panel.transform).transform).transform;
            foreach (string control in controls)
            {
                // parts[0] is the slash-separated path and parts[1] the kind; a spec without ':'
                // has no parts[1].
                string[] parts = control.Split(':');
                Transform parent = background;
                string[] path = parts[0].Split('/');
                // Every segment but the last is found or created, so specs sharing a prefix share
                // one parent. "Creation Mode/Toggle_Radio:Toggle" makes "Creation Mode" under
                // BackgroundImage and a Toggle named "Toggle_Radio" in it.
                for (int i = 0; i < path.Length - 1; i++)
                {
                    parent = parent.Find(path[i]) ?? UiGo(path[i], parent).transform;
                }
                string leaf = path[path.Length - 1];
                // A kind not listed here creates nothing, since the switch has no default.
                switch (parts[1])
                {
                    case "Toggle": Add<Toggle>(leaf, parent); break;
                    // The Image is added to the button's own object (found again by its leaf name)
                    // and becomes its target graphic.
                    case "Button": Add<Button>(leaf, parent).targetGraphic = parent.Find(leaf).gameObject.AddComponent<Image>(); break;
                    case "Slider": Add<Slider>(leaf, parent); break;
                    case "TMP": Add<TextMeshProUGUI>(leaf, parent); break;
                    case "TextColorSwitch":
                        // The order of the specs matters: "V2_ButtonLong/Text (TMP)" finds the
                        // V2_ButtonLong object that the earlier spec made, so GetComponent<Button>
                        // finds its button.
                        var colorSwitch = Add<TextMeshProUGUI>(leaf, parent).gameObject.AddComponent<TextColorSwitch>();
                        Set(colorSwitch, "judgeButton", parent.GetComponent<Button>());
                        break;
                    case "Dropdown":
                        var dropdown = Add<TMP_Dropdown>(leaf, parent);
                        // The dropdown gets a caption label and a template that starts inactive.
                        dropdown.captionText = Add<TextMeshProUGUI>("Label", dropdown.transform);
                        dropdown.template = (RectTransform)UiGo("Template", dropdown.transform, false).transform;
                        break;
                }
            }
            return menu;
        }

        // The explore-view lights that fade when single view opens, and the thumbnail label.
        static void BuildLights()
        {
            // The fading controller was created by the manager loop; its lights, label and volume
            // go under it.
            var fading = Find<LightFadingController>();
            var lights = new Light[6];
            for (int i = 0; i < lights.Length; i++)
            {
                // Lights 0 to 2 are directional and 3 to 5 are spot lights, all at intensity 1.
                lights[i] = NewLight("ExploreLight" + i, fading.transform, i < 3 ? LightType.Directional : LightType.Spot, 1f);
            }
            Set(fading, "exploreViewLights", lights);
            // The controller's own object gets a cube mesh and a fresh copy of the blank material.
            fading.gameObject.AddComponent<MeshFilter>().sharedMesh = Cube;
            fading.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(BlankMaterial);
            // A mesh object with size argument 0.05 as the quad label, and a legacy Text for the
            // label.
            Set(fading, "quadLabel", MeshObject("QuadLabel", fading.transform, 0.05f));
            Set(fading, "labelText", Add<Text>("LabelText", fading.transform).gameObject);
            // The panel is created with false and handed over as is.
            Set(fading, "panel", Go("Panel", fading.transform, false));
            // A volume with its own profile, given to the controller's Explorevolume field.
            var volume = Go("ExploreVolume", fading.transform).AddComponent<UnityEngine.Rendering.Volume>();
            volume.sharedProfile = Profile();
            Set(fading, "Explorevolume", volume);
        }

        // The themes (lights, volume, two-surface backgrounds), the theme menu and the background menu.
        static void BuildThemes()
        {
            var menus = Find<MenuController>();
            var controller = Find<ThemeController>();
            // Two built-in themes without surfaces, one custom theme with them, and an empty
            // defaults list.
            var themes = ScriptableObject.CreateInstance<Themes>();
            themes.name = "Themes";
            themes.themes = new[] { Theme("Gallery", false), Theme("Studio", false) };
            themes.customThemes = new[] { Theme("Custom", true) };
            themes.defaultThemes = new DefaultTheme[0];
            themes.addPngIcon = BlankSprite;
            // The ranges per light type; the defaults 400 and 1 are the same intensities that
            // Theme gives its spot, point and directional lights.
            themes.lightIntensities = new List<LightIntensity>
            {
                new LightIntensity { type = LightType.Spot, minIntensity = 0f, maxIntensity = 1000f, defaultIntensity = 400f },
                new LightIntensity { type = LightType.Point, minIntensity = 0f, maxIntensity = 1000f, defaultIntensity = 400f },
                new LightIntensity { type = LightType.Directional, minIntensity = 0f, maxIntensity = 10f, defaultIntensity = 1f },
            };
            Set(controller, "m_themes", themes);
            Set(controller, "m_themeParent", Go("ThemeObjects").transform);
            // The information panel prefab: a mesh with a fresh blank material and
            // SRDWallMountModeCheck.
            GameObject imh = Prefab("InformationPanel", typeof(MeshFilter), typeof(MeshRenderer), typeof(SRDWallMountModeCheck));
            imh.GetComponent<MeshRenderer>().sharedMaterial = new Material(BlankMaterial);
            Set(controller, "m_imhPanel", imh);
            // The two user-image prefabs are kept on the controller, and the same objects are
            // handed to the two-surface UI below.
            controller.m_wallUserPng = SurfacePrefab("WallUserPNG");
            controller.m_floorUserPng = SurfacePrefab("FloorUserPNG");

            var surfaces = Find<TwoSurfaceThemes>();
            // Floors offer Wood and Nothing, walls Concrete and Nothing, each with its own surface
            // prefab.
            surfaces.floors = new List<TwoSurfaceThemes.TwoSurfaceParam> { Surface("Wood"), Surface("Nothing") };
            surfaces.walls = new List<TwoSurfaceThemes.TwoSurfaceParam> { Surface("Concrete"), Surface("Nothing") };

            // The theme picker lives on the lighting home menu that BuildMenus made.
            Menu themeMenu = menus.m_LightingHomeMenu;
            var ui = themeMenu.gameObject.AddComponent<ThemeUIController>();
            // ScrollList returns the content, so the theme buttons become its children and are
            // spaced by its layout group.
            Transform themeList = ScrollList("ThemeList", themeMenu.m_Panel.transform);
            Set(ui, "m_themeButtonTemplate", ThemeButton("ThemeButton", themeList, false));
            Set(ui, "m_themeCustomButtonTemplate", ThemeButton("ThemeCustomButton", themeList, true));
            Set(ui, "m_panel", themeMenu.m_Panel);

            // The two-surface screen and its select and delete menus are new menus under
            // MenuController with their own categories.
            Menu twoSurface = NewMenu("TwoSurfaceMenu", MenuCategory.TWOSURFACESETTING);
            var surfaceUi = twoSurface.gameObject.AddComponent<ThemeUI2SurfaceController>();
            Menu wallMenu = NewMenu("WallSelectMenu", MenuCategory.TWOSURFACE_WALL_SELECT);
            Menu floorMenu = NewMenu("FloorSelectMenu", MenuCategory.TWOSURFACE_FLOOR_SELECT);
            Transform walls = ScrollList("WallList", wallMenu.m_Panel.transform);
            Transform floors = ScrollList("FloorList", floorMenu.m_Panel.transform);
            Set(surfaceUi, "m_wallThemeButtonTemplate", ThemeButton("WallButton", walls, false));
            Set(surfaceUi, "m_wallAddButtonTemplate", ThemeButton("WallAddButton", walls, false));
            Set(surfaceUi, "m_floorThemeButtonTemplate", ThemeButton("FloorButton", floors, false));
            // ScrollList put SelectThemeMouseScroll on the scroll object, the content's parent, so
            // this search upward from the content finds it.
            Set(surfaceUi, "m_wallMouseScroll", walls.GetComponentInParent<SelectThemeMouseScroll>(true));
            Set(surfaceUi, "m_floorMouseScroll", floors.GetComponentInParent<SelectThemeMouseScroll>(true));
            Set(surfaceUi, "m_wallSelectMenu", wallMenu);
            Set(surfaceUi, "m_floorSelectMenu", floorMenu);
            Set(surfaceUi, "m_wallDeleteMenu", NewMenu("WallDeleteMenu", MenuCategory.TWOSURFACE_WALL_DELETE));
            Set(surfaceUi, "m_floorDeleteMenu", NewMenu("FloorDeleteMenu", MenuCategory.TWOSURFACE_FLOOR_DELETE));
            Set(surfaceUi, "m_wallUserPngPrefab", controller.m_wallUserPng);
            Set(surfaceUi, "m_floorUserPngPrefab", controller.m_floorUserPng);
            // At most three user images, the value written to userPngLimitCount.
            Set(surfaceUi, "userPngLimitCount", 3);
            // The two UI controllers reference each other, and the theme controller references
            // both.
            Set(surfaceUi, "themeUIController", ui);
            Set(ui, "themeUI2SurfaceController", surfaceUi);
            Set(ui, "m_twoSurfaceMenu", twoSurface);
            Set(controller, "m_themeUIController", ui);
            Set(controller, "m_themeUI2SurfaceController", surfaceUi);
        }

        static Theme Theme(string name, bool twoSurface)
        {
            // Each theme's prefab holds two spot lights, a point light, a directional "Fixed
            // Light" and its own volume.
            GameObject prefab = Prefab(name);
            NewLight("Spotlight 1", prefab.transform, LightType.Spot, 400f);
            NewLight("Spotlight 2", prefab.transform, LightType.Spot, 400f);
            NewLight("Pointlight 1", prefab.transform, LightType.Point, 400f);
            NewLight("Fixed Light", prefab.transform, LightType.Directional, 1f);
            Go("Volume", prefab.transform).AddComponent<UnityEngine.Rendering.Volume>().sharedProfile = Profile();
            // Only two-surface themes get the Floor and Wall objects.
            if (twoSurface)
            {
                Go("Floor", prefab.transform);
                Go("Wall", prefab.transform);
            }
            // Name and nameKey are the same string; one colour temperature, 6500, and two
            // environment profiles, "Day" and "Night".
            return new Theme
            {
                name = name, nameKey = name, icon = BlankSprite, prefab = prefab, twoSurface = twoSurface, temperatures = new[] { 6500f },
                globalMenuFaderParam = new GlobalMenuFaderParam(),
                volumeProfile = new List<UnityEngine.Rendering.VolumeProfile> { EnvironmentProfile("Day"), EnvironmentProfile("Night") },
            };
        }

        // An environment a theme offers: a volume profile named as the lighting screen lists it.
        static UnityEngine.Rendering.VolumeProfile EnvironmentProfile(string name)
        {
            // A new profile from Profile, renamed so that the lighting screen can list it.
            UnityEngine.Rendering.VolumeProfile profile = Profile();
            profile.name = name;
            return profile;
        }

        static GameObject SurfacePrefab(string name)
        {
            // A cube mesh with a fresh copy of the blank material, shared by the surfaces and the
            // user-image prefabs.
            GameObject prefab = Prefab(name, typeof(MeshFilter), typeof(MeshRenderer));
            prefab.GetComponent<MeshFilter>().sharedMesh = Cube;
            prefab.GetComponent<MeshRenderer>().sharedMaterial = new Material(BlankMaterial);
            return prefab;
        }

        static TwoSurfaceThemes.TwoSurfaceParam Surface(string name)
        {
            // Name and nameKey are both the given name, and each surface gets its own prefab.
            return new TwoSurfaceThemes.TwoSurfaceParam { name = name, nameKey = name, icon = BlankSprite, prefab = SurfacePrefab(name) };
        }

        // A theme button: an icon (with the tick of the chosen one) and a localized label; the
        // custom-theme button shows the wall and floor icons instead.
        static Button ThemeButton(string name, Transform parent, bool custom)
        {
            // The button's own Image is its target graphic.
            var button = Add<Button>(name, parent);
            button.targetGraphic = button.gameObject.AddComponent<Image>();
            // The custom button's icons sit in a viewport with inactive "Nothing" markers; its
            // green tick hangs on the button itself.
            if (custom)
            {
                GameObject viewport = UiGo("IconViewport", button.transform);
                UiGo("NothingFloor", viewport.transform, false);
                UiGo("NothingWall", viewport.transform, false);
                Add<Image>("WallIcon", viewport.transform);
                Add<Image>("FloorIcon", viewport.transform);
                UiGo("GreenTick", button.transform, false);
            }
            else
            {
                // A normal button's green tick hangs on its icon and starts inactive.
                Image icon = Add<Image>("Icon", button.transform);
                UiGo("GreenTick", icon.transform, false);
            }
            // Every theme button's label goes through Localized.
            Localized(Add<TextMeshProUGUI>("Text", button.transform));
            return button;
        }

        // A text whose string comes from the string table, as the scene wires LocalizeStringEvent.
        public static TextMeshProUGUI Localized(TextMeshProUGUI text)
        {
            // The string event is added to the text's own object.
            var localize = text.gameObject.AddComponent<UnityEngine.Localization.Components.LocalizeStringEvent>();
            // The text's own setter, so a clone of the text gets its own listener.
            localize.OnUpdateString.AddListener(text.SetText);
            // Returns the same text, so calls can wrap Add<TextMeshProUGUI>(...) inline.
            return text;
        }

        // A horizontal list with its scroll view, as the theme pickers use; returns the content.
        static Transform ScrollList(string name, Transform parent)
        {
            // The list scrolls horizontally with 20 units between items and carries the
            // mouse-scroll component that BuildThemes looks up.
            var scroll = Add<ScrollRect>(name, parent);
            scroll.content = (RectTransform)UiGo("Content", scroll.transform).transform;
            scroll.content.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 20f;
            scroll.gameObject.AddComponent<SelectThemeMouseScroll>();
            return scroll.content;
        }

        static Menu NewMenu(string name, MenuCategory category)
        {
            // Every menu is placed under MenuController's transform.
            return SceneKit.NewMenu(name, category, Find<MenuController>().transform);
        }

        // The global menu: Explore, file import, demo mode, settings, manual. Its child 0 is the
        // content, shown while the menu is open.
        static globalMenuScript2 GlobalMenu(Menu menu)
        {
            // The global menu is a 3D object under the given menu, with a cube mesh, a fresh blank
            // material and its fade components.
            GameObject root = Go("GlobalMenu3D", menu.transform);
            var global = root.AddComponent<globalMenuScript2>();
            // The elements holder starts inactive.
            global.elements = Go("Elements", root.transform, false);
            root.AddComponent<fadeClass2>();
            root.AddComponent<MeshFilter>().sharedMesh = Cube;
            root.AddComponent<MeshRenderer>().sharedMaterial = new Material(BlankMaterial);
            global.rotrig = Go("Rotrig", root.transform).AddComponent<fadeClass2>();
            var focus = Go("Focus", root.transform);
            focus.AddComponent<fadeClass2>();
            focus.AddComponent<fadeClassQueue>();
            global._focus = focus.AddComponent<focusLightScript>();
            string[] names = { "Explore", "FileImport", "DemoMode", "Settings", "Manual" };
            // MENU_COUNT, focusPosition and menuItems are all sized from the five names and filled
            // by index in the same order.
            global.MENU_COUNT = names.Length;
            global.focusPosition = new Vector3[names.Length];
            global.menuItems = new globalMenuItemScript[names.Length];
            var options = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                GameObject item = Go(names[i], global.elements.transform);
                // x = 0.05 × (i − 2) puts the five items at −0.1, −0.05, 0, 0.05 and 0.1, centred
                // on Explore's neighbour "DemoMode" at index 2.
                item.transform.localPosition = new Vector3(0.05f * (i - 2), 0f, 0f);
                var faders = item.AddComponent<fadersScript>();
                faders.faders = new[] { item.AddComponent<fadeClass2>() };
                var script = item.AddComponent<globalMenuItemScript>();
                GameObject label = Go("Label", item.transform);
                label.AddComponent<MeshRenderer>();
                label.AddComponent<TextMesh>().text = names[i];
                // Each item fades its label through the fadeClass2 on that label.
                script.elements = new[] { label.AddComponent<fadeClass2>() };
                global.menuItems[i] = script;
                // The focus position of each item is its own local position.
                global.focusPosition[i] = item.transform.localPosition;
                options[i] = item;
            }
            // MenuController gets the same item objects in the same order.
            Find<MenuController>().GlobalMenuOptions = options;
            return global;
        }

        // The options lists (Options button): the rows in the order the code numbers them, on a
        // panel that shows while a list is open; child 0 and 1 are what the quit row hides.
        static readonly string[] ExploreOptions =
        {
            "Search", "Sort", "Create Demo", "Remove", "Import Sample Models", "UsageEnvironmentSetting", "CrosstalkAdjustment",
            "RealityCreation", "ExitApplication",
        };

        static readonly string[] SingleViewOptions =
        {
            "Reset Model Composition", "Auto Turn On/Off", "ModelOrientation", "Set Model Composition", "AnimationControlPanel",
            "Change Model Background", "Tag Select", "Remove", "Add Model For Diorama", "ExitDioramaEditMode", "Set Infomation Panel",
            "Surface Adjustment", "UsageEnvironmentSetting", "DioramaEditMode", "ExitApplication",
        };

        static readonly string[] DemoPlayOptions = { "UsageEnvironmentSetting", "CrosstalkAdjustment", "RealityCreation", "ExitDemoMode" };

        static commonListScriptv1 OptionsList(string name, Menu menu, string[] rows, out GameObject panel)
        {
            // The list object is made under the menu, with a hidden panel for the rows and a
            // background object.
            var list = Go(name, menu.transform).AddComponent<commonListScriptv1>();
            panel = Go(name + "Panel", list.transform, false);
            Go("Background", list.transform);
            list._items = new commonListItemSciprt_v1[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                // Only the list named "DemoPlayOptions" marks its rows for demo play, so renaming
                // it changes that flag.
                list._items[i] = OptionRow(rows[i], panel.transform, i, name == "DemoPlayOptions");
            }
            // The SR1 item list is the same array as all items.
            list._OnlyEnableSR1items = list._items;
            list.faders = new fadeClass2[0];
            return list;
        }

        // A row: its label in the normal and the selected look.
        static commonListItemSciprt_v1 OptionRow(string name, Transform parent, int index, bool demoPlay)
        {
            GameObject row = Go(name, parent);
            // Rows go down 0.011 per index: the ninth Explore row, "ExitApplication" at index 8,
            // sits at y = −0.088.
            row.transform.localPosition = new Vector3(0f, -0.011f * index, 0f);
            var item = row.AddComponent<commonListItemSciprt_v1>();
            // Two labels per row, one for the normal look and one for the selected look, both with
            // the row's own text.
            textFader_tm normal = RowLabel("Label", row.transform, name);
            textFader_tm selected = RowLabel("Selected", row.transform, name);
            item.normalFaders = new fadeClass2[] { normal };
            item.selectedFaders = new fadeClass2[] { selected };
            // The TextMeshes follow the same order as the faders, normal then selected.
            item.tms = new[] { normal.GetComponent<TextMesh>(), selected.GetComponent<TextMesh>() };
            var enabler = row.AddComponent<SRDPlayer.Utils.OptionEnabler>();
            // Every row is enabled on both SR1 and SR2.
            Set(enabler, "enableForSR1", true);
            Set(enabler, "enableForSR2", true);
            Set(enabler, "text1", normal);
            Set(enabler, "text2", selected);
            enabler.DemoPlayEnable = demoPlay;
            return item;
        }

        static textFader_tm RowLabel(string name, Transform parent, string text)
        {
            GameObject label = Go(name, parent);
            label.AddComponent<MeshRenderer>();
            label.AddComponent<TextMesh>().text = text;
            var fader = label.AddComponent<textFader_tm>();
            // Fades over 0.2 seconds between transparent white and opaque white.
            fader.duration = 0.2f;
            fader.zeroValue = new Color(1f, 1f, 1f, 0f);
            fader.oneValue = Color.white;
            return fader;
        }

        // The name label under the grid: a legacy Text with its scrolling animation, and the spot
        // light that pops when a move is refused.
        static void BuildNameLabel()
        {
            // The name label hangs under HighlightModelData, a manager the loop created.
            var highlight = Find<HighlightModelData>();
            GameObject canvas = UiGo("NameCanvas", highlight.transform);
            canvas.AddComponent<Canvas>();
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(400f, 60f);
            // The text is 300 × 50 inside a 400 × 60 canvas.
            var text = Add<Text>("ModelName", canvas.transform);
            ((RectTransform)text.transform).sizeDelta = new Vector2(300f, 50f);
            var animation = text.gameObject.AddComponent<TextAnimation>();
            animation.text_legacy = text;
            // Needs the LayoutHandler that BuildGrid made, so BuildGrid must come first.
            animation.layout_Handler = Find<LayoutHandler>();
            animation.controls = Find<Controls>();
            highlight.displayName = text;
            Find<MenuController>().textAnimation = animation;
            // Every options list, inactive ones included, resets this same animation.
            foreach (commonListScriptv1 list in Object.FindObjectsOfType<commonListScriptv1>(true))
            {
                list.resetTextAnimation = animation;
            }
            // The spot light has a fader and the pop script that HighlightModelData uses.
            Light spot = NewLight("SpotLight", highlight.transform, LightType.Spot, 1f);
            spot.gameObject.AddComponent<fadeClass2>();
            highlight.spotLight = spot.gameObject.AddComponent<lightPopScript>();
            // An empty array, so no objects are hidden when not in focus.
            Set(highlight, "objectsToHideWhenNotInFocus", new GameObject[0]);
        }

        // The Explore grid: five columns, rows stacked in +Z; the sample models.
        static void BuildGrid()
        {
            // LayoutHandler and LayoutDataHandler are on one object, the Grid exclusion list that
            // kept them out of the manager loop.
            var layout = Go("Grid").AddComponent<LayoutHandler>();
            // Where the grid rests at scroll 0 (LayoutHandler's initDestination).
            layout.transform.position = new Vector3(0f, 0f, 0.045f);
            // The project's script execution order: LayoutHandler.Start builds the cells' colliders
            // from the slots that LayoutDataHandler.Start fills, so it starts after it.
            Host.ExecutionOrder[typeof(LayoutHandler)] = 1;
            // The data handler goes on the same object as the layout.
            var data = layout.gameObject.AddComponent<LayoutDataHandler>();
            var grid = ScriptableObject.CreateInstance<GridLayout>();
            grid.name = "Grid";
            // Set through field names with the types they expect: an enum, an unsigned 1 and
            // floats.
            Set(grid, "variation", GridLayout.VARIATION.VARIATION_7);
            // A page is one row: the code counts rows as elements / (columns x rows a page).
            Set(grid, "rowCount", 1u);
            // Both gaps are 0.05, the same as the width and depth of the collider tiles below.
            Set(grid, "cellGap", 0.05f);
            Set(grid, "pageGap", 0.05f);
            // The layout data asset is made in memory and shared by the handler.
            layout.LayoutData = grid;
            // The grid's own object is its reference point: scrolling moves it, and with it the
            // models and the cells' colliders that the code puts under it.
            layout.ReferencePoint = layout.transform;
            // The highlight is a 0.045 mesh under the grid, so it moves with the grid.
            layout.Highlight = MeshObject("Highlight", layout.transform, 0.045f).transform;
            layout.lowpassFactor = 10f;
            layout.menuController = Find<MenuController>();
            // The explore-move collider object sits under the grid as well.
            layout.exploreMoveHighlightCollider = Go("ExploreMoveHighlightCollider", layout.transform);
            Find<MenuController>().m_LayoutHandler = layout;

            // The mouse picks a cell by the collider under an object named "<index>_...": a tile
            // of the cell's size just under the floor.
            GameObject cell = Prefab("GridCell");
            // The tile is 0.01 thick and centred 0.015 below the cell, spanning −0.02 to −0.01,
            // under the floor.
            GameObject tile = Go("Collider", cell.transform);
            tile.transform.localPosition = new Vector3(0f, -0.015f, 0f);
            tile.AddComponent<BoxCollider>().size = new Vector3(0.05f, 0.01f, 0.05f);
            // The cell prefab goes to the mouse grid controller, which the manager loop created.
            Set(Find<GridViewControllerByMouse>(), "m_colliderPrefab", cell);

            var prefabs = new List<PrefabDataHandler>();
            // The prefabs keep the order of Samples, which is the order handed to the data
            // handler.
            foreach ((string prefab, string model, Category category) in Samples)
            {
                prefabs.Add(SampleModel(prefab, model, category));
            }
            Set(data, "prefabs", prefabs);

            // The dummy thumbnail draws on a 0.04 quad whose renderer is handed to its handler.
            GameObject dummy = Prefab("DummyThumbnail", typeof(DummyThumbnailHandler));
            GameObject quad = MeshObject("Thumbnail", dummy.transform, 0.04f);
            dummy.GetComponent<DummyThumbnailHandler>().thumbnailQuadRenderer = quad.GetComponent<MeshRenderer>();
            data.m_DummyThumbnailPrefab = dummy;
            // The grid's volume has its own profile, separate from the fading controller's.
            var volume = Go("ExploreVolume", layout.transform).AddComponent<UnityEngine.Rendering.Volume>();
            volume.sharedProfile = Profile();
            data.exploreVolume = volume.gameObject;
        }

        // A sample model: a prefab with its PrefabDataHandler and a child holding a small cube.
        static PrefabDataHandler SampleModel(string prefab, string model, Category category)
        {
            // The prefab's name and the model's name can differ: "RotateTrex" holds a child mesh
            // named "Trex".
            GameObject go = Prefab(prefab, typeof(PrefabDataHandler));
            MeshObject(model, go.transform, 0.03f);
            var handler = go.GetComponent<PrefabDataHandler>();
            handler.ModelName = model;
            handler.Category = category;
            // Every sample carries the same fixed file data, extension ".fbx" and size 1024.
            handler.Extension = ".fbx";
            handler.FileSize = 1024;
            handler.LastModifiedTime = new DateTime(2023, 1, 1);
            // The binary form is taken from the same time, so both fields agree.
            handler.LastModifiedTimeBinary = handler.LastModifiedTime.ToBinary();
            // The bounds are a 0.03 cube centred at the origin, the same 0.03 passed to MeshObject
            // above.
            handler.Bounds = new Bounds(Vector3.zero, Vector3.one * 0.03f);
            return handler;
        }
    }
}
