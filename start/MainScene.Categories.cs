/*
 * Builds at run time the controls of the search, sort and edit-tag menus and of the diorama save
 * panel, and hooks them to panel components already in the scene. Each builder first empties a
 * menu's panel with MenuPanel, then adds labelled buttons, toggles or dropdowns and hands them to
 * private fields by name through Set. It ends with Chain, which links the controls for up and down
 * navigation and makes the first one the menu's first selection. Chain must run after MenuPanel,
 * because MenuPanel destroys the object that m_FirstSelectedGameObject pointed to.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Start.SceneKit;
using Object = UnityEngine.Object;

namespace Start
{
    // The search (category filter), sort and edit-tag menus, and the diorama save panel.
    public static partial class MainScene
    {
        // The orders of SortControlPanel, in its dropdown's option order.
        static readonly string[] SortOrders =
        {
            "File size (ascending)", "File size (descending)", "Name (A-Z)", "Name (Z-A)", "Date modified (oldest first)", "Date modified (newest first)",
        };

        static void BuildCategoryMenus()
        {
            var menus = Find<MenuController>();

            // Search menu: a toggle per category, then Filter and Clear.
            var filter = menus.m_SearchMenu.GetComponent<FilterControlPanel>();
            Transform searchPanel = MenuPanel(menus.m_SearchMenu);
            var toggles = new List<CategoryToggle>();
            var selectables = new List<Selectable>();
            // One toggle is made per entry of CategoryIndexMap, labelled with the category's
            // display name. The toggle list and the selectable list are filled in the same order,
            // so navigation runs through the toggles and then reaches Filter and Clear.
            foreach (KeyValuePair<Category, int> entry in CategoryHelper.CategoryIndexMap)
            {
                var categoryToggle = Add<CategoryToggle>(entry.Key.ToString(), searchPanel);
                categoryToggle.category = entry.Key;
                categoryToggle.toggle = categoryToggle.gameObject.AddComponent<Toggle>();
                categoryToggle.toggle.targetGraphic = categoryToggle.gameObject.AddComponent<Image>();
                Add<TextMeshProUGUI>("Label", categoryToggle.transform).text = CategoryHelper.CategoryNameMap[entry.Key];
                toggles.Add(categoryToggle);
                selectables.Add(categoryToggle.toggle);
            }
            Set(filter, "toggles", toggles);
            selectables.Add(LabelledButton("FilterButton", searchPanel, "Filter", filter.Filter));
            selectables.Add(LabelledButton("ClearButton", searchPanel, "Clear", filter.Clear));
            Chain(menus.m_SearchMenu, selectables);

            // Sort menu: the dropdown of the code's orders; a choice sorts the grid.
            var sort = Find<SortControlPanel>();
            TMP_Dropdown sortDropdown = OptionsDropdown("SortDropdown", MenuPanel(menus.m_SortMenu), SortOrders);
            // The listener drops the chosen index and calls Sort with no argument.
            sortDropdown.onValueChanged.AddListener(value => sort.Sort());
            Set(sort, "sortDropdown", sortDropdown);
            Chain(menus.m_SortMenu, new List<Selectable> { sortDropdown });

            // Edit-tag menu: the category dropdown, set to the model's category when the menu opens (its
            // list's template carries the navigator that hands the menu the open list's item); OK applies it.
            var edit = Find<EditCategoryPanel>();
            Transform tagPanel = MenuPanel(menus.m_EditTagMenu);
            // Each name is placed at its category's index, not in the map's enumeration order, so
            // option i is the category whose index is i. For example, a category with index 2
            // lands at option 2 even if it is enumerated first. Every index must lie between 0 and
            // Count-1, or the write throws IndexOutOfRangeException.
            var categoryNames = new string[CategoryHelper.CategoryIndexMap.Count];
            foreach (KeyValuePair<Category, int> entry in CategoryHelper.CategoryIndexMap)
            {
                categoryNames[entry.Value] = CategoryHelper.CategoryNameMap[entry.Key];
            }
            TMP_Dropdown tagDropdown = OptionsDropdown("CategoryDropdown", tagPanel, categoryNames);
            Set(tagDropdown.template.gameObject.AddComponent<DropdownNavigator>(), "m_menu", menus.m_EditTagMenu);
            var categoryDropdown = tagDropdown.gameObject.AddComponent<CategoryDropdown>();
            Set(categoryDropdown, "dropdownComponent", tagDropdown);
            Set(edit, "editPanelCategoryDropdown", categoryDropdown);
            menus.m_EditTagMenu.m_OnActivateEvent.AddListener(edit.OnMenuActivated);
            Button ok = LabelledButton("OKButton", tagPanel, "OK", edit.ChangeCategory);
            // UnityEvent listeners fire in the order they were added, so ChangeCategory runs
            // before the view returns to the single-view menu.
            ok.onClick.AddListener(menus.GoToSingleViewMenu);
            Chain(menus.m_EditTagMenu, new List<Selectable> { tagDropdown, ok });
        }

        // The diorama save panel: the name, then Save, Save as new, No (leave without saving) and Cancel.
        static void BuildDioramaPanel()
        {
            var diorama = Find<Diorama_UI>();
            Menu menu = NewMenu("CreateDioramaPanel", MenuCategory.DIORAMA_SAVE_CANVAS);
            Transform panel = MenuPanel(menu);
            var name = Add<InputField>("DioramaNameInputField", panel);
            name.targetGraphic = name.gameObject.AddComponent<Image>();
            name.gameObject.AddComponent<Diorama_NameNavi>().InputField = name;
            diorama.createDioramaPanel = menu;
            diorama.inputFieldDioramaName = name;
            Set(diorama, "FirstSelectObject", name.gameObject);
            // Diorama_EditUI receives the panel object itself rather than the Menu.
            Find<Diorama_EditUI>().SaveDioramaPanel = menu.m_Panel;
            Chain(menu, new List<Selectable>
            {
                name,
                LabelledButton("SaveButton", panel, "Save", diorama.SaveButton),
                LabelledButton("SaveAsNewButton", panel, "Save as new", diorama.SaveAsNewButton),
                LabelledButton("NoButton", panel, "No", diorama.NoButton),
                LabelledButton("CancelButton", panel, "Cancel", diorama.CancelButton),
            });
        }

        // A menu's panel without the blank first button that NewMenu puts there.
        static Transform MenuPanel(Menu menu)
        {
            // DestroyImmediate removes the blank button at once, whereas Destroy would keep it
            // among the panel's children until the end of the frame, while the new controls are
            // being added.
            Object.DestroyImmediate(menu.m_FirstSelectedGameObject);
            return menu.m_Panel.transform;
        }

        static Button LabelledButton(string name, Transform parent, string label, UnityEngine.Events.UnityAction onClick)
        {
            Button button = Button(name, parent);
            // The search includes inactive children and takes the first TextMeshProUGUI it finds
            // under the button.
            button.GetComponentInChildren<TextMeshProUGUI>(true).text = label;
            button.onClick.AddListener(onClick);
            return button;
        }

        static TMP_Dropdown OptionsDropdown(string name, Transform parent, string[] options)
        {
            var dropdown = Add<TMP_Dropdown>(name, parent);
            dropdown.targetGraphic = dropdown.gameObject.AddComponent<Image>();
            dropdown.template = (RectTransform)UiGo("Template", dropdown.transform, false).transform;
            dropdown.captionText = Add<TextMeshProUGUI>("Label", dropdown.transform);
            // Options keep the array's order, so the dropdown's value equals the array index; for
            // SortOrders, value 3 is "Name (Z-A)".
            dropdown.AddOptions(new List<string>(options));
            return dropdown;
        }

        // Up and down move through the controls in order; the first is selected when the menu opens.
        static void Chain(Menu menu, List<Selectable> selectables)
        {
            // Navigation does not wrap around: the first control has no up target and the last has
            // no down target. With three controls, pressing down goes from 0 to 1 to 2 and then
            // stops.
            for (int i = 0; i < selectables.Count; i++)
            {
                Navigation navigation = selectables[i].navigation;
                navigation.mode = Navigation.Mode.Explicit;
                navigation.selectOnUp = i > 0 ? selectables[i - 1] : null;
                navigation.selectOnDown = i + 1 < selectables.Count ? selectables[i + 1] : null;
                selectables[i].navigation = navigation;
            }
            // At least one selectable is required, because an empty list throws
            // ArgumentOutOfRangeException here.
            menu.m_FirstSelectedGameObject = selectables[0].gameObject;
        }
    }
}
