using System.Collections.Generic;
using SimpleFileBrowser;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;
using static Start.SceneKit;

namespace Start
{
    // Model import: the file browser (the asset builds its own parts) and the controls the code
    // wires to it, as the scene file holds them.
    public static partial class MainScene
    {
        static void BuildImport()
        {
            var menus = Find<MenuController>();
            var module = Find<FileBrowserModule>();
            UiGo("FileBrowser", null, false).AddComponent<FileBrowser>();
            FileBrowser browser = FileBrowser.Instance;
            module.m_FileBrowser = browser;
            module.m_FileBrowserMenu = menus.m_FileBrowserMenu;
            module.m_FileBrowserInputField = browser.filenameInputField;
            module.m_FileBrowserSubmitButton = browser.submitButton;
            // Submit goes through the module, which submits the browser itself.
            browser.submitButton.onClick.RemoveListener(browser.OnSubmitButtonClicked);
            browser.submitButton.onClick.AddListener(module.OnSubmit);
            // Cancel: the menu goes back while the music flag still tells a music browse, then the
            // module closes (and the music browse returns to its menu), then a picture browse
            // returns to the menu it was opened from.
            browser.cancelButton.onClick.AddListener(menus.FileBrowserCancel);
            browser.cancelButton.onClick.AddListener(module.CloseFileBrowserModule);
            browser.cancelButton.onClick.AddListener(Find<PNGFileBrowser>().NoPNGSelected);

            var navigator = module.GetComponent<FileBrowserNavigator>();
            navigator.m_FileBrowser = browser;
            navigator.m_FileItemsScrollRect = browser.filesScrollRect;
            navigator.m_FilesContainer = browser.filesContainer;
            navigator.m_UpButtonSelectable = browser.upButton;
            navigator.m_ForwardButtonSelectable = browser.forwardButton;
            navigator.m_BackButtonSelectable = browser.backButton;
            navigator.m_FilterDropdownSelectable = browser.filtersDropdown;
            navigator.m_SubmitButtonSelectable = browser.submitButton;
            navigator.m_CancelButtonSelectable = browser.cancelButton;
            foreach (Selectable highlighted in new Selectable[] { browser.filtersDropdown, browser.submitButton, browser.cancelButton })
            {
                highlighted.gameObject.AddComponent<UI_Highlight>();
            }

            // The category step, the browser menu's child: the categories in bit order (the list's
            // template carries the navigator that hands the menu the open list's item), the unlit
            // toggle, and Done, which loads the chosen files.
            Menu categoryMenu = menus.m_FileBrowserSelectCategoryMenu;
            menus.m_FileBrowserMenu.m_ChildMenu = categoryMenu;
            menus.m_FileBrowserMenu.m_CloseOnChildActivation = true;
            module.m_FileImportSelectCategoryMenu = categoryMenu;
            Transform panel = categoryMenu.m_Panel.transform;
            var dropdown = Dropdown("CategoryDropdown", panel, categoryMenu);
            var names = new List<string>();
            for (int bit = 0; (Category)(1 << bit) <= Category.SCANNED; bit++)
            {
                names.Add(CategoryHelper.CategoryNameMap[(Category)(1 << bit)]);
            }
            dropdown.AddOptions(names);
            var categories = dropdown.gameObject.AddComponent<CategoryDropdown>();
            Set(categories, "dropdownComponent", dropdown);
            Set(module, "fileBrowserCategoryDropdown", categories);
            module.m_UnlitToggle = Add<Toggle>("UnlitToggle", panel);
            Button done = categoryMenu.m_FirstSelectedGameObject.GetComponent<Button>();
            done.name = "DoneButton";
            done.transform.SetAsLastSibling();
            done.onClick.AddListener(module.LoadModel);
            module.m_FileImportSelectCategoryDoneButton = done;
            categoryMenu.m_FirstSelectedGameObject = dropdown.gameObject;
            dropdown.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnDown = module.m_UnlitToggle };
            module.m_UnlitToggle.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = dropdown, selectOnDown = done };
            done.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = module.m_UnlitToggle };

            // The loading bar: the plain canvas, and the one with Cancel that an import shows.
            var progress = Add<ModelLoadingProgress>("ModelLoadingProgress", menus.transform);
            progress.gameObject.SetActive(false);
            menus.progressBar = progress;
            GameObject plain = UiGo("LoadingCanvas", progress.transform);
            Set(progress, "LoadingCanvas", plain);
            Set(progress, "loadingText", Add<TextMeshProUGUI>("LoadingText", plain.transform));
            Set(progress, "m_progressBar", Add<Image>("ProgressBar", plain.transform));
            GameObject cancellable = UiGo("LoadingCanvasWithCancelButton", progress.transform, false);
            Set(progress, "LoadingCanvasWithCancelButton", cancellable);
            Set(progress, "WithCancel_loadingText", Add<TextMeshProUGUI>("LoadingText", cancellable.transform));
            Set(progress, "m_WithCancel_progressBar", Add<Image>("ProgressBar", cancellable.transform));
            Button cancel = Button("CancelButton", cancellable.transform);
            cancel.onClick.AddListener(cancel.gameObject.AddComponent<CancelLoading>().Cancel);
            Set(progress, "CancelButton", cancel);
            // The loading canvas that Controls watches: the player's input is off while the bar is
            // up, and the bar's Hide turns it back on.
            Set(Find<Controls>(), "m_LoadingCanvas", progress.gameObject);

            // The notices: OK closes an unsupported or missing model's notice and goes back to the
            // grid; the same model twice has its own handler.
            foreach (GameObject notice in new[] { menus.m_UnsupportedModelCanvas, menus.m_NotFoundFileCanvas })
            {
                var menu = notice.GetComponent<Menu>();
                Button ok = menu.m_FirstSelectedGameObject.GetComponent<Button>();
                ok.name = "OKButton";
                ok.onClick.AddListener(menu.DeActivate);
                ok.onClick.AddListener(menus.GoToExploreMenu);
            }
            menus.m_SameModelLoadedMenu = NewMenu("SameModelLoadedMenu", MenuCategory.NULL);
            Button same = menus.m_SameModelLoadedMenu.m_FirstSelectedGameObject.GetComponent<Button>();
            same.name = "OKButton";
            same.onClick.AddListener(menus.SameModelLoadedOKButtonPressed);

            // The custom pass volumes: the code turns their first two passes off while it takes a thumbnail.
            Find<Thumbnail2DHandler>().customPassVolume = PassVolume(Find<Thumbnail2DHandler>().transform);
            Find<Diorama_UI>().customPassVolume = PassVolume(Find<Diorama_UI>().transform);
        }

        static CustomPassVolume PassVolume(Transform parent)
        {
            var volume = Add<CustomPassVolume>("CustomPassVolume", parent);
            volume.customPasses.Add(new CustomPass());
            volume.customPasses.Add(new CustomPass());
            return volume;
        }
    }
}
