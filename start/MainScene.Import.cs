using SimpleFileBrowser;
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
            browser.cancelButton.onClick.AddListener(module.CloseFileBrowserModule);
            browser.cancelButton.onClick.AddListener(menus.FileBrowserCancel);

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
