/*
 * Fills the single view's menus with controls in code and links them for key movement. BuildViewer
 * makes the toasts first, then builds the animation, orientation and material panels. Each builder
 * creates controls under a menu's panel, wires their events to controllers in the scene, stores
 * them in named controller fields, sets explicit navigation with Chain and Link, and makes one
 * control the menu's first selection with Replace. Navigation is set by hand, so a control added
 * to a row or column must also be added to its Chain call.
 */
using System.Collections.Generic;
using SRDPlayer.Theme;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Start.SceneKit;
using Object = UnityEngine.Object;

namespace Start
{
    // Single view's part of the main scene: the toasts, the UI highlighter and the panels of the
    // viewer's menus (animation, orientation, material).
    public static partial class MainScene
    {
        static void BuildViewer()
        {
            BuildToasts();
            var menus = Find<MenuController>();
            // The highlighter lives on MenuController's object and is handed the scene's
            // EventSystem directly.
            menus.gameObject.AddComponent<UiElementHighlighter>().m_EventSystem = Find<UnityEngine.EventSystems.EventSystem>();
            BuildAnimationPanel(menus);
            BuildOrientationMenus(menus);
            BuildMaterialMenu(menus);
        }

        // Every toast the code shows: it hides itself after a while (DisableAfter); those the code
        // writes a message into carry SetToastMessage and its text.
        static void BuildToasts()
        {
            var scale = Find<ScaleSizeToastMessages>();
            // The third argument decides whether a toast gets a text message. The scale toast, the
            // three diorama toasts, demo play and demo name saved get one; the other demo toasts,
            // the MenuController and keylock toasts, and the applied-to-default toast do not.
            scale.m_ScaleSizeToast = Toast("ScaleSizeToast", scale.transform, true);
            var diorama = Find<DioramaToastMessages>();
            diorama.m_DioramaLoadingToast = Toast("DioramaLoadingToast", diorama.transform, true);
            diorama.m_DioramaSaveDoneToast = Toast("DioramaSaveDoneToast", diorama.transform, true);
            diorama.m_DioramaCautionToast = Toast("DioramaCautionToast", diorama.transform, true);
            var demo = Find<DemoModeToastMessages>();
            demo.m_CreateDemoToast = Toast("CreateDemoToast", demo.transform, false);
            demo.m_DemoPlay = Toast("DemoPlayToast", demo.transform, true);
            demo.m_DemoNameSaved = Toast("DemoNameSavedToast", demo.transform, true);
            demo.m_ReorderDone = Toast("ReorderDoneToast", demo.transform, false);
            demo.m_DeleteDone = Toast("DeleteDoneToast", demo.transform, false);
            demo.m_ExitDemo = Toast("ExitDemoToast", demo.transform, false);
            demo.m_demoDelete = Toast("DemoDeleteToast", demo.transform, false);
            var menus = Find<MenuController>();
            // These two toasts are parented under MenuController's own object.
            menus.loadingCancelledToastMessage = Toast("LoadingCancelledToast", menus.transform, false);
            menus.setModelCompositionToast = Toast("SetModelCompositionToast", menus.transform, false);
            var keylock = Find<KeylockController>();
            keylock._passwordSetToast = Toast("PasswordSetToast", keylock.transform, false);
            keylock._passwordResetToast = Toast("PasswordResetToast", keylock.transform, false);
            // The applied-to-default toast also goes under MenuController's object, although
            // AnimationControlPanel holds it.
            Find<AnimationControlPanel>().appliedToDefault_toastMessage = Toast("AppliedToDefaultToast", menus.transform, false);
        }

        static GameObject Toast(string name, Transform parent, bool message)
        {
            GameObject toast = UiGo(name, parent, false);
            // DisableAfter gets the toast's own CanvasGroup in its _canvasGroup field.
            toast.AddComponent<DisableAfter>()._canvasGroup = toast.AddComponent<CanvasGroup>();
            if (message)
            {
                // Message toasts get a UnityEngine.UI Text child rather than TextMeshPro, stored
                // in SetToastMessage's m_ToastMessage.
                Set(toast.AddComponent<SetToastMessage>(), "m_ToastMessage", Add<Text>("Message", toast.transform));
            }
            return toast;
        }

        // The animation menu: the panel is shown with the menu (its OnEnable/OnDisable follow it);
        // a row of buttons, the seek bar under the seek button, the trim sliders under the adjust
        // button with the keyboard path of their toggles.
        static void BuildAnimationPanel(MenuController menus)
        {
            Menu menu = menus.m_AnimationControlMenu;
            var panel = Find<AnimationControlPanel>();
            // worldPositionStays is false, so the panel keeps its local layout under the menu's
            // panel.
            panel.transform.SetParent(menu.m_Panel.transform, false);
            var controller = Find<ModelAnimationController>();
            Button play = Button("PlayButton", panel.transform), seek = Button("SeekButton", panel.transform);
            Button repeat = Button("RepeatButton", panel.transform), speed = Button("SpeedButton", panel.transform);
            Button adjust = Button("AdjustButton", panel.transform), save = Button("SaveAsDefaultButton", panel.transform);
            // Each button calls a ModelAnimationController method, while the panel only keeps
            // references to the buttons and their images.
            play.onClick.AddListener(controller.TogglePlayPause);
            seek.onClick.AddListener(controller.ToggleSeekBar);
            repeat.onClick.AddListener(controller.ToggleRepeat);
            speed.onClick.AddListener(controller.ToggleSpeed);
            adjust.onClick.AddListener(controller.OnAdjustSeekBarToggle);
            save.onClick.AddListener(controller.ApplyToDefault);
            // Left and right run Play, Seek, Repeat, Speed, Adjust, Save. Play has no left
            // neighbour and Save no right one, and up and down are left for Link.
            Chain(true, play, seek, repeat, speed, adjust, save);
            Set(panel, "playButton", play);
            Set(panel, "seekButton", seek);
            Set(panel, "repeatButton", repeat);
            Set(panel, "speedButton", speed);
            Set(panel, "adjustButton", adjust);
            // The image fields take each button's targetGraphic as it stands after Button created
            // it.
            Set(panel, "playButtonImage", play.targetGraphic);
            Set(panel, "repeatButtonImage", repeat.targetGraphic);
            Set(panel, "speedButtonImage", speed.targetGraphic);
            // Play is the menu's first selection.
            Replace(menu, play);

            GameObject seekBarParent = UiGo("SeekBar", panel.transform, false);
            var seekBar = Add<Slider>("SeekSlider", seekBarParent.transform);
            // Link only sets up and down, so the row above is kept: down from Seek reaches the
            // seek slider, and up from the slider returns to Seek.
            Link(seek, seekBar);
            Set(panel, "seekBarParent", seekBarParent);
            Set(panel, "seekBar", seekBar);
            Set(panel, "startTimeText", Add<TextMeshProUGUI>("StartTime", seekBarParent.transform));
            Set(panel, "currentTimeText", Add<TextMeshProUGUI>("CurrentTime", seekBarParent.transform));
            Set(panel, "endTimeText", Add<TextMeshProUGUI>("EndTime", seekBarParent.transform));

            GameObject trim = UiGo("AdjustSeekBarPanel", panel.transform, false);
            var sliders = Add<DoubleSlider>("DoubleSlider", trim.transform);
            // The start and end sliders each get a SingleSlider holding their own Slider, and both
            // sit under the DoubleSlider.
            SingleSlider min = TrimSlider("StartSlider", sliders.transform), max = TrimSlider("EndSlider", sliders.transform);
            Set(sliders, "_sliderMin", min);
            Set(sliders, "_sliderMax", max);
            panel.adjustSeekBarPanel = trim;
            Set(panel, "_doubleSlider", sliders);
            Set(panel, "adjustStartTimeText", Add<TextMeshProUGUI>("StartTime", trim.transform));
            Set(panel, "adjustCurrentTimeText", Add<TextMeshProUGUI>("CurrentTime", trim.transform));
            Set(panel, "adjustEndTimeText", Add<TextMeshProUGUI>("EndTime", trim.transform));
            Toggle toggleMin = Add<Toggle>("StartToggle", trim.transform), toggleMax = Add<Toggle>("EndToggle", trim.transform);
            Chain(true, toggleMin, toggleMax);
            // The toggles form their own row. Adjust leads down to the start toggle, and the next
            // lines send up from the end toggle to Adjust as well, so either toggle returns to
            // Adjust.
            Link(adjust, toggleMin);
            // Navigation is a struct, so it is copied, changed and written back, or the change
            // would be lost.
            var up = toggleMax.navigation;
            up.selectOnUp = adjust;
            toggleMax.navigation = up;
            // The navigator is given both toggles, their highlights, the two trim sliders and the
            // Adjust button.
            var navigator = trim.AddComponent<AnimationPanelNavigator>();
            Set(navigator, "toggleMin", toggleMin);
            Set(navigator, "toggleMax", toggleMax);
            Set(navigator, "toggleMinHighlight", UiGo("Highlight", toggleMin.transform, false));
            Set(navigator, "toggleMaxHighlight", UiGo("Highlight", toggleMax.transform, false));
            Set(navigator, "sliderMin", min.GetComponent<Slider>());
            Set(navigator, "sliderMax", max.GetComponent<Slider>());
            Set(navigator, "adjustPositionButton", adjust);
        }

        static SingleSlider TrimSlider(string name, Transform parent)
        {
            var slider = Add<Slider>(name, parent);
            // SingleSlider sits on the slider's own object and gets that Slider in _slider.
            var single = slider.gameObject.AddComponent<SingleSlider>();
            Set(single, "_slider", slider);
            return single;
        }

        // The orientation menus: the adjust menu's position, scale, rotate, axis, preview and apply
        // controls (OrientationControlPanel sits in the menu, its axis dropdowns on the panel).
        static void BuildOrientationMenus(MenuController menus)
        {
            // The buttons and dropdowns go on the menu's panel, while OrientationControlPanel is
            // moved under the menu object itself.
            Menu menu = menus.m_AdjustOrientationMenu;
            Transform ui = menu.m_Panel.transform;
            var rotation = Find<ModelOrientationRotation>();
            var panel = Find<OrientationControlPanel>();
            panel.transform.SetParent(menu.transform, false);
            Button position = Button("AdjustPositionButton", ui), scale = Button("AdjustScaleButton", ui);
            Button x = Button("RotateXButton", ui), y = Button("RotateYButton", ui), z = Button("RotateZButton", ui);
            var forward = Dropdown("ForwardAxisDropdown", ui, menu);
            var up = Dropdown("UpAxisDropdown", ui, menu);
            Button preview = Button("PreviewButton", ui), apply = Button("ApplyButton", ui);
            position.onClick.AddListener(menus.GoToAdjustPositionMode);
            scale.onClick.AddListener(menus.GoToAdjustScaleMode);
            x.onClick.AddListener(rotation.RotationX);
            y.onClick.AddListener(rotation.RotationY);
            z.onClick.AddListener(rotation.RotationZ);
            // Each dropdown has two listeners, registered in this order: first the axis change
            // with the new index, then OrientationChange, which drops the index.
            forward.onValueChanged.AddListener(panel.OnForwardAxisChange);
            forward.onValueChanged.AddListener(_ => panel.OrientationChange());
            up.onValueChanged.AddListener(panel.OnUpAxisChange);
            up.onValueChanged.AddListener(_ => panel.OrientationChange());
            preview.onClick.AddListener(menus.GoToAdjustOrientationPreviewMode);
            // Apply is registered to call ApplyOrientationChange before returning to the single
            // view menu.
            apply.onClick.AddListener(panel.ApplyOrientationChange);
            apply.onClick.AddListener(menus.GoToSingleViewMenu);
            Set(panel, "forwardAxisDropdown", forward);
            Set(panel, "upAxisDropwdown", up);
            // One column, top to bottom: position, scale, X, Y, Z, forward, up, preview, apply. Up
            // from position and down from apply lead nowhere.
            Chain(false, position, scale, x, y, z, forward, up, preview, apply);
            Replace(menu, position);
        }

        // A menu's dropdown: its list's template carries the navigator that hands the menu the open list's item.
        static TMP_Dropdown Dropdown(string name, Transform parent, Menu menu)
        {
            var dropdown = Add<TMP_Dropdown>(name, parent);
            dropdown.template = (RectTransform)UiGo("Template", dropdown.transform, false).transform;
            // The DropdownNavigator sits on the template, so each opened list is built from an
            // object that carries it, with m_menu set to this menu.
            Set(dropdown.template.gameObject.AddComponent<DropdownNavigator>(), "m_menu", menu);
            dropdown.captionText = Add<TextMeshProUGUI>("Label", dropdown.transform);
            return dropdown;
        }

        // Material settings: the controller stays on from the first time the menu opens (once a
        // model is shown); its child "Panel" is the menu's panel, with sliders over -1..1.
        static void BuildMaterialMenu(MenuController menus)
        {
            Menu menu = menus.m_MaterialSettingMenu;
            // The controller gets its own object under the menu and is switched off at once.
            var material = Add<MaterialParamController>("MaterialParamController", menu.transform);
            material.gameObject.SetActive(false);
            // Moving the menu's panel under the inactive controller keeps the panel inactive too,
            // until the menu's activate event switches the controller on.
            menu.m_Panel.transform.SetParent(material.transform, false);
            menu.m_OnActivateEvent.AddListener(() => material.gameObject.SetActive(true));
            menus.m_MaterialParamController = material;
            Transform ui = menu.m_Panel.transform;
            // For example, this call makes MetallicSlider and MetallicValue and stores them in
            // m_metalnessSlider and m_metalnessValue.
            Slider metallic = MaterialSlider(material, "m_metalnessSlider", "m_metalnessValue", "Metallic", ui);
            Slider smoothness = MaterialSlider(material, "m_smoothnessSlider", "m_smoothnessValue", "Smoothness", ui);
            Slider alpha = MaterialSlider(material, "m_alphaSlider", "m_alphaValue", "Alpha", ui);
            material.m_UnlitToggle = Add<Toggle>("UnlitToggle", ui);
            // The toggle's new value is dropped, and UnlitChange is called with no argument.
            material.m_UnlitToggle.onValueChanged.AddListener(_ => material.UnlitChange());
            // UnlitNormal and UnlitGray are both children of the toggle; only UnlitNormal passes
            // false to UiGo.
            material.UnlitNormal = UiGo("UnlitNormal", material.m_UnlitToggle.transform, false);
            material.UnlitGray = UiGo("UnlitGray", material.m_UnlitToggle.transform);
            Button reset = Button("ResetButton", ui), done = Button("DoneButton", ui);
            Set(material, "m_resetParamInitButton", reset);
            Set(material, "m_doneButton", done);
            // One column, down from Metallic through Smoothness, Alpha, Unlit and Reset to Done.
            Chain(false, metallic, smoothness, alpha, material.m_UnlitToggle, reset, done);
            Replace(menu, metallic);
        }

        static Slider MaterialSlider(MaterialParamController material, string field, string valueField, string name, Transform parent)
        {
            var slider = Add<Slider>(name + "Slider", parent);
            // Continuous over -1 to 1, since wholeNumbers keeps its default.
            slider.minValue = -1f;
            slider.maxValue = 1f;
            Set(material, field, slider);
            Set(material, valueField, Add<TextMeshProUGUI>(name + "Value", parent));
            return slider;
        }

        // The menu's first selection becomes the given control, in place of the placeholder button.
        static void Replace(Menu menu, Selectable first)
        {
            // Same rule as FirstSelected in the lighting builder: call once per menu, since a
            // second call would destroy the control the first one chose.
            Object.DestroyImmediate(menu.m_FirstSelectedGameObject);
            menu.m_FirstSelectedGameObject = first.gameObject;
        }

        // Explicit navigation along a row (left/right) or a column (up/down), as the menus move.
        static void Chain(bool horizontal, params Selectable[] items)
        {
            for (int i = 0; i < items.Length; i++)
            {
                // Navigation is a struct, so each copy is changed here and written back at the end
                // of the loop.
                Navigation nav = items[i].navigation;
                nav.mode = Navigation.Mode.Explicit;
                // The ends get null. With Chain(true, a, b, c), a has only b to its right, b has a
                // to its left and c to its right, and c has only b to its left. The other axis
                // keeps what it had, so Link works before or after.
                Selectable previous = i > 0 ? items[i - 1] : null, next = i < items.Length - 1 ? items[i + 1] : null;
                if (horizontal)
                {
                    nav.selectOnLeft = previous;
                    nav.selectOnRight = next;
                }
                else
                {
                    nav.selectOnUp = previous;
                    nav.selectOnDown = next;
                }
                items[i].navigation = nav;
            }
        }

        // Down from the first to the second, up back.
        static void Link(Selectable above, Selectable below)
        {
            // Both controls switch to Explicit mode, so automatic navigation stops on them, but
            // their left and right targets are kept.
            Navigation nav = above.navigation;
            nav.mode = Navigation.Mode.Explicit;
            nav.selectOnDown = below;
            above.navigation = nav;
            nav = below.navigation;
            nav.mode = Navigation.Mode.Explicit;
            nav.selectOnUp = above;
            below.navigation = nav;
        }
    }
}
