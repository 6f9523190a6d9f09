using SRDPlayer.MouseSupport;
using UnityEngine;
using UnityEngine.Events;
using static Start.SceneKit;

namespace Start
{
    // The mouse's part of the main scene: the mouse components that are not managers, and the 3D
    // buttons of the global menu and the options lists (a box on each item, on the OptionsMenu
    // layer), beside the grid. A row's box is flat, as its text is: the camera looks down on the
    // list, so a deep box would catch the clicks meant for the row below it.
    public static partial class MainScene
    {
        static void BuildMouse()
        {
            Add<GlobaleOrOptionMenuCloseByMouse>("GlobaleOrOptionMenuCloseByMouse");
            Add<ModelControlByMouse>("ModelControlByMouse");
            Add<SwitchModelByMouse>("SwitchModelByMouse");
            Add<MouseIdleDetector>("MouseIdleDetector");

            var menus = Find<MenuController>();
            Buttons3D(menus.m_GlobalMenuGlobalMenu.gameObject, MenuCategory.GLOBALMENU, System.Array.ConvertAll(menus.GlobalMenuOptions, o => o.transform),
                new Vector3(0.045f, 0.02f, 0.02f), menus.MouseHoveredOnGlobalMenu, menus.MouseLeftClickedOnGlobalMenu);
            OptionButtons3D(menus.m_ExploreOptionsCommonList, MenuCategory.EXPLOREOPTIONSMENU);
            OptionButtons3D(menus.m_SingleViewOptionsCommonList, MenuCategory.SINGLEVIEWOPTIONSMENU);
            OptionButtons3D(menus.m_DemoPlayOptionsCommonList, MenuCategory.DEMOPLAYOPTIONSMENU);

            // The demo list fades out before it hides, so its tiles (the right-click menu's rects)
            // stay shown until the next menu is the active one.
            menus.m_DemoMode.m_Panel.AddComponent<CanvasGroup>();
            menus.m_DemoMode._dialogBoxFader = menus.m_DemoMode.m_Panel.AddComponent<DialogBoxFader>();
        }

        static void OptionButtons3D(commonListScriptv1 list, MenuCategory menu)
        {
            Buttons3D(list.gameObject, menu, System.Array.ConvertAll(list._items, i => i.transform),
                new Vector3(0.1f, 0.01f, 0f), list.HighlightOption, list.ClickedOption);
        }

        static void Buttons3D(GameObject root, MenuCategory menu, Transform[] items, Vector3 size, UnityAction<int> hover, UnityAction<int> click)
        {
            root.transform.position = new Vector3(0.25f, 0.05f, 0f);
            var buttons = root.AddComponent<MouseControllerFor3DButtons>();
            var colliders = new BoxCollider[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                items[i].gameObject.layer = LayerMask.NameToLayer("OptionsMenu");
                colliders[i] = items[i].gameObject.AddComponent<BoxCollider>();
                colliders[i].size = size;
            }
            Set(buttons, "m_menuCategory", menu);
            Set(buttons, "m_optionColliders", colliders);
            Set(buttons, "m_highlightOnOver", true);
            ((UnityEvent<int>)Get(buttons, "m_OnHover")).AddListener(hover);
            ((UnityEvent<int>)Get(buttons, "m_OnClick")).AddListener(click);
        }
    }
}
