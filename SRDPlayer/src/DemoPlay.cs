/*
 * Plays a demo set: its models are copied into a play list, shuffled or put back in saved order,
 * and shown one at a time in the viewer with a timed hold, optional fade transitions, background
 * audio and an access level taken from the set's lock flags. StartDemoPlay builds the list and
 * hands off to a start coroutine, which launches DemoPlayCoroutine. That driver starts
 * LoadDemoModelCoroutine for each index and polls loadModelExecutionStopped, which the loader sets
 * only after its model is shown and its hold has ended. m_DemoPlayStatus gates every loop and is
 * cleared by StopAllCoroutineDemoPlay. Resume, Reset and the next/previous methods stop the stored
 * coroutine handles and restart the driver from m_CurrentModelIndex or zero.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SRDPlayer.Theme;
using UnityEngine.Localization;


public class DemoPlay : Singleton<DemoPlay>
{
    /// <summary>
    /// Play order of the current set's models; shuffling and reordering act on this list, not on
    /// the set's selectedModels.
    /// </summary>
    public List<LayoutDataTuple> m_DemoModels = new List<LayoutDataTuple>();
    public DemoPlayButtonPress m_CurrentDemoPlayButton;

    /// <summary>
    /// Readiness flag for converted thumbnail models; this class only clears it, so the loader's
    /// wait ends when another component sets it.
    /// </summary>
    public bool done;
    /// <summary>
    /// Gate for all playback loops: while false, the driver breaks out and the loader skips its
    /// body.
    /// </summary>
    public bool m_DemoPlayStatus;

    public DemoSet m_CurrentDemoSet;

    public LayoutDataTuple currentDataTuple;

    /// <summary>
    /// Index into m_DemoModels of the model last loaded; the next/previous methods and
    /// ResumeDemoPlay continue from it.
    /// </summary>
    public int m_CurrentModelIndex;

    string intervalString;
    /// <summary>
    /// Hold time in seconds per model, parsed from the set's interval dropdown text.
    /// </summary>
    int m_interval;

    /// <summary>
    /// Handles kept so each coroutine can be stopped before it is started again.
    /// </summary>
    private Coroutine demoPlayCoroutine, loadDemoModelCoroutine, startCoroutine;
    /// <summary>
    /// Handshake between driver and loader: the loader sets it true when finished and the driver
    /// clears it before the next load.
    /// </summary>
    private bool loadModelExecutionStopped;
    private readonly string DEMO_SAMPLE = "Demo_Sample";

    public bool demoListHaveDiorama;
    public bool loadModelDioramaExecutionStopped;

    public bool DemoLoop;

    public MaterialParamController m_MaterialParamController;

    /// <summary>
    /// Selects the transition branch for the next load (fade out first, then fade in); cleared
    /// after every load.
    /// </summary>
    public bool isMouseOrKeyTiggerd;

    private void Start()
    {
        m_DemoPlayStatus = true;
    }

    public void StartDemoPlay(int i)
    {
        // Reloads the saved sets so the index below reads current data.
        DemoModeSerializer.Instance.PopulateSavedJson();
        m_DemoModels.Clear();
        // The argument is one-based: StartDemoPlay(1) picks Sets[0]; 0 or a value above the set
        // count throws.
        m_CurrentDemoSet = DemoModeSerializer.Instance.demoSets.Sets[i - 1];

        foreach (SelectedModelsForDemo selectedModelEntry in m_CurrentDemoSet.selectedModels)
        {
            m_DemoModels.Add(selectedModelEntry.selectedModel);
        }
        for (int modelIndex = 0; modelIndex < m_DemoModels.Count; modelIndex++)
        {
            // Only non-prefab dioramas mark the list as holding a diorama and have their contained
            // model names looked up.
            if (m_DemoModels[modelIndex].isDiorama && !m_DemoModels[modelIndex].isPrefab)
            {
                demoListHaveDiorama = true;
                DioramaDataSerializer.Instance.GetModelsNameOnDiorama(m_DemoModels[modelIndex].m_DummyThumbnailHandler.m_FileImportSaveData.modelName);
            }
        }

        MenuController.Instance.ConvertDioramaPrefabsModels_Demo();

        // DemoLoop is only ever set here, never cleared, so a non-looping set started later keeps
        // an earlier true value.
        if (m_CurrentDemoSet.isLoop)
        {
            DemoLoop = true;
        }
        if (startCoroutine != null)
        {
            StopCoroutine(startCoroutine);
        }
        // Any pending start is cancelled so repeated calls cannot run two starts.
        startCoroutine = StartCoroutine(StartDemoPlay_after(i));
    }

    private IEnumerator StartDemoPlay_after(int i)
    {
        // Holds the start while loadModelDioramaExecutionStopped is true; the assignment after it
        // leaves the flag false.
        yield return new WaitUntil(() => !loadModelDioramaExecutionStopped);
        loadModelDioramaExecutionStopped = false;

        // Playback starts only from the demo selection or demo settings menus; from any other menu
        // this coroutine ends with no effect.
        if (MenuController.Instance.ActiveMenuCategory == MenuCategory.SELECTDEMO || MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOSETTINGS)
        {
            DemoModeSerializer.Instance.PopulateSavedJson();

            DemoSettings.Instance.isDemoPlay = true;

            m_CurrentDemoPlayButton = DemoPlayButtonPress.NONE;

            m_DemoPlayStatus = true;

            KeepCameraData.Instance.ClearKeepData();

            MenuController.Instance.GoToDemoPlayMenu();

            ShuffleDemoSet();

            // The dropdown text carries a " sec" suffix, e.g. "10 sec" becomes "10" and m_interval
            // 10; int.Parse throws if what remains is not an integer.
            intervalString = m_CurrentDemoSet.intervalDropdownName.Replace(" sec", "");
            m_interval = int.Parse(intervalString);

            DemoSettings.Instance.GeneratePathOfAudio(m_CurrentDemoSet.demoListName);
            DemoSettings.Instance.LoadAudioViaIndex(m_CurrentDemoSet.bgmIndex, m_CurrentDemoSet.bgmSelectedName);

            CheckAccessLevel();

            // The start toast shows only when coming from the selection menu; the built-in "Demo
            // Sample" name is replaced by its localized text.
            if (MenuController.Instance.LastMenuCategory == MenuCategory.SELECTDEMO)
                DemoModeToastMessages.Instance.EnableToastMessages(DemoToast.DEMOPLAY, m_CurrentDemoSet.demoListName == "Demo Sample" ? GetSampleDemoLocalizedString() : m_CurrentDemoSet.demoListName);

            if (demoPlayCoroutine != null)
            {
                StopCoroutine(demoPlayCoroutine);
            }
            if (loadDemoModelCoroutine != null)
            {
                StopCoroutine(loadDemoModelCoroutine);
            }
            // Both driver and loader are stopped first so playback always begins fresh at index 0.
            demoPlayCoroutine = StartCoroutine(DemoPlayCoroutine(0));
        }
    }

    String GetSampleDemoLocalizedString()
    {
        // Looks up the DEMO_SAMPLE entry in the SRDPlayerLocals string table for the current
        // locale.
        return new UnityEngine.Localization.LocalizedString("SRDPlayerLocals", DEMO_SAMPLE).GetLocalizedString();
    }

    private void ShuffleDemoSet()
    {
        // Each model is given a random key and sorted by it, which yields a new random order on
        // every call.
        if (DemoModeSerializer.Instance.isShuffle)
            m_DemoModels = m_DemoModels.OrderBy(x => UnityEngine.Random.value).ToList();
        else
        {
            // Without shuffle, the order is restored from the set whose name matches
            // demoNameUpdatedBeforePreview; if none matches, the list is left as it is.
            var checkDemoSetIndex = DemoModeSerializer.Instance.demoSets.Sets.FindIndex(x => x.demoListName == DemoModeSerializer.Instance.demoNameUpdatedBeforePreview);

            if (checkDemoSetIndex != -1)
            {
                List<SelectedModelsForDemo> selectedTuple = DemoModeSerializer.Instance.demoSets.Sets[checkDemoSetIndex].selectedModels;
                List<LayoutDataTuple> currenttuple = new List<LayoutDataTuple>();

                foreach (SelectedModelsForDemo s in selectedTuple)
                {
                    currenttuple.Add(s.selectedModel);
                }
                // Models are sorted by their position in that set; a model not found there gets -1
                // and moves to the front, and duplicates share their first position.
                m_DemoModels.Sort((a, b) => currenttuple.IndexOf(a).CompareTo(currenttuple.IndexOf(b)));
            }
        }
    }

    /// <summary>
    /// Check Access Level
    /// </summary>
    void CheckAccessLevel()
    {
        // Does nothing when no set is loaded.
        if (m_CurrentDemoSet != null)
        {
            if (!AccessLevelManager.Instance.m_CanTRS && !AccessLevelManager.Instance.m_CanChange)
            {
                AccessLevelManager.Instance.m_CurrentAccessLevel = AccessLevels.Access0;
            }

            AccessLevelManager.Instance.m_CurrentAccessLevel = AccessLevels.Access1;

            // For a password-locked set: TRS only gives Access2, change only gives Access3, both
            // give Access4, and neither leaves Access1; an unlocked set always gets Access4.
            if (m_CurrentDemoSet.isPasswordLock)
            {
                if (AccessLevelManager.Instance.m_CanTRS && !AccessLevelManager.Instance.m_CanChange)
                {
                    AccessLevelManager.Instance.m_CurrentAccessLevel = AccessLevels.Access2;
                }
                else if (AccessLevelManager.Instance.m_CanChange && !AccessLevelManager.Instance.m_CanTRS)
                {
                    AccessLevelManager.Instance.m_CurrentAccessLevel = AccessLevels.Access3;
                }
                else if (AccessLevelManager.Instance.m_CanTRS && AccessLevelManager.Instance.m_CanChange)
                {
                    AccessLevelManager.Instance.m_CurrentAccessLevel = AccessLevels.Access4;
                }
            }
            else
            {
                AccessLevelManager.Instance.m_CurrentAccessLevel = AccessLevels.Access4;
            }
        }
    }

    /// <summary>
    /// Rebuilds the current set from the reorder screen's temporary list, saves it to disk, returns
    /// to the demo play menu and restarts playback unless the edit button was pressed.
    /// </summary>
    public void UpdateCurrentDemoSet()
    {
        m_CurrentDemoSet.selectedModels.Clear();
        foreach (LayoutDataTuple item in DemoListReorder.Instance.tempList)
        {
            // Each entry stores a name and a path taken from whichever source the tuple has:
            // prefab directory, external model file, or else the thumbnail's import data.
            if (item.isPrefab)
            {
                SelectedModelsForDemo demoSets = new SelectedModelsForDemo(item.gameObject.name, item.prefabData.Directory, item);
                m_CurrentDemoSet.selectedModels.Add(demoSets);
            }
            else if (item.externalHandler)
            {
                SelectedModelsForDemo demoSets = new SelectedModelsForDemo(item.externalHandler.name, item.externalHandler.ModelReference.FilePath, item);
                m_CurrentDemoSet.selectedModels.Add(demoSets);
            }
            else
            {
                SelectedModelsForDemo demoSets = new SelectedModelsForDemo(item.m_DummyThumbnailHandler.name, item.m_DummyThumbnailHandler.m_FileImportSaveData.filepath, item);
                m_CurrentDemoSet.selectedModels.Add(demoSets);
            }
        }
        // The play list is rebuilt to match the new order, discarding any earlier shuffle.
        m_DemoModels.Clear();

        foreach (SelectedModelsForDemo i in m_CurrentDemoSet.selectedModels)
        {
            m_DemoModels.Add(i.selectedModel);
        }
        DemoModeContent demoSet = DemoModeSerializer.Instance.demoSets;
        var existingSet = demoSet.Sets.Find(set => set.demoListName == m_CurrentDemoSet.demoListName);

        // The JSON of all sets is written to the serializer's file once for each set whose name
        // matches; if none matches, nothing is saved.
        if (existingSet != null)
        {
            foreach (DemoSet set in demoSet.Sets)
            {
                if (set.demoListName == m_CurrentDemoSet.demoListName)
                {
                    // The matching stored set now shares the same selectedModels list object as
                    // the current set.
                    set.selectedModels = m_CurrentDemoSet.selectedModels;
                    System.IO.File.WriteAllText(DemoModeSerializer.demoSerializerFilePath, JsonUtility.ToJson(demoSet));
                }
            }

        }
        m_CurrentDemoPlayButton = DemoPlayButtonPress.NONE;

        m_DemoPlayStatus = true;

        MenuController.Instance.m_DemoPlay.Activate(true);
        DemoListReorder.Instance.ClearDemoReorderData();
        MenuController.Instance.m_DemoReorderList.DeActivate();

        // In edit mode the new order is saved but playback is not restarted.
        if (!DynamicDemoSetList.Instance.EditButtonPress)
        {
            if (demoPlayCoroutine != null)
            {
                StopCoroutine(demoPlayCoroutine);
            }
            if (loadDemoModelCoroutine != null)
            {
                StopCoroutine(loadDemoModelCoroutine);
            }
            demoPlayCoroutine = StartCoroutine(DemoPlayCoroutine(0));
        }
    }

    /// <summary>
    /// Drives playback from the given index: with auto slideshow it loads each model in turn,
    /// otherwise it loads only index 0.
    /// </summary>
    IEnumerator DemoPlayCoroutine(int index = 0)
    {
        loadModelExecutionStopped = false;

        if (m_CurrentDemoSet.isAutoSlideShow && m_DemoPlayStatus)
        {
            for (int i = index; i < m_DemoModels.Count; i++)
            {
                if (!m_DemoPlayStatus)
                {
                    break;
                }

                // The loader runs as its own coroutine; this loop then polls once per frame until
                // the loader reports it has finished.
                loadDemoModelCoroutine = StartCoroutine(LoadDemoModelCoroutine(i));

                while (!loadModelExecutionStopped)
                {
                    yield return null;
                }

                loadModelExecutionStopped = false;

                // Once loaded, a last model with exactly two children has its second child hidden.
                if (ViewerDisplayParent.Instance != null)
                    if (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1] != null)
                        if (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.childCount == 2) //Diorama base can be a child
                            ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.GetChild(1).gameObject.SetActive(false);

                yield return null;

                // If playback was stopped during this model, the driver stops itself here instead
                // of moving on.
                if (!m_DemoPlayStatus)
                    if (demoPlayCoroutine != null)
                        StopCoroutine(demoPlayCoroutine); //To make playback not skip model
            }
            // After a full pass the for loop leaves i at Count; the index is then advanced or
            // wrapped.
            if (m_CurrentModelIndex == m_DemoModels.Count)
            {
                m_CurrentModelIndex = 0;
            }
            else
            {
                m_CurrentModelIndex++;
            }

            // A looping set frees unused assets, reorders the list and starts a new driver from
            // index 0; StartCoroutine runs that driver up to its first yield before the lines
            // below run.
            if (m_CurrentDemoSet != null && m_CurrentDemoSet.isLoop && m_DemoPlayStatus)
            {
                // Unload Unused Assets before shuffling demo list
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                ShuffleDemoSet();

                if (demoPlayCoroutine != null)
                    StopCoroutine(demoPlayCoroutine);
                demoPlayCoroutine = StartCoroutine(DemoPlayCoroutine(0));

                if (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1] != null)
                    if (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.childCount == 2) //Diorama base can be a child
                        ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.GetChild(1).gameObject.SetActive(false);
                // The outer wait holds this run for one interval.
                yield return new WaitForSeconds(m_interval);
            }
        }
        else if (!m_CurrentDemoSet.isAutoSlideShow && m_DemoPlayStatus)
        {
            // Without auto slideshow only the first model is loaded; its base is hidden once it
            // has loaded.
            loadDemoModelCoroutine = StartCoroutine(LoadDemoModelCoroutine(0));
            while (!loadModelExecutionStopped)
            {
                yield return null;
            }
            if (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1] != null)
                if (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.childCount == 2) //Diorama base can be a child
                    ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads one model into the viewer and plays its transition and hold; out-of-range indexes or
    /// stopped playback skip straight to the vsync reset at the end.
    /// </summary>
    IEnumerator LoadDemoModelCoroutine(int i = 0)
    {
        if (m_DemoPlayStatus && i >= 0 && i < m_DemoModels.Count)
        {
            // A short wait to the next frame so a stop requested in the same frame can take effect
            // first.
            yield return new WaitForSeconds(.001f);

            if (ViewerDisplayParent.Instance != null && ViewerDisplayParent.Instance.ModelGameObjectList.Count != 0)
            {
                // The first displayed model's transform is saved before the viewer's children are
                // destroyed below.
                KeepCameraData.Instance.SaveTRS(ViewerDisplayParent.Instance.ModelGameObjectList[0].gameObject);
            }

            // A manual next/previous step fades the current model out first; vsync is enabled for
            // the fade and player input is blocked for its one second.
            if (isMouseOrKeyTiggerd && DemoModeSerializer.Instance.transitionName == "Fade In/Fade Out" && DemoModeSerializer.Instance.isAutoSlideShow)
            {
                QualitySettings.vSyncCount = 1;
                Controls.Instance.DisablePlayerInputs();
                LightFadingController.Instance.FadeOutDemoPlay();
                SingleViewScroll.Instance.blackScreen.SetActive(true);
                SingleViewScroll.Instance.FadeOut(1.0f);
                yield return new WaitForSeconds(1.0f);
                Controls.Instance.EnablePlayerInputs();
                QualitySettings.vSyncCount = 0;
            }

            // All of the viewer's current children are destroyed before the next model is built.
            foreach (Transform child in ViewerDisplayParent.Instance.transform)
            {
                Destroy(child.gameObject);
            }

            ViewerDisplayParent.Instance.ClearModelsDataInDiorama();

            if (done)
            {
                done = false;
            }

            ModelAnimationController.Instance.ClearAnimeLoadData();
            currentDataTuple = m_DemoModels[i];

            // A thumbnail that is not a diorama is converted to an external model in the explore
            // menu; the other cases are built directly from layout data.
            if (currentDataTuple.m_DummyThumbnailHandler && !currentDataTuple.isDiorama)
            {
                MenuController.Instance.GoToExploreMenuDemoPlay();
                yield return new WaitForSeconds(0.01f); // wait for open new scene. duplicated clearmodels code will be executed while convert thumb to external after 0.01sec.
                if (!m_DemoPlayStatus)
                    if (loadDemoModelCoroutine != null)
                        StopCoroutine(loadDemoModelCoroutine); //To make playback not skip model

                currentDataTuple.ConvertToExternalModel();

                // Playback is checked again after each wait, so a stop in mid-load ends the loader
                // before the demo menus are reactivated.
                yield return new WaitUntil(() => done);

                if (!m_DemoPlayStatus)
                    if (loadDemoModelCoroutine != null)
                        StopCoroutine(loadDemoModelCoroutine); //To make playback not skip model

                yield return new WaitForSeconds(0.5f);

                if (!m_DemoPlayStatus)
                    if (loadDemoModelCoroutine != null)
                        StopCoroutine(loadDemoModelCoroutine); //To make playback not skip model

                if (done)
                {
                    done = false;
                }

                MenuController.Instance.m_DemoPlay.Activate(true);
                if (DemoModeSerializer.Instance.isPreview)
                {
                    MenuController.Instance.m_DemoPreview.Activate(true);
                }
            }
            else
            {
                Debug.Log(currentDataTuple.gameObject.name + "Loading");
                // The model list is emptied here because the layout loaders below fill it again.
                ViewerDisplayParent.Instance.ModelGameObjectList.Clear();
                ViewerDisplayParent.Instance.ResetPositionAndScaleVDP();

                // A diorama resets the menu's grid and name caches, reads its contained models by
                // name, loads them and applies its saved orientation.
                if (currentDataTuple.isDiorama)
                {
                    ViewerDisplayParent.Instance.SelectVDParentInDiorama();

                    MenuController.Instance.gridIndex_ConvertThumb.Clear();
                    MenuController.Instance.gridIndex_Model_OnDiorama.Clear();
                    MenuController.Instance.modelName_OnDiorama.Clear();

                    var modelname = currentDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName;
                    MenuController.Instance.now_DioramaName = modelname;

                    DioramaDataSerializer.Instance.GetModelsNameOnDiorama(modelname);
                    DioramaDataSerializer.Instance.GetModelsDataOnDiorama(modelname);

                    MenuController.Instance.FindGridIndexThumbModel();

                    LayoutDataHandler.Instance.LoadDioramaModelsFromList();

                    ModelOrientationSerializer.Instance.ApplyLoadedDataForDiorama(modelname);
                }
                else
                {
                    LayoutDataHandler.Instance.LoadModelsFromList(currentDataTuple);
                    ViewerDisplayParent.Instance.SelectVDChildInDiorama();
                }
            }

            // The newest model in the list takes the viewer's auto-rotate state and the saved
            // material parameters.
            if (ViewerDisplayParent.Instance != null) 
            {
                if (ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1] != null)
                {
                    ViewerDisplayParent.Instance.ModelGameObjectList[ViewerDisplayParent.Instance.ModelGameObjectList.Count - 1].GetComponent<ModelTransformationHandler>().ShouldAutoRotate = ViewerDisplayParent.Instance.ModelAutoRotateState;
                    m_MaterialParamController.LoadSavedMaterialParmeter(0);
                }
            }

            // The index is updated only after the model has loaded, so a cancelled load leaves the
            // previous index.
            m_CurrentModelIndex = i;

            if (isMouseOrKeyTiggerd)
            {
                if (DemoModeSerializer.Instance.transitionName == "Fade In/Fade Out")
                {
                    QualitySettings.vSyncCount = 1;

                    // For the first model the black screen starts fully opaque so the fade in
                    // begins from black.
                    if (m_CurrentModelIndex == 0)
                    {
                        SingleViewScroll.Instance.blackScreen.GetComponent<CanvasGroup>().alpha = 1f;
                    }

                    SingleViewScroll.Instance.blackScreen.SetActive(true);
                    SingleViewScroll.Instance.FadeIn(1.0f);
                    yield return new WaitForSeconds(1.0f);
                    Controls.Instance.EnablePlayerInputs();
                    QualitySettings.vSyncCount = 0;
                }
                // After fading in, the model is held for the interval, then faded out if auto
                // slideshow is on.
                yield return new WaitForSeconds(m_interval);
                if (DemoModeSerializer.Instance.transitionName == "Fade In/Fade Out" && DemoModeSerializer.Instance.isAutoSlideShow)
                {
                    QualitySettings.vSyncCount = 1;
                    Controls.Instance.DisablePlayerInputs();
                    LightFadingController.Instance.FadeOutDemoPlay();
                    SingleViewScroll.Instance.blackScreen.SetActive(true);
                    SingleViewScroll.Instance.FadeOut(1.0f);
                    yield return new WaitForSeconds(1.0f);
                    Controls.Instance.EnablePlayerInputs();
                    QualitySettings.vSyncCount = 0;
                }
            }

            // In automatic play the lights fade in too; after the hold, a looping set fades out on
            // every model, while a non-looping set skips the fade out on its last model so it
            // stays on screen.
            if (!isMouseOrKeyTiggerd)
            {
                if (DemoModeSerializer.Instance.transitionName == "Fade In/Fade Out")
                {
                    QualitySettings.vSyncCount = 1;

                    if (m_CurrentModelIndex == 0)
                    {
                        SingleViewScroll.Instance.blackScreen.GetComponent<CanvasGroup>().alpha = 1f;
                    }

                    LightFadingController.Instance.FadeInDemoPlay();
                    SingleViewScroll.Instance.blackScreen.SetActive(true);
                    SingleViewScroll.Instance.FadeIn(1.0f);
                    yield return new WaitForSeconds(1.0f);
                    Controls.Instance.EnablePlayerInputs();
                    QualitySettings.vSyncCount = 0;
                }
                yield return new WaitForSeconds(m_interval);

                if (DemoLoop)
                {
                    if (DemoModeSerializer.Instance.transitionName == "Fade In/Fade Out" && DemoModeSerializer.Instance.isAutoSlideShow)
                    {
                        QualitySettings.vSyncCount = 1;
                        Controls.Instance.DisablePlayerInputs();
                        LightFadingController.Instance.FadeOutDemoPlay();
                        SingleViewScroll.Instance.blackScreen.SetActive(true);
                        SingleViewScroll.Instance.FadeOut(1.0f);
                        yield return new WaitForSeconds(1.0f);
                        Controls.Instance.EnablePlayerInputs();
                        QualitySettings.vSyncCount = 0;
                    }
                }
                else
                {
                    if (m_CurrentModelIndex != (m_CurrentDemoSet.selectedModels.Count - 1))
                    {
                        if (DemoModeSerializer.Instance.transitionName == "Fade In/Fade Out" && DemoModeSerializer.Instance.isAutoSlideShow)
                        {
                            QualitySettings.vSyncCount = 1;
                            Controls.Instance.DisablePlayerInputs();
                            LightFadingController.Instance.FadeOutDemoPlay();
                            SingleViewScroll.Instance.blackScreen.SetActive(true);
                            SingleViewScroll.Instance.FadeOut(1.0f);
                            yield return new WaitForSeconds(1.0f);
                            Controls.Instance.EnablePlayerInputs();
                            QualitySettings.vSyncCount = 0;
                        }
                    }
                }
            }

            isMouseOrKeyTiggerd = false;

            // After the last model, unused assets are freed and, with auto slideshow, the audio
            // restarts from the beginning.
            if (m_CurrentModelIndex == m_CurrentDemoSet.selectedModels.Count - 1)
            {
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                if (DemoModeSerializer.Instance.isAutoSlideShow)
                    DemoSettings.Instance.RestartAudio();
            }
            // Releases the driver's per-frame poll so it can start the next index.
            loadModelExecutionStopped = true;
        }

        // Vsync is always turned off again on exit, including when the body was skipped.
        if (QualitySettings.vSyncCount == 1)
            QualitySettings.vSyncCount = 0;
    }

    public void StopAllCoroutineDemoPlay()
    {
        // The status is cleared first, so any loop still running sees playback as stopped.
        m_DemoPlayStatus = false;

        if (loadDemoModelCoroutine != null)
        {
            StopCoroutine(loadDemoModelCoroutine);
        }

        if (demoPlayCoroutine != null)
        {
            StopCoroutine(demoPlayCoroutine);
        }

        if (startCoroutine != null)
        {
            StopCoroutine(startCoroutine);
        }
        DemoSettings.Instance.audioSource.Pause();
    }

    /// <summary>
    /// Continues from m_CurrentModelIndex: that model is loaded again and the driver carries on
    /// from there.
    /// </summary>
    public void ResumeDemoPlay()
    {
        if (loadDemoModelCoroutine != null)
        {
            StopCoroutine(loadDemoModelCoroutine);
        }
        if (demoPlayCoroutine != null)
        {
            StopCoroutine(demoPlayCoroutine);
        }
        m_DemoPlayStatus = true;
        CheckAccessLevel();

        if (!DemoSettings.Instance.audioSource.isPlaying)
        {
            DemoSettings.Instance.audioSource.Play();
        }
        demoPlayCoroutine = StartCoroutine(DemoPlayCoroutine(m_CurrentModelIndex));
    }

    /// <summary>
    /// Resets the set, model and index and stops and detaches the audio clip; running coroutines
    /// are not stopped here.
    /// </summary>
    public void ClearDataDemoPlay()
    {
        m_CurrentDemoSet = null;
        currentDataTuple = null;
        m_CurrentModelIndex = 0;
        DemoSettings.Instance.audioSource.Stop();
        DemoSettings.Instance.audioSource.clip = null;
    }

    public void ToggleDemoPlay()
    {
    }

    public void GoToNextModel()
    {
        // Steps forward and wraps: with three models, index 2 goes back to 0.
        if (m_CurrentModelIndex < m_DemoModels.Count - 1)
        {
            Debug.Log("GoToNextModel");
            if (loadDemoModelCoroutine != null)
            {
                StopCoroutine(loadDemoModelCoroutine);
            }
            if (demoPlayCoroutine != null)
            {
                StopCoroutine(demoPlayCoroutine);
            }
            loadDemoModelCoroutine = StartCoroutine(LoadDemoModelCoroutine(++m_CurrentModelIndex));

            // With auto slideshow, ResumeDemoPlay stops the loader just started and loads the same
            // index through a new driver, so the slideshow continues from there.
            if (m_CurrentDemoSet.isAutoSlideShow)
                ResumeDemoPlay();
        }
        else
        {
            m_CurrentModelIndex = 0;
            Debug.Log("GoToNextModel");
            if (loadDemoModelCoroutine != null)
            {
                StopCoroutine(loadDemoModelCoroutine);
            }
            if (demoPlayCoroutine != null)
            {
                StopCoroutine(demoPlayCoroutine);
            }
            loadDemoModelCoroutine = StartCoroutine(LoadDemoModelCoroutine(m_CurrentModelIndex));
            if (m_CurrentDemoSet.isAutoSlideShow)
                ResumeDemoPlay();
        }
    }

    public void GoToPreviousModel()
    {
        // Steps back and wraps: with three models, index 0 goes to 2.
        if (m_CurrentModelIndex > 0)
        {
            Debug.Log("GoToPreviousModel");
            if (loadDemoModelCoroutine != null)
            {
                StopCoroutine(loadDemoModelCoroutine);
            }
            if (demoPlayCoroutine != null)
            {
                StopCoroutine(demoPlayCoroutine);
            }
            loadDemoModelCoroutine = StartCoroutine(LoadDemoModelCoroutine(--m_CurrentModelIndex));
            if (m_CurrentDemoSet.isAutoSlideShow)
                ResumeDemoPlay();
        }
        else
        {
            m_CurrentModelIndex = m_DemoModels.Count - 1;
            Debug.Log("GoToPreviousModel");
            if (loadDemoModelCoroutine != null)
            {
                StopCoroutine(loadDemoModelCoroutine);
            }
            if (demoPlayCoroutine != null)
            {
                StopCoroutine(demoPlayCoroutine);
            }
            loadDemoModelCoroutine = StartCoroutine(LoadDemoModelCoroutine(m_CurrentModelIndex));
            if (m_CurrentDemoSet.isAutoSlideShow)
                ResumeDemoPlay();
        }
    }

    public void ResetDemoPlay()
    {
        // StopAllCoroutineDemoPlay clears the status and pauses the audio; the status is then set
        // again so the new driver runs from index 0 with the audio restarted.
        StopAllCoroutineDemoPlay();
        m_DemoPlayStatus = true;
        CheckAccessLevel();
        demoPlayCoroutine = StartCoroutine(DemoPlayCoroutine(0));
        DemoSettings.Instance.RestartAudio();
    }
}
