/*
 * Drives the file import screen. It configures and opens the SimpleFileBrowser dialog and routes a
 * submitted name by extension to model import, background audio or PNG handling. The category and
 * unlit choices come in through the dropdown and toggle events subscribed in OnEnable, and they
 * are held in fields until LoadModel raises OnExternalFilePathLoadedEvent with the picked paths.
 * LoadModel reads SelectedFilePaths as they stand, so a successful ShowLoadDialogCoroutine must
 * come first. FileBrowserNavigator is enabled while the dialog is shown and disabled once a load
 * succeeds or the module closes.
 */
using System;
using System.Collections;
using SimpleFileBrowser;
using UnityEngine;
using UnityEngine.UI;
public class FileBrowserModule : Singleton<FileBrowserModule>
{
    /// <summary>
    /// Arguments: the picked paths, the category, the unlit flag and the scene that was active when
    /// loading started.
    /// </summary>
    public static Action<string[], Category, bool, ActiveScene> OnExternalFilePathLoadedEvent;

    [SerializeField] private CategoryDropdown fileBrowserCategoryDropdown;

    public Category SelectedCategory = Category.HUMAN_AND_CHARACTERS;
    public string[] SelectedFilePaths;
    /// <summary>
    /// Set only through the unlit toggle listener, so turning the toggle off also clears this flag.
    /// </summary>
    private bool isUnlit;

    [Space(10)]
    public UnityEngine.UI.InputField m_FileBrowserInputField;
    public UnityEngine.UI.Button m_FileBrowserSubmitButton;

    [Space(10)]
    public Menu m_FileImportSelectCategoryMenu;
    public UnityEngine.UI.Button m_FileImportSelectCategoryDoneButton;

    public Menu m_FileBrowserMenu;
    public FileBrowser m_FileBrowser;

    internal bool m_InitializedOnce = false;

    public UnityEngine.UI.Toggle m_UnlitToggle;

    public string AudioFilePath;
    public string pngFilePath;
    public AudioClip audioClipFileBrowser;

    /// <summary>
    /// Each subscription here is undone in OnDisable, so a disabled module stops reacting to the
    /// toggle, the dropdown and the back action.
    /// </summary>
    void OnEnable()
    {
        m_UnlitToggle.onValueChanged.AddListener(SetUseUnlit);
        fileBrowserCategoryDropdown.OnDefaultValueEvent += SetCategory;
        fileBrowserCategoryDropdown.OnValueChangeEvent += SetCategory;
        FileBrowserNavigator.OnBackFromFileImportSelectCategory += OnBackToFileImportMenu;
    }

    void OnDisable()
    {
        m_UnlitToggle.onValueChanged.RemoveListener(SetUseUnlit);
        fileBrowserCategoryDropdown.OnDefaultValueEvent -= SetCategory;
        fileBrowserCategoryDropdown.OnValueChangeEvent -= SetCategory;
        FileBrowserNavigator.OnBackFromFileImportSelectCategory -= OnBackToFileImportMenu;
        // m_InitializedOnce is true only between a ShowFileBrowser call and the next disable.
        m_InitializedOnce = false;
    }


    private void OnBackToFileImportMenu()
    {
        GetComponent<FileBrowserNavigator>().enabled = true;
    }

    public void ShowFileBrowser()
    {
        m_FileBrowser.gameObject.SetActive(true);

        GetComponent<FileBrowserNavigator>().enabled = true;

        // Audio mode is checked before PNG mode, so if both flags are set only MP3 is offered.
        // Otherwise the five model formats are offered, with an ALL filter covering them together,
        // and no default filter is set.
        if (BGMFileBrowser.Instance.BGMbool)
        {
            FileBrowser.SetFilters(false, new FileBrowser.Filter("MP3", ".mp3"));
            FileBrowser.SetDefaultFilter(".mp3");
        }

        else if (PNGFileBrowser.Instance.pngBool)
        {
            FileBrowser.SetFilters(false, new FileBrowser.Filter("PNG", ".png"));
            FileBrowser.SetDefaultFilter(".png");
        }

        else
        {
            FileBrowser.SetFilters(false, new FileBrowser.Filter("ALL", new string[] { ".fbx", ".stl", ".gltf", ".glb", ".obj" }),
                                        new FileBrowser.Filter("FBX", ".fbx"),
                                        new FileBrowser.Filter("STL", ".stl"), 
                                        new FileBrowser.Filter("GLTF", ".gltf"), 
                                        new FileBrowser.Filter("GLB", ".glb"),
                                        new FileBrowser.Filter("OBJ", ".obj"));
        }

        // These exclusions apply in all three modes.
        FileBrowser.SetExcludedExtensions(".lnk", ".tmp", ".zip", ".rar", ".exe");

        FileBrowser.AddQuickLink("Users", "C:\\Users", null);

        // The dialog coroutine starts before the menu is activated and the current model is
        // hidden. The model is shown again by the audio and PNG branches of OnSubmit.
        StartCoroutine(ShowLoadDialogCoroutine());

        m_FileBrowserMenu.Activate(false);

        m_InitializedOnce = true;

       if (ViewerDisplayParent.Instance)
        {
            ViewerDisplayParent.Instance.HideModel();
        }
    }


    internal void GoBack()
    {
        m_FileBrowser.OnBackButtonPressed();
    }

    void OnLoadSuccessful()
    {
        GetComponent<FileBrowserNavigator>().enabled = false;
    }

    public void CloseFileBrowserModule()
    {
        m_FileBrowserMenu.DeActivate();
        m_FileBrowserMenu.m_SelectableList.Clear();

        GetComponent<FileBrowserNavigator>().enabled = false;

        // Releases any cursor lock when the module closes.
        Cursor.lockState = CursorLockMode.None;

        BGMFileBrowser.Instance.NoAudioSelected();

        // Turning the toggle off also resets isUnlit through the SetUseUnlit listener.
        m_UnlitToggle.isOn = false;
    }

    public void OnSubmit()
    {


        // This check matches only all-lowercase or all-uppercase spellings, so "a.fbx" and "A.FBX"
        // match but "a.Fbx" does not. It also matches anywhere in the text and runs first, so
        // "song.objective.mp3" takes this model branch because it contains ".obj". Input matching
        // no branch does nothing.
        if (m_FileBrowserInputField.text.Contains(".fbx") || m_FileBrowserInputField.text.Contains(".stl") || m_FileBrowserInputField.text.Contains(".gltf") || m_FileBrowserInputField.text.Contains(".glb") || m_FileBrowserInputField.text.Contains(".obj")
            || m_FileBrowserInputField.text.Contains(".FBX") || m_FileBrowserInputField.text.Contains(".STL") || m_FileBrowserInputField.text.Contains(".GLTF") || m_FileBrowserInputField.text.Contains(".GLB") || m_FileBrowserInputField.text.Contains(".OBJ"))
        {
            m_FileBrowserMenu.GoToChildMenu();
            m_FileBrowser.OnSubmitButtonClicked();

            return;
        }

        // Like the PNG check below, this check ignores case.
        if (m_FileBrowserInputField.text.ToLower().Contains(".mp3"))
        {
            m_FileBrowser.OnSubmitButtonClicked();
          
                // The path and the file name are read only after the submit call, then passed to
                // DemoModeSerializer.
                AudioFilePath = m_FileBrowser.m_currentPath;
              
                    var audioFileName = m_FileBrowser.filenameInputField.text.Trim();
                                      
                m_FileBrowserMenu.DeActivate();
                DemoModeSerializer.Instance.InitializeStringAudio(AudioFilePath, audioFileName);
      


            // Shows the demo play options menu again if it is hidden.
            if (!MenuController.Instance.m_DemoPlayOptionsMenu.gameObject.activeSelf)
            {

                MenuController.Instance.m_DemoPlayOptionsMenu.gameObject.SetActive(true);

            }

            if(ViewerDisplayParent.Instance != null)
            {
                ViewerDisplayParent.Instance.ShowModel();
            }
            return;
        }
        else if (m_FileBrowserInputField.text.ToLower().Contains(".png"))
        {
            m_FileBrowser.OnSubmitButtonClicked();
            pngFilePath = m_FileBrowser.m_currentPath;
            var pngFileName = m_FileBrowser.filenameInputField.text.Trim();
            m_FileBrowserMenu.DeActivate();
            PNGFileBrowser.Instance.AddPng(pngFilePath, pngFileName);

            if (ViewerDisplayParent.Instance != null)
            {
                ViewerDisplayParent.Instance.ShowModel();
            }

            return;
        }
    }
    public void LoadModel()
    {
        StartCoroutine(LoadModelAfterDelay());
    }

    /// <summary>
    /// The scene is captured before navigating away, so the event carries the scene in which
    /// loading began. In SINGLEVIEW the model transforms are saved first. The two 0.1 s waits put
    /// the event about 0.2 s after the call.
    /// </summary>
    IEnumerator LoadModelAfterDelay()
    {
        ActiveScene selectedActiveScene = MenuController.Instance.ActiveScene;

        if (selectedActiveScene == ActiveScene.SINGLEVIEW)
        {
            ModelTransformationSerializer.Instance.ManualSaveCall();
        }

        yield return new WaitForSeconds(0.1f);

        MenuController.Instance.GoToExploreFromFileBrowser();

        yield return new WaitForSeconds(0.1f);

        OnExternalFilePathLoadedEvent?.Invoke(SelectedFilePaths, SelectedCategory, isUnlit, selectedActiveScene);

        // Resetting the toggle here means the unlit choice applies only to this one load.
        m_UnlitToggle.isOn = false;
    }

    IEnumerator ShowLoadDialogCoroutine()
    {
        yield return FileBrowser.WaitForLoadDialog(FileBrowser.PickMode.FilesAndFolders, true, null, null, "Load Files and Folders", "Load");

        // If the dialog is cancelled, SelectedFilePaths keeps its earlier value.
        if (FileBrowser.Success)
        {
            SelectedFilePaths = FileBrowser.Result;
            OnLoadSuccessful();
        }
    }
    /// <summary>
    /// Handles both the default and the changed dropdown value; the index is ignored.
    /// </summary>
    private void SetCategory(int index, Category category)
    {
        SelectedCategory = category;
    }

    private void SetUseUnlit(bool isunlit)
    {
        isUnlit = isunlit;
    }
}
