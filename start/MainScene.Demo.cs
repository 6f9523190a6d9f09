using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Start.SceneKit;

namespace Start
{
    // The demo sets' part of the main scene: the demo settings panel and its controls, the grid
    // markers of demo creation, the reorder screen, the dialogs and the built-in music.
    public static partial class MainScene
    {
        static void BuildDemo()
        {
            var menus = Find<MenuController>();
            var settings = Find<DemoSettings>();
            var serializer = Find<DemoModeSerializer>();
            var music = Find<BGMFileBrowser>();
            Transform panel = menus.m_DemoSettings.m_Panel.transform;
            settings.DemoSettingsPanel = menus.m_DemoSettings;

            // The settings: each dropdown with its image, each toggle with its box (child 0).
            TMP_Dropdown interval = SettingsDropdown("IntervalDropdown", panel, "2 sec", "5 sec", "10 sec");
            Set(settings, "intervalDropdown", interval);
            Set(settings, "intervalDropdownText", interval.captionText);
            Set(settings, "transitionDropdown", SettingsDropdown("TransitionDropdown", panel, "None", "Fade In/Fade Out"));
            Set(settings, "intervalText", Add<TextMeshProUGUI>("IntervalText", panel));
            Set(settings, "loopText", Add<TextMeshProUGUI>("LoopText", panel));
            Set(settings, "shuffleText", Add<TextMeshProUGUI>("ShuffleText", panel));
            Toggle auto = SettingsToggle("AutoSlideShow", panel);
            Set(settings, "autoSlideShow", auto);
            Set(settings, "autoDemoToggle", auto);
            Set(settings, "loop", SettingsToggle("Loop", panel));
            Set(settings, "shuffle", SettingsToggle("Shuffle", panel));
            Set(settings, "keepCameraPosition", SettingsToggle("KeepCameraPosition", panel));
            Set(settings, "passwordLock", SettingsToggle("PasswordLock", panel));
            Set(settings, "resetToggle", SettingsToggle("ResetToggle", panel));

            // The music: one dropdown, filled by the music browser (built-in tracks, imports, the
            // import entry) and read by the settings.
            var bgm = Add<Dropdown>("BGMDropdown", panel);
            bgm.gameObject.AddComponent<Image>();
            bgm.template = (RectTransform)UiGo("Template", bgm.transform, false).transform;
            bgm.captionText = Add<Text>("Label", bgm.transform);
            settings.bgmDropdown = bgm;
            Set(music, "audioDropdown", bgm);
            music.defaultAudios = new[] { Clip("Unknown_Coast"), Clip("Simple_Idea"), Clip("Air_Between_Us") };

            // The name: one field, kept by the serializer.
            var name = Add<InputField>("DemoNameInputField", panel);
            name.targetGraphic = name.gameObject.AddComponent<Image>();
            Set(settings, "demoNameInputField", name);
            serializer.inputField = name;

            // Reorder (shown while editing a set), then OK, Preview and Cancel.
            GameObject arrange = UiGo("ArrangeModelOrder", panel);
            Set(settings, "arrangeModelOrder", arrange);
            Button("ReorderButton", arrange.transform).onClick.AddListener(settings.GoToDemoListReorder);
            Button("OkButton", panel).onClick.AddListener(settings.OkButton);
            Button("PreviewButton", panel).onClick.AddListener(settings.PreviewButton);
            Button("CancelButton", panel).onClick.AddListener(settings.CancelButton);
            menus.m_DemoSettings.m_FirstSelectedGameObject = name.gameObject;

            // Where they sit, for the keys to move between them: the slideshow column (the reset
            // toggle under its rows), the music, transition, lock and name column, and the
            // buttons under them.
            panel.Find("ResetToggle").localPosition = new Vector3(-300f, -160f, 0f);
            string[] left = { "AutoSlideShow", "IntervalDropdown", "Loop", "Shuffle", "ArrangeModelOrder" };
            string[] right = { "BGMDropdown", "KeepCameraPosition", "TransitionDropdown", "PasswordLock", "DemoNameInputField" };
            string[] bottom = { "PreviewButton", "CancelButton", "OkButton" };
            for (int i = 0; i < left.Length; i++)
            {
                panel.Find(left[i]).localPosition = new Vector3(-300f, 240f - 80f * i, 0f);
                panel.Find(right[i]).localPosition = new Vector3(300f, 240f - 80f * i, 0f);
            }
            for (int i = 0; i < bottom.Length; i++)
            {
                panel.Find(bottom[i]).localPosition = new Vector3(-300f + 300f * i, -240f, 0f);
            }

            // The prompt when the name is taken: overwrite or go back.
            GameObject warning = UiGo("DemoNameWarningPanel", serializer.transform, false);
            warning.AddComponent<Canvas>();
            Button("OverwriteButton", warning.transform).onClick.AddListener(() => serializer.ShowDialogue(true));
            Button("BackButton", warning.transform).onClick.AddListener(() => serializer.ShowDialogue(false));
            serializer.demoNameWarningPanel = warning;

            // The markers over the grid cells while picking models: a picked cell shows its order.
            var create = Find<CreateDemo>();
            create.selectGrid = Prefab("SelectGrid");
            Add<TextMeshPro>("Number", create.selectGrid.transform);
            create.restGrid = Prefab("RestGrid");
            MeshObject("Background", create.restGrid.transform, 0.045f);

            // The demo sets list: a row of tiles over the Play, Edit and Delete buttons; selecting
            // a tile highlights it; the delete dialog.
            var sets = Find<DynamicDemoSetList>();
            TileRow(sets.ListParentObject, sets.ListPrefab);
            for (int i = 0; i < sets.buttonList.Count; i++)
            {
                sets.buttonList[i].transform.localPosition = new Vector3(150f + 420f * i, -800f, 0f);
            }
            sets.ListPrefab.transform.GetChild(1).gameObject.AddComponent<DemoSetTileEvents>().tile = sets.ListPrefab.GetComponent<DemoSetListPrefabContent>();
            sets.deleteDialogcanvas = DeleteDialog("DeleteDemoSetsDialog", menus.m_DemoMode.transform, sets.DeleteDemoSets, sets.ResetUI);

            // The reorder screen: a scrolling row of model tiles and its delete dialog.
            var reorder = Find<DemoListReorder>();
            var scroll = Add<ScrollRect>("ModelList", menus.m_DemoReorderList.m_Panel.transform);
            scroll.content = (RectTransform)UiGo("Content", scroll.transform).transform;
            reorder._reorderMouseScroll = scroll.gameObject.AddComponent<SRDPlayer.MouseSupport.ReorderMouseScroll>();
            reorder.ListParentObject = scroll.content.gameObject;
            reorder.ListPrefab = ModelTile();
            TileRow(reorder.ListParentObject, reorder.ListPrefab);
            reorder.reOrderCanvas = menus.m_DemoReorderList.gameObject;
            // Both list menus are canvases (the code calls the reorder menu's object its canvas):
            // while a delete dialog hides the menu's panel, the mouse menus still find a canvas
            // above the hidden tiles.
            menus.m_DemoMode.gameObject.AddComponent<Canvas>();
            reorder.reOrderCanvas.AddComponent<Canvas>();
            reorder.deleteDialogcanvas = DeleteDialog("DeleteModelsDialog", menus.m_DemoReorderList.transform, reorder.DeleteSelectedListItems, reorder.DisableDeleteDialogCanavas);
            // No also shows the list again, that the dialog hid.
            reorder.deleteDialogcanvas.GetComponent<DeleteDialogBoxHandler>().cancelButton.onClick.AddListener(reorder.EnableRedorder);
        }

        // A list's tiles side by side, each as wide as the scene's.
        static void TileRow(GameObject content, GameObject tile)
        {
            content.AddComponent<HorizontalLayoutGroup>().spacing = 20f;
            ((RectTransform)tile.transform).sizeDelta = new Vector2(400f, 545f);
        }

        static TMP_Dropdown SettingsDropdown(string name, Transform parent, params string[] options)
        {
            var dropdown = Add<TMP_Dropdown>(name, parent);
            dropdown.gameObject.AddComponent<Image>();
            dropdown.template = (RectTransform)UiGo("Template", dropdown.transform, false).transform;
            dropdown.captionText = Add<TextMeshProUGUI>("Label", dropdown.transform);
            dropdown.AddOptions(new List<string>(options));
            return dropdown;
        }

        static Toggle SettingsToggle(string name, Transform parent)
        {
            var toggle = Add<Toggle>(name, parent);
            Image box = Add<Image>("Background", toggle.transform);
            toggle.targetGraphic = box;
            toggle.graphic = Add<Image>("Checkmark", box.transform);
            return toggle;
        }

        // A built-in track: a blank clip under its string-table name.
        static AudioClip Clip(string name)
        {
            return AudioClip.Create(name, 4410, 2, 44100, false);
        }

        // A yes/no dialog over its menu, that focuses its OK button when it opens.
        static GameObject DeleteDialog(string name, Transform parent, UnityEngine.Events.UnityAction yes, UnityEngine.Events.UnityAction no)
        {
            GameObject dialog = UiGo(name, parent, false);
            dialog.AddComponent<Canvas>();
            var handler = dialog.AddComponent<DeleteDialogBoxHandler>();
            handler.deleteWarningText = Add<TextMeshProUGUI>("WarningText", dialog.transform);
            handler.okButton = Button("YesButton", dialog.transform);
            handler.cancelButton = Button("NoButton", dialog.transform);
            // Side by side, No on the left as the scene's Cancel buttons are, for the keys.
            handler.okButton.transform.localPosition = new Vector3(200f, -300f, 0f);
            handler.cancelButton.transform.localPosition = new Vector3(-200f, -300f, 0f);
            handler.okButton.gameObject.AddComponent<UI_Highlight>();
            handler.cancelButton.gameObject.AddComponent<UI_Highlight>();
            handler.m_EventSystem = Find<EventSystem>();
            handler.okButton.onClick.AddListener(yes);
            handler.cancelButton.onClick.AddListener(no);
            return dialog;
        }

        // A model tile of the reorder screen: its frame (child 0), its thumbnail that is its
        // button (child 1) and name.
        static GameObject ModelTile()
        {
            GameObject tile = Prefab("DemoModelTile", typeof(RectTransform), typeof(DemoListPrefabContent));
            var content = tile.GetComponent<DemoListPrefabContent>();
            content.highlightImage = Add<Image>("Frame", tile.transform);
            content.thumbnail2DImage = ThumbnailButton(tile.transform);
            content.modelNameText = Add<Text>("Name", tile.transform);
            return tile;
        }

        static RawImage ThumbnailButton(Transform tile)
        {
            var thumbnail = Add<RawImage>("Thumbnail", tile);
            thumbnail.gameObject.AddComponent<Button>().targetGraphic = thumbnail;
            return thumbnail;
        }
    }

    // What a demo set tile's event trigger does in the scene file: the tile lights up while its
    // button is selected or under the mouse.
    public sealed class DemoSetTileEvents : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public DemoSetListPrefabContent tile;

        public void OnSelect(BaseEventData eventData) => tile.Highlight();

        public void OnDeselect(BaseEventData eventData) => tile.DeHighlight();

        public void OnPointerEnter(PointerEventData eventData) => tile.OnPointerEnterHighlight();

        public void OnPointerExit(PointerEventData eventData) => tile.OnPointerExitSelectedIconFlag();
    }
}
