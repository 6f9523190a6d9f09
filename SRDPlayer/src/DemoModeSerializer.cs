/*
 * Keeps the list of saved demo sets in memory and mirrors it to a JSON file under the app's
 * persistent data path, using Unity's JsonUtility. On Start it builds the file path, hooks the
 * name input field and loads the file. If the file is missing, a bundled copy from streaming
 * assets is copied in and sets from an older file are migrated into it. Both load paths schedule
 * PopulateSavedJsonAtStart one second later, which links each stored model entry to the live scene
 * element with the same name or file path. Save, preview and delete methods add or remove DemoSet
 * entries in demoSets.Sets, and most of them rewrite the whole file. Fields such as the name,
 * music and playback flags hold the settings panel's current values, which SaveDemo and
 * SaveDemoForPreview copy into a new set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Linq;
using System.IO;
using Newtonsoft.Json;

public class DemoModeSerializer : Singleton<DemoModeSerializer>
{
    /// <summary>
    /// Static, so it stays empty until Start runs; LoadJsonData, SaveJsonData and the delete
    /// methods read and write this path and must not run before Start.
    /// </summary>
    public static string demoSerializerFilePath;
    /// <summary>
    /// Every demo set in list order; the 0-based positions are what m_CurrentDemoSetIndex and
    /// RefillDemoData use, while DemoPlay.StartDemoPlay receives them plus one.
    /// </summary>
    public DemoModeContent demoSets;
    /// <summary>
    /// These string and flag fields hold the settings panel's current choices; SaveDemo and
    /// SaveDemoForPreview copy them into a new DemoSet, and RefillDemoData loads them back from a
    /// stored one.
    /// </summary>
    public string bgmSelectedName = "None";
    public string transitionName = "None";
    public string intervalDropdownName = "5 sec";  
    public bool isLoop;
    public bool isShuffle;
    public bool isAutoSlideShow;
    public bool isKeepCameraPosition;
    public bool isPasswordLock;
    public string demoNameTextField;
    /// <summary>
    /// Taken from the BGM dropdown's value each time a set is saved or previewed.
    /// </summary>
    public int bgmIndex;
    public InputField inputField;
    /// <summary>
    /// AudioFilePath and AudioName are set by InitializeStringAudio, or filled from the browser's
    /// audio folder on save or preview when the path is still empty.
    /// </summary>
    public string AudioFilePath;
    public string AudioName;
    /// <summary>
    /// Scratch list reused by the populate, delete and refill loops; after a loop it holds the
    /// entries of the last set visited, not those of any chosen set.
    /// </summary>
    public List<SelectedModelsForDemo> selectedModelsDemoMode = new List<SelectedModelsForDemo>();
    /// <summary>
    /// 0-based index of the set most recently appended by SaveDemo or SaveDemoForPreview.
    /// </summary>
    public int m_CurrentDemoSetIndex = 0;
    public GameObject demoNameWarningPanel;
    public bool isPreview;
    /// <summary>
    /// Name in the input field when SaveDemoForPreview ran; a later save or overwrite after preview
    /// deletes the set stored under this name and its DemoAudioAndThumbnails folder.
    /// </summary>
    public string demoNameBeforePreview;
    /// <summary>
    /// Name of the set playing when preview started, unless that set is the Preview one, and also
    /// the name of the last set saved.
    /// </summary>
    public string demoNameUpdatedBeforePreview;

    private void Start()
    {
        // Same path that CopyJsonForDefaultDemo builds on its own.
        demoSerializerFilePath = Application.persistentDataPath + "/demoModeSerializer_HDRP.json";     // For persistentPath device directory
        // SubmitInput runs when editing of the name field ends, not on each keystroke.
        inputField.onEndEdit.AddListener(SubmitInput);
        // Must follow the path assignment above, since LoadJsonData reads the static path.
        LoadJsonData();
    }

    /// <summary>
    /// Set default values at the time of demo creation
    /// </summary>
    public void SetDefaultValuesToDemoSettings()
    {
        // Same values as the field initializers, except that camera position is kept by default
        // here; the chained assignment below clears both the stored name and the visible text.
        bgmSelectedName = "None";
        transitionName = "None";
        intervalDropdownName = "5 sec";
        isLoop = false;
        isShuffle = false;
        isAutoSlideShow = false;
        isKeepCameraPosition = true;
        isPasswordLock = false;
        demoNameTextField = inputField.text = "";
        bgmIndex = 0;
        // Refreshes the panel so its controls show these defaults.
        Singleton<DemoSettings>.Instance.DemoSettingsUI();
    }

    void SubmitInput(string userInput)
    {
        // Stores the finished name and lets DemoSettings recheck its editing state; SaveDemoList
        // later compares this name against existing sets.
        demoNameTextField = userInput;
        Singleton<DemoSettings>.Instance.CheckDemoSettingsEditing();
    }

    /// <summary>
    /// Initialize the old / existing saved demo at the starting
    /// </summary>
    public void LoadJsonData()
    {
        // Without the file, the bundled default is copied in and sets from the older file are
        // migrated.
        if (File.Exists(demoSerializerFilePath))
        {
            string json = File.ReadAllText(demoSerializerFilePath);     
            demoSets = JsonUtility.FromJson<DemoModeContent>(json);
            // Invoke takes the method name as a string and calls it after one second, so scene
            // elements are linked to the loaded sets later, not in this frame.
            Invoke(nameof(PopulateSavedJsonAtStart), 1.0f);
        }
        else
        {
            CopyJsonForDefaultDemo();
        }
    }

    void CopyJsonForDefaultDemo()
    {
        // Equals demoSerializerFilePath; File.Copy throws if the target exists, which LoadJsonData
        // checks just before calling this.
        string persistentPath = Application.persistentDataPath + "/demoModeSerializer_HDRP.json";

        File.Copy(Application.streamingAssetsPath + "/demoModeSerializer_HDRP.json", persistentPath);

        // Reads the file just copied, so demoSets starts as the bundled sets.
        string json = File.ReadAllText(demoSerializerFilePath);
        demoSets = JsonUtility.FromJson<DemoModeContent>(json);

        // Demo Mode Handling
        string filePath = Application.persistentDataPath + "/demoModeSerializer.json";

        // Sets stored in the older file are merged into the new list, then the result is saved.
        if (File.Exists(filePath))
        {
            string loadedModelsJsonData = File.ReadAllText(filePath);
            DemoModeContent demoSetData = JsonUtility.FromJson<DemoModeContent>(loadedModelsJsonData);

            foreach (var data in demoSetData.Sets)
            {
                // Sets named "Demo Sample" are not carried over.
                if (data.demoListName != "Demo Sample")
                {
                    List<int> intList = new List<int>();

                    // Entries with the four listed names are marked for removal and two others are
                    // renamed; the entry renamed to "Chair(Clone)" also gets gridIndex 6.
                    for (int a = 0; a < data.selectedModels.Count; a++)
                    {
                        if (data.selectedModels[a].modelname.Equals("No.2_prefab(Clone)") || data.selectedModels[a].modelname.Equals("No.3_prefab(Clone)") || data.selectedModels[a].modelname.Equals("No.4_prefab(Clone)") || data.selectedModels[a].modelname.Equals("Chalice(Clone)"))
                            intList.Add(a);
                        else if(data.selectedModels[a].modelname.Equals("No.1_prefab(Clone)"))
                            data.selectedModels[a].modelname = "Couch(Clone)";
                        else if(data.selectedModels[a].modelname.Equals("No.5_prefab(Clone)")) {
                            data.selectedModels[a].modelname = "Chair(Clone)";
                            data.selectedModels[a].selectedModel.gridIndex = 6;
                        }
                    }
                    // Indexes are removed from highest to lowest so each RemoveAt leaves the
                    // pending lower indexes in place; marks [1, 3] become [3, 1], whereas removing
                    // 1 first would move the entry at 3 to 2.
                    intList.Reverse();

                    foreach(var i in intList)
                    {
                        data.selectedModels.RemoveAt(i);
                    }

                    // A set left with no entries is not carried over; any other set is appended to
                    // demoSets.
                    if (data.selectedModels.Count == 0)
                    {
                        demoSets.Sets.Remove(data);
                    }
                    else
                    {
                        demoSets.Sets.Add(data);
                    }
                }            
            }
            // Writes the merged list over the copied file.
            SaveJsonData();
        }
        // Scheduled whether or not an older file existed, so linking follows every first-time
        // copy.
        Invoke(nameof(PopulateSavedJsonAtStart), 1.0f);
    }

    /// <summary>
    /// Compares each LayoutDataHandler element with every entry of every set. Prefabs match on
    /// gameObject name and take its prefabData and gameObject; imported models match the saved
    /// modelPath against the element's external file path, or its dummy thumbnail's import path
    /// when it has no external handler, and take the element's handlers, uuid and gameObject.
    /// </summary>
    public void PopulateSavedJsonAtStart()
    {
        foreach (LayoutDataTuple layoutDataTuple in Singleton<LayoutDataHandler>.Instance.elements)
        {
            foreach (var data in demoSets.Sets)
            {
                // ToList copies only the list; the entries are shared objects, so the assignments
                // below change the entries held in demoSets.
                selectedModelsDemoMode = data.selectedModels.ToList();

                foreach (var obj in selectedModelsDemoMode)
                {
                    if (layoutDataTuple.isPrefab && obj.selectedModel.isPrefab)
                    {
                        if (obj.modelname == layoutDataTuple.gameObject.name)
                        {
                            obj.selectedModel.prefabData = layoutDataTuple.prefabData;
                            obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                        }
                    }
                    else if (!layoutDataTuple.isPrefab && !obj.selectedModel.isPrefab)
                    {
                        // UnityEngine.Object's bool test is false both for null and for destroyed
                        // components.
                        if (layoutDataTuple.externalHandler)
                        {
                            if (obj.modelPath == layoutDataTuple.externalHandler.ModelReference.FilePath)
                            {
                                obj.selectedModel.m_DummyThumbnailHandler = layoutDataTuple.m_DummyThumbnailHandler;
                                obj.selectedModel.externalHandler = layoutDataTuple.externalHandler;
                                obj.selectedModel.uuid = layoutDataTuple.uuid;
                                obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                            }
                        }
                        else
                        {
                            if (obj.modelPath == layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath)
                            {
                                obj.selectedModel.m_DummyThumbnailHandler = layoutDataTuple.m_DummyThumbnailHandler;
                                obj.selectedModel.externalHandler = layoutDataTuple.externalHandler;
                                obj.selectedModel.uuid = layoutDataTuple.uuid;
                                obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deserialize json to populate the prefabData and DummyThumbnailData in the add list
    /// </summary>
    public void PopulateSavedJson()
    {
        // Unlike PopulateSavedJsonAtStart, the imported model's path is read from the component on
        // the entry's current gameObject (ModelGridSceneHandler if present, else
        // DummyThumbnailHandler), so each imported entry needs a gameObject already assigned, as
        // the start pass does for the entries it matched.
        foreach (LayoutDataTuple layoutDataTuple in Singleton<LayoutDataHandler>.Instance.elements)
        {
            foreach (var data in demoSets.Sets)
            {
                selectedModelsDemoMode = data.selectedModels.ToList();

                foreach (var obj in selectedModelsDemoMode)
                {
                    // Prefabs are matched by name exactly as in PopulateSavedJsonAtStart.
                    if (layoutDataTuple.isPrefab && obj.selectedModel.isPrefab)
                    {
                        if (obj.modelname == layoutDataTuple.gameObject.name)
                        {
                            obj.selectedModel.prefabData = layoutDataTuple.prefabData;
                            obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                        }
                    }
                    else if(!layoutDataTuple.isPrefab && !obj.selectedModel.isPrefab)
                    {
                        if (layoutDataTuple.externalHandler)
                        {
                            if (obj.selectedModel.gameObject.GetComponent<ModelGridSceneHandler>())
                            {
                                if (obj.selectedModel.gameObject.GetComponent<ModelGridSceneHandler>().ModelReference.FilePath == layoutDataTuple.externalHandler.ModelReference.FilePath)
                                {
                                    obj.selectedModel.externalHandler = layoutDataTuple.externalHandler;
                                    obj.selectedModel.m_DummyThumbnailHandler = layoutDataTuple.m_DummyThumbnailHandler;
                                    obj.selectedModel.uuid = layoutDataTuple.uuid;
                                    obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                                }
                            }
                            else
                            {
                                if (obj.selectedModel.gameObject.GetComponent<DummyThumbnailHandler>().m_FileImportSaveData.filepath == layoutDataTuple.externalHandler.ModelReference.FilePath)
                                {
                                    obj.selectedModel.externalHandler = layoutDataTuple.externalHandler;
                                    obj.selectedModel.m_DummyThumbnailHandler = layoutDataTuple.m_DummyThumbnailHandler;
                                    obj.selectedModel.uuid = layoutDataTuple.uuid;
                                    obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                                }
                            }
                        }
                        else
                        {
                            // When the element has no external handler, the entry's
                            // externalHandler is left as it was; only the dummy handler, uuid and
                            // gameObject change.
                            if (obj.selectedModel.gameObject.GetComponent<ModelGridSceneHandler>())
                            {
                                if(obj.selectedModel.gameObject.GetComponent<ModelGridSceneHandler>().ModelReference.FilePath == layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath)
                                {
                                    obj.selectedModel.m_DummyThumbnailHandler = layoutDataTuple.m_DummyThumbnailHandler;
                                    obj.selectedModel.uuid = layoutDataTuple.uuid;
                                    obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                                }
                            }
                            else
                            {
                                if (obj.selectedModel.gameObject.GetComponent<DummyThumbnailHandler>().m_FileImportSaveData.filepath == layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath)
                                {
                                    obj.selectedModel.m_DummyThumbnailHandler = layoutDataTuple.m_DummyThumbnailHandler;
                                    obj.selectedModel.uuid = layoutDataTuple.uuid;
                                    obj.selectedModel.gameObject = layoutDataTuple.gameObject;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void SaveJsonData()
    {
        // Writes whatever demoSets holds at the time, including a Preview set if one was appended,
        // replacing the file's previous content.
        string json = JsonUtility.ToJson(demoSets);
        File.WriteAllText(demoSerializerFilePath, json);
    }

    public void SaveDemoList()
    {
        // A set is saved only when its name is unused; a taken name shows the warning panel
        // instead.
        if (demoSets.Sets.Find(x => x.demoListName == demoNameTextField) is null)
        {
            SaveDemo();
        }
        else
        {
            demoNameWarningPanel.SetActive(true);   
        }
    }

    /// <summary>
    /// With isOverwrite true, the existing set with this name is replaced; with false, the app
    /// returns to the explore menu and reopens demo settings in edit mode with DemoPlay's model
    /// list cleared.
    /// </summary>
    public void ShowDialogue(bool isOverwrite)
    {
        if(isOverwrite)
        {      
            // Removes every demo with this name before OkButton saves the replacement. A set removed
            // ahead of the highlighted one moves it up a place, so its 1-based index follows.
            int takenIndex = demoSets.Sets.FindIndex(x => x.demoListName == demoNameTextField);
            // selectedHighlightedIndex is 1-based, hence the minus one: with the highlight at 3
            // (index 2) and the taken name at index 0, the highlight becomes 2.
            if (takenIndex != -1 && takenIndex < Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex - 1)
            {
                Singleton<DynamicDemoSetList>.Instance.selectedHighlightedIndex--;
            }
            demoSets.Sets.RemoveAll(x => x.demoListName == demoNameTextField);

            // After a preview, the set named before preview is deleted with its folder; the
            // thumbnail folder is then reinitialized and the destination folder wiped before
            // OkButton runs.
            if(Singleton<DemoSettings>.Instance.fromPreview)
            {
                DeleteDemoSetWithDirectory(demoNameBeforePreview);
            }

            Singleton<DemoSettings>.Instance.InitializeThumbnailPersistentDirectory();
            
            if (Directory.Exists(Singleton<DemoSettings>.Instance._dstDirectory))
            {
                Directory.Delete(Singleton<DemoSettings>.Instance._dstDirectory, true);
            }
            Singleton<DemoSettings>.Instance.fromPreview = false;
            Singleton<DemoSettings>.Instance.OkButton();
        }
        else
        {
            Singleton<MenuController>.Instance.GoToExploreMenu();
            Singleton<DynamicDemoSetList>.Instance.GoToDemosettings();
            Singleton<DemoPlay>.Instance.m_DemoModels.Clear();
            Singleton<DemoPlay>.Instance.DemoLoop = false;
            Singleton<DynamicDemoSetList>.Instance.EditButtonPress = true;
        }
        // The warning panel closes after either choice.
        demoNameWarningPanel.SetActive(false);
    }

    /// <summary>
    /// Builds a new DemoSet from the panel fields and the chosen models, appends it, writes the
    /// file, copies thumbnails, shows a localized toast and starts playing the new set.
    /// </summary>
    public void SaveDemo()
    {
        // An empty name saves nothing.
        if (demoNameTextField == "")
        {
            return;
        }
        if (Singleton<DemoSettings>.Instance.fromPreview)
        {
             DeleteDemoSetWithDirectory(demoNameBeforePreview);
        }
        Singleton<CreateDemo>.Instance.DestroyDemoSet();

        List<SelectedModelsForDemo> selectedModelsForDemo = new List<SelectedModelsForDemo>();
        Singleton<DemoPlay>.Instance.DemoLoop = false;

        // for editing existing sets or pressing the order arrows (self - contained scene)
        if (Singleton<DemoPlay>.Instance.m_DemoModels.Count != 0)
        {
            // DemoPlay's models are used whenever it holds any, otherwise CreateDemo's list. Each
            // entry records a name and a path: a prefab's gameObject name and
            // prefabData.Directory, an imported model's external handler name and file path, or
            // else its dummy thumbnail's name and import path.
            foreach (LayoutDataTuple layoutDataTuple in Singleton<DemoPlay>.Instance.m_DemoModels)
            {
                SelectedModelsForDemo data;

                if (layoutDataTuple.isPrefab)
                {
                    data = new SelectedModelsForDemo(layoutDataTuple.gameObject.name, layoutDataTuple.prefabData.Directory, layoutDataTuple);
                }
                else
                {
                    if (layoutDataTuple.externalHandler)
                    {
                        data = new SelectedModelsForDemo(layoutDataTuple.externalHandler.name, layoutDataTuple.externalHandler.ModelReference.FilePath, layoutDataTuple);
                    }
                    else
                    {
                        data = new SelectedModelsForDemo(layoutDataTuple.m_DummyThumbnailHandler.name, layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath, layoutDataTuple);
                    }
                }             
                selectedModelsForDemo.Add(data);
            }
        }
        // after saving for Creating new set (self - contained scene)
        else
        {
            // Same conversion, reading the tuple wrapped in each ModelDataForDemo.
            foreach (ModelDataForDemo modelData in Singleton<CreateDemo>.Instance.m_DemoModels)
            {
                SelectedModelsForDemo data;
                if (modelData.layoutDataTuple.isPrefab)
                {
                    data = new SelectedModelsForDemo(modelData.layoutDataTuple.gameObject.name, modelData.layoutDataTuple.prefabData.Directory, modelData.layoutDataTuple);
                }
                else
                {
                    if (modelData.layoutDataTuple.externalHandler)
                    {
                        data = new SelectedModelsForDemo(modelData.layoutDataTuple.externalHandler.name, modelData.layoutDataTuple.externalHandler.ModelReference.FilePath, modelData.layoutDataTuple);
                    }
                    else
                    {
                        data = new SelectedModelsForDemo(modelData.layoutDataTuple.m_DummyThumbnailHandler.name, modelData.layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath, modelData.layoutDataTuple);
                    }
                }
                selectedModelsForDemo.Add(data);
            }
        }

        bgmIndex = Singleton<DemoSettings>.Instance.bgmDropdown.value;
        // The constructor receives the raw fields; empty values are replaced on the new set below,
        // not on this component's fields.
        DemoSet newSet = new DemoSet(demoNameTextField, bgmSelectedName, transitionName, intervalDropdownName, isLoop, isShuffle, isAutoSlideShow, isKeepCameraPosition, isPasswordLock, selectedModelsForDemo, bgmIndex);
        demoNameUpdatedBeforePreview = demoNameTextField;

        if (String.IsNullOrEmpty(bgmSelectedName))
        {
            newSet.bgmSelectedName = "None";
        }
        if (String.IsNullOrEmpty(transitionName))
        {
            newSet.transitionName = "None";
        }
        // An empty interval falls back to "2 sec" here, while SetDefaultValuesToDemoSettings uses
        // "5 sec".
        if (String.IsNullOrEmpty(intervalDropdownName))
        {
            newSet.intervalDropdownName = "2 sec";
        }
        
        // Appended last, so its index is Sets.Count - 1 when the file is written.
        demoSets.Sets.Add(newSet);
        m_CurrentDemoSetIndex = demoSets.Sets.IndexOf(newSet);
        SaveJsonData();

        // Thumbnails are copied from the 2D thumbnail path into DemoSettings' destination folder
        // after the JSON is written, and that folder is then reinitialized.
        Singleton<DemoSettings>.Instance.CopyThumbnails(Singleton<Thumbnail2D_Handler>.Instance.combinedPath, Singleton<DemoSettings>.Instance._dstDirectory);
        Singleton<DemoSettings>.Instance.InitializeThumbnailPersistentDirectory();

        InitializeAudio(bgmSelectedName, bgmIndex);
        // For a dropdown value above 3 with no stored audio path, the browser's audio folder and
        // the selected name are recorded.
        if(bgmIndex > 3 && AudioFilePath == "")
        {
            AudioFilePath = Singleton<BGMFileBrowser>.Instance.audioFolder;
            AudioName = bgmSelectedName;
            if (AudioName != bgmSelectedName)
            {
                Singleton<DemoSettings>.Instance.DeleteAudioFilesFromDemoSet(Singleton<DemoSettings>.Instance._dstDirectory);
                Singleton<DemoSettings>.Instance.CopyAudioForPreview(bgmSelectedName);
            }
        }

        string savedSuffix = null;
        string toastText = null;
        // Chooses the "Saved" suffix for the UI language and appends it to the demo name, so
        // "Tour" in English shows "Tour Saved"; the two numbered cases and the default reuse the
        // English or French text.
        switch (SettingsPanelController.settings.language.languageToUse)
        {
            case Language.ENGLISH: // English 
                savedSuffix = " Saved";
                toastText = demoNameTextField + savedSuffix;
                break;
            case Language.CHINESE_T:
                 savedSuffix = " 已保存";
                toastText = demoNameTextField + savedSuffix;
                break;
            case Language.FRENCH: // French
                savedSuffix = " Enregistré";
                toastText = demoNameTextField + savedSuffix;
                break;
            case Language.JAPANESE: // Japanese
                savedSuffix = " を保存しました";
                toastText = demoNameTextField + savedSuffix;
                break;
            case 4:
                savedSuffix = " Saved";
                toastText = demoNameTextField + savedSuffix;
                break;
            case 5:
                savedSuffix = " Enregistré";
                toastText = demoNameTextField + savedSuffix;
                break;
            default:
                savedSuffix = " Saved";
                toastText = demoNameTextField + savedSuffix;
                break;
        }
        Singleton<DemoModeToastMessages>.Instance.EnableToastMessages(DemoToast.DEMONAMESAVED, toastText);
        // StartDemoPlay takes the index plus one, so the first set (index 0) is played as 1.
        Singleton<DemoPlay>.Instance.StartDemoPlay(m_CurrentDemoSetIndex+1);
    }

    /// <summary>
    /// Saving the current demo for preview mode.
    /// This demo string is stored in the last index of demoSets.
    /// If there is no string being edited from preview, the index value is -1
    /// otherwise there will be the specific demo string.
    /// Therefore, demoSets.Sets.Last() refers to the "preview" at the time of the first preview is pressed.
    /// </summary>
    public void SaveDemoForPreview()
    {
        // Remembers the typed name so a later save or overwrite can delete the set stored under
        // it.
        demoNameBeforePreview = demoNameTextField;
        // Skipped when the current set is itself the Preview set, so repeated previews keep the
        // original set's name.
        if(Singleton<DemoPlay>.Instance.m_CurrentDemoSet != null && Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName != "Preview")
        {
             demoNameUpdatedBeforePreview = Singleton<DemoPlay>.Instance.m_CurrentDemoSet.demoListName;
        }

        isPreview = true;
        List<SelectedModelsForDemo> selectedModelsForDemo = new List<SelectedModelsForDemo>();

        // Models come from DemoPlay or CreateDemo and are converted exactly as in SaveDemo.
        if (Singleton<DemoPlay>.Instance.m_DemoModels.Count != 0 )
        {
            foreach (LayoutDataTuple layoutDataTuple in Singleton<DemoPlay>.Instance.m_DemoModels)
            {
                if (layoutDataTuple.isPrefab)
                {
                    SelectedModelsForDemo data = new SelectedModelsForDemo(layoutDataTuple.gameObject.name, layoutDataTuple.prefabData.Directory, layoutDataTuple);
                    selectedModelsForDemo.Add(data);
                }
                else
                {
                    if (layoutDataTuple.externalHandler)
                    {
                        SelectedModelsForDemo data = new SelectedModelsForDemo(layoutDataTuple.externalHandler.name, layoutDataTuple.externalHandler.ModelReference.FilePath, layoutDataTuple);
                        selectedModelsForDemo.Add(data);
                    }
                    else
                    {
                        SelectedModelsForDemo data = new SelectedModelsForDemo(layoutDataTuple.m_DummyThumbnailHandler.name, layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath, layoutDataTuple);
                        selectedModelsForDemo.Add(data);
                    }
                }
            }
        }
        else
        {
            foreach (ModelDataForDemo modelData in Singleton<CreateDemo>.Instance.m_DemoModels)
            {
                if (modelData.layoutDataTuple.isPrefab)
                {
                    SelectedModelsForDemo data = new SelectedModelsForDemo(modelData.layoutDataTuple.gameObject.name, modelData.layoutDataTuple.prefabData.Directory, modelData.layoutDataTuple);
                    selectedModelsForDemo.Add(data);
                }
                else
                {
                    if (modelData.layoutDataTuple.externalHandler)
                    {
                        SelectedModelsForDemo data = new SelectedModelsForDemo(modelData.layoutDataTuple.externalHandler.name, modelData.layoutDataTuple.externalHandler.ModelReference.FilePath, modelData.layoutDataTuple);
                        selectedModelsForDemo.Add(data);
                    }
                    else
                    {
                        SelectedModelsForDemo data = new SelectedModelsForDemo(modelData.layoutDataTuple.m_DummyThumbnailHandler.name, modelData.layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath, modelData.layoutDataTuple);
                        selectedModelsForDemo.Add(data);
                    }
                }
            }
        }

        Singleton<DemoPlay>.Instance.DemoLoop = false;

        bgmIndex = Singleton<DemoSettings>.Instance.bgmDropdown.value;

        InitializeAudio(bgmSelectedName, bgmIndex);
        // For dropdown values above 3, an empty audio path is filled from the browser's folder;
        // otherwise a selection differing from AudioName is copied for preview.
        if (bgmIndex > 3)
        {
            if (AudioFilePath == "")
            {
                AudioFilePath = Singleton<BGMFileBrowser>.Instance.audioFolder;
                AudioName = bgmSelectedName;
            }
            else if (AudioName != bgmSelectedName)
            {
                Singleton<DemoSettings>.Instance.CopyAudioForPreview(bgmSelectedName);
            }
        }       

        DemoSet newSet = new DemoSet(demoNameTextField, bgmSelectedName, transitionName, intervalDropdownName, isLoop, isShuffle, isAutoSlideShow, isKeepCameraPosition, isPasswordLock, selectedModelsForDemo, bgmIndex);

        if (String.IsNullOrEmpty(bgmSelectedName))
        {
            newSet.bgmSelectedName = "None";
        }
        if (String.IsNullOrEmpty(transitionName))
        {
            newSet.transitionName = "None";
        }
        if (String.IsNullOrEmpty(intervalDropdownName))
        {
            newSet.intervalDropdownName = "2 sec";
        }
        // The set is named Preview whatever was typed; it is appended to demoSets but not written
        // to the file here.
        newSet.demoListName = "Preview";
        demoSets.Sets.Add(newSet);
        m_CurrentDemoSetIndex = demoSets.Sets.IndexOf(newSet);
    }

    /// <summary>
    /// Records a chosen audio file; the display name drops the extension, so "theme.wav" becomes
    /// "theme". The settings panel is hidden before the browser adds the file.
    /// </summary>
    public void InitializeStringAudio( string path, string name)
    {
        AudioFilePath = path;
        AudioName = name;
        bgmSelectedName = Path.GetFileNameWithoutExtension(name);

        Singleton<DemoSettings>.Instance.DemoSettingsPanel.Activate(false);
        Singleton<BGMFileBrowser>.Instance.AddNewAudio(path, name);
    }

    public void InitializeAudio(string name, int index)
    {
        if (index > Singleton<BGMFileBrowser>.Instance.loadedAudios.Count + Singleton<BGMFileBrowser>.Instance.defaultAudios.Length)
        {
            return;
        }
    }

    /// <summary>
    /// Deletes the existing demo from the add list and json
    /// along with the audio file and thumbnail screenshot in the respective directories
    /// </summary>
    /// <param name="demoSetName"></param>
    public void DeleteDemoSet(string demoSetName)
    {
        // Removes only the first set with this name, deletes its DemoAudioAndThumbnails folder
        // with all its contents, then writes the file; an unknown name changes nothing.
        int index = demoSets.Sets.FindIndex(item => item.demoListName == demoSetName);

        if (index != -1)
        {
            demoSets.Sets.RemoveAt(index);

            string audioDirectoryPath = Path.Combine(Application.persistentDataPath, "DemoAudioAndThumbnails", demoSetName);
            if (Directory.Exists(audioDirectoryPath))
            {
                Directory.Delete(audioDirectoryPath, true);
            }     
            File.WriteAllText(demoSerializerFilePath, JsonUtility.ToJson(demoSets));
        }
    }

    /// <summary>
    /// Deletes the demo string from json based on the demoset name
    /// Used when the demo is edited
    /// </summary>
    /// <param name="demoSetName"></param>
    public void DeleteDemoSetWithJson(string demoSetName)
    {
        // Removes only the JSON entry; the set's audio and thumbnail folder stays on disk.
        int index = demoSets.Sets.FindIndex(item => item.demoListName == demoSetName);

        if (index != -1)
        {
            demoSets.Sets.RemoveAt(index);
            File.WriteAllText(demoSerializerFilePath, JsonUtility.ToJson(demoSets));
        }
    }

    /// <summary>
    /// Deletes demo from the existing demo strings based on the demo name and the directory
    /// </summary>
    /// <param name="demoSetName"></param>
    public void DeleteDemoSetWithDirectory(string demoSetName)
    {
        // Removes the set from memory without writing the file; the folder deleted is the one
        // named by demoNameBeforePreview, whatever name is passed in.
        int index = demoSets.Sets.FindIndex(item => item.demoListName == demoSetName);

        if (index != -1)
        {
            demoSets.Sets.RemoveAt(index);

            string audioDirectoryPath = Path.Combine(Application.persistentDataPath, "DemoAudioAndThumbnails", demoNameBeforePreview);
            if (Directory.Exists(audioDirectoryPath))
            {
                Directory.Delete(audioDirectoryPath, true);
            }
        }
    }

    /// <summary>
    /// Deletes a model from the demo set, updates the corresponding element in the match list, and saves the updated demo data to the JSON file.
    /// This function is invoked when a model is deleted.
    /// </summary>
    /// <param name="removedTuple"></param>
    public void DeleteModelFromDemoSet(LayoutDataTuple removedTuple)
    {
        // demoSetIndex is advanced alongside the foreach so it equals the position of data in
        // demoSets.Sets.
        int demoSetIndex = -1;
        LayoutDataTuple tempTuple = removedTuple;
        foreach (var data in demoSets.Sets)
        {
            // Iterating a copy lets entries be removed from the stored list without breaking this
            // enumeration.
            selectedModelsDemoMode = data.selectedModels.ToList();
            demoSetIndex++;
            foreach (var obj in selectedModelsDemoMode)
            {
                if(obj.selectedModel.isPrefab && removedTuple.isPrefab)
                {
                    if (obj.selectedModel.gameObject.name == removedTuple.gameObject.name)
                    {
                        // Finds the first stored entry with this modelname, which may be an
                        // earlier entry with the same name rather than obj itself.
                        string currentName = obj.modelname;
                        var objectToRemove = demoSets.Sets[demoSetIndex].selectedModels.Find(obj => obj.modelname == currentName);
                        int indexToRemove = demoSets.Sets[demoSetIndex].selectedModels.IndexOf(objectToRemove);
                        // The index is taken from the stored list, so earlier removals in this
                        // demo do not shift it.
                        demoSets.Sets[demoSetIndex].selectedModels.RemoveAt(indexToRemove);

                        if (demoSets.Sets[demoSetIndex].selectedModels.Count == 0)
                        {
                            // Removing a set would invalidate the outer foreach, so the file is
                            // written and the search restarts from the first set; with sets A [X]
                            // and B [X, Y], deleting X empties A, and the restart finds X in B
                            // (now index 0) and leaves B as [Y].
                            demoSets.Sets.RemoveAt(demoSetIndex);
                            File.WriteAllText(demoSerializerFilePath, JsonUtility.ToJson(demoSets));
                            DeleteModelFromDemoSet(tempTuple);
                            return;
                        }
                    }
                }
                else if(!obj.selectedModel.isPrefab && !removedTuple.isPrefab)
                {
                    // Each side's path comes from its external handler when present, else from the
                    // dummy thumbnail's import data.
                    string currentModelFilePath;
                    if (!obj.selectedModel.externalHandler)
                    {
                        currentModelFilePath = obj.selectedModel.m_DummyThumbnailHandler.m_FileImportSaveData.filepath;
                    }
                    else
                    {
                        currentModelFilePath = obj.selectedModel.externalHandler.ModelReference.FilePath;
                    }
                    string removedModelFilePath;
                    if (!removedTuple.externalHandler)
                    {
                        removedModelFilePath = removedTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath;
                    }
                    else
                    {
                        removedModelFilePath = removedTuple.externalHandler.ModelReference.FilePath;
                    }
                    List<SelectedModelsForDemo> filteredList = new List<SelectedModelsForDemo>();

                    // Only imported entries are candidates; prefab entries never match here.
                    foreach (var loadedData in demoSets.Sets[demoSetIndex].selectedModels)
                    {
                        if (!loadedData.selectedModel.isPrefab)
                            filteredList.Add(loadedData);
                    }

                    /// When deleting a model from the scene, there is a warning in SameMatchesHandler
                    /// but, in this place we perform deleting for the sets that have such a model.
                    if (currentModelFilePath == removedModelFilePath)
                    {
                        int index = -1;
                        // An entry without an external handler makes this lookup throw; the
                        // exception is only logged and index stays -1, so the loop below decides.
                        try
                        {
                                /// First, check that the same model exists in the list described with the external path
                            index = filteredList.FindIndex(obj => obj.selectedModel.externalHandler.ModelReference.FilePath == currentModelFilePath);
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning(e);
                        }
                        // Used when nothing below matches: the first entry of this set.
                        SelectedModelsForDemo objectToRemove = selectedModelsDemoMode[0];
                        /// directory external model
                        if (index != -1)
                        {
                            objectToRemove = filteredList.Find(obj => obj.selectedModel.externalHandler.ModelReference.FilePath == currentModelFilePath);
                        }
                        // dummy or diorama external
                        else
                        {
                            // Dioramas are matched on modelname, other imported models on their
                            // file path; the last match wins.
                            for (int i = 0; i < filteredList.Count; i++)
                            {
                                if(!filteredList[i].selectedModel.isDiorama)
                                {
                                    if (currentModelFilePath == (filteredList[i].selectedModel.externalHandler ? filteredList[i].selectedModel.externalHandler.ModelReference.FilePath : filteredList[i].selectedModel.m_DummyThumbnailHandler.m_FileImportSaveData.filepath))
                                    {
                                        objectToRemove = filteredList[i]; 
                                    }
                                }
                                else
                                {
                                    if (currentModelFilePath == filteredList[i].modelname)
                                    {
                                        objectToRemove = filteredList[i];
                                    }
                                }
                            }
                        }

                        int indexToRemove = demoSets.Sets[demoSetIndex].selectedModels.IndexOf(objectToRemove);
                        demoSets.Sets[demoSetIndex].selectedModels.RemoveAt(indexToRemove);

                        // Same restart as in the prefab branch when the set becomes empty.
                        if (demoSets.Sets[demoSetIndex].selectedModels.Count == 0)
                        {
                            demoSets.Sets.RemoveAt(demoSetIndex);
                            File.WriteAllText(demoSerializerFilePath, JsonUtility.ToJson(demoSets));
                            DeleteModelFromDemoSet(tempTuple);
                            return;
                        }
                    }
                }
            }
        }
        // Written once at the end when no set was emptied; each restart writes before recursing.
        File.WriteAllText(demoSerializerFilePath, JsonUtility.ToJson(demoSets));
    }

    /// <summary>
    /// Refilling used in Demo Settings Panel.
    /// Reads Json to recreate the list each time the panel is opened.
    /// </summary>
    /// <param name="currentIndex"></param>
    public void RefillDemoData(int currentIndex)
    {   
        // Only the set at currentIndex is used; an index outside the list leaves every field
        // unchanged.
        foreach (var data in demoSets.Sets)
        {
            if (demoSets.Sets.IndexOf(data) == currentIndex)
            {
                // While the panel is being edited, only the typed name is pushed back into the
                // input field and the other choices stay as they are.
                if (Singleton<DemoSettings>.Instance.DemoSettingsEditingFlag)
                {
                    demoNameTextField = inputField.text = demoNameTextField;
                    Singleton<DemoSettings>.Instance.DemoSettingsUI();
                }
                else
                {
                    demoNameTextField = inputField.text = data.demoListName;
                    bgmSelectedName = data.bgmSelectedName;
                    transitionName = data.transitionName;
                    intervalDropdownName = data.intervalDropdownName;
                    isLoop = data.isLoop;
                    isShuffle = data.isShuffle;
                    isAutoSlideShow = data.isAutoSlideShow;
                    isKeepCameraPosition = data.isKeepCameraPosition;
                    isPasswordLock = data.isPasswordLock;
                    bgmIndex = data.bgmIndex;
                    // Assigns the stored list itself, not a copy, so changes made through
                    // selectedModelsDemoMode reach the saved set.
                    selectedModelsDemoMode = data.selectedModels;
                    Singleton<DemoSettings>.Instance.DemoSettingsUI();
                }
            }
        }
    }
}
