/*
 * Acts as the persistent controller of a model viewer. It sets UI materials and the PC or SRD
 * display mode at startup, switches between the catalogue and the model viewer, and saves or
 * restores per-model lighting and preset transforms in SceneDataSaver. Static models are matched
 * by name in entries, dynamic ones by modelID in entriesDynamic; currentModelInfo.m_Dynamic picks
 * the list and presetManager.ActivePresetIndex picks the slot in each per-preset array. A zero
 * scale in a slot marks "nothing saved": ResetTRSInfoJSON writes it and the restore methods check
 * it. On quit, dynamic data and its thumbnails are removed.
 */
using System.Collections.Generic;
using System.IO;
using SRDPlayer;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CatalogueMode1;
using UnityEngine.EventSystems;

public class GameController : Singleton<GameController>
{
    /// <summary>
    /// Read by GameLog: when true and an instance exists, editor log calls go to NativeLogger
    /// instead of the Unity console.
    /// </summary>
    public bool m_EnableNativeLogging = false;
    public EventSystem m_EventSystem;

    [Header("Preset Manager")]
    public PresetManager presetManager;

    public static System.Action OnModelLoaded;
    public Material uiMaterial;
    [Space(10)]
    public bool maskEnabled;
    public GameObject maskObjects;
    [Space(10)]
    public bool autoSwitchToWithoutSrd;
    public bool pcModeEnabled;
    public bool fromStreamingAssets;
    [Space(10)]
    [Space(10)]
    public GameObject modelPathInputFieldGameObject;
    public InputField modelPathInputField;
    public GameObject catalogueMenu;
    public LightManager lightManager;
    public UiManager uiManager;

    [Space(10)]
    public RenderTexture renderToTexture;
    [Space(10)]
    public Transform modelsContent;
    public RectTransform bottomPanel;

    [Space(10)]
    [SerializeField] private Image loadingLevel;
    [SerializeField] private Text loadingPercentageText;

    [Space(10)]
    public Text keyInputText;

    private RectTransform modelContentRectTransform;
    /// <summary>
    /// Written only by HighlightAndMove, which uses it to compute the list offset.
    /// </summary>
    private int currentHighlightedModelIndex;

    public bool autoRotate;
    public Vector3 autoRotateQuantity;

    private string lastLoaderModelPath;
    private string initDirPath;

    private static GameController _instance;
    internal bool rotateBy90Enabled;

    public static GameController Instance
    {
        get
        {
            return instance;
        }
    }

    [Header("JSON variables")]
    public ModelInfo currentModelInfo;

    public GameObject ModelLoaderTranform;

    internal string nativeLogDir;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }


        // Builds a backslash-separated directory path with a trailing separator, e.g.
        // "C:/data/app" becomes "C:\data\app\".
        nativeLogDir = Application.persistentDataPath.Replace("/", "\\");
        nativeLogDir += "\\";
        DOTween.Init();

        // This check reads pcModeEnabled before the autoSwitchToWithoutSrd override below, so it
        // sees the inspector value.
        if (!pcModeEnabled && maskEnabled)
        {
            maskObjects.SetActive(maskEnabled);
        }

        // Passing true includes inactive objects, so panels that are hidden at startup also get
        // uiMaterial.
        Image[] images = FindObjectsOfType<Image>(true);

        Text[] texts = FindObjectsOfType<Text>(true);

        foreach (Image image in images)
        {
            image.material = uiMaterial;
        }
        foreach (Text text in texts)
        {
            text.material = uiMaterial;
        }



        // The override has to run before the mode switch so the chosen UI matches whether the app
        // runs without the SR display.
        if (autoSwitchToWithoutSrd)
        {
            pcModeEnabled = SRD.Utils.SRDProjectSettings.IsRunWithoutSRDisplayMode();
        }
        if (pcModeEnabled)
        {
            uiManager.SwitchToPCMode();
        }
        else
        {
            uiManager.SwitchToSRDMode();
        }

        // isFirstTime is static, so the dynamic data file is cleared only on the first Awake of
        // the process, not again when a scene reload creates another controller.
        if (isFirstTime)
        {
            if (SceneDataSaver.Instance != null)
                FileHandler.ClearFile(SceneDataSaver.Instance.fileNameDynamic);

            isFirstTime = false;
        }

    }

    public void SliderValueCheck()
    {
    }

    internal void GoToCatalogue()
    {
        // The animation list is hidden first; if the light menu or animation list is still
        // reported active, only the catalogue flag is set and the catalogue view is not rebuilt.
        uiManager.ShowAnimationList(false);

        SceneController.Instance.mInCatalogue = true;
        if (uiManager.LightMenuActive || uiManager.AnimationListActive)
        { }
        else
        {
            // Restores catalogue lighting from a reset light state before swapping the
            // model-viewer UI for the catalogue UI.
            catalogueMenu.SetActive(true);
            lightManager.ResetAllLightOptions();
            lightManager.SwitchCatalogueLight(true);
            lightManager.ResetLightUI();
            lightManager.EnableDefaultAmbientLight(true);
            uiManager.HideModelViewerUIButtons();
            uiManager.modelViewerRightUIElements.SetActive(false);
            uiManager.ShowCatalogueUI(true);
            uiManager.Clean();
        }
    }

    /// <summary>
    /// Writes the current light settings, default preset and active-preset thumbnail path into the
    /// matching saved entry, or appends a new entry when none matches. It then persists with
    /// UpdateModelInfoJSON(true) for the dynamic list or (false) for the static one. Each path
    /// returns right after its write, so at most one entry changes per call.
    /// </summary>
    public void SaveSceneInfoJSON()
    {
        string modelToFind = currentModelInfo.modelName;

        if (!currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entries)
            {
                if (element.modelName == modelToFind)
                {
                    element.modelName = currentModelInfo.modelName;
                    SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(element.sunLight, lightManager.sunLight);
                    SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(element.focusLight, lightManager.focusLight);
                    SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(element.candleLight, lightManager.candleLight);

                    SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(element.sunLight, lightManager.sunLight);
                    SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(element.focusLight, lightManager.focusLight);
                    SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(element.candleLight, lightManager.candleLight);
                    element.defaultPreset = presetManager.defaultIndex;
                    // Thumbnail path per preset slot: modelName "Chair" with active preset 2 gives
                    // dataPath + "/Resources/ThumbnailsStorage/Chair2.jpg".
                    element.PresetThumbnailPaths[presetManager.ActivePresetIndex] = Application.dataPath + "/Resources/ThumbnailsStorage/" + presetManager.modelName + presetManager.ActivePresetIndex + ".jpg";
                    SceneDataSaver.Instance.UpdateModelInfoJSON(false);

                    return;
                }
            }
        }

        // Dynamic entries are matched by modelID rather than name, so a renamed dynamic model
        // updates the same entry and takes the new name.
        if (currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entriesDynamic)
            {
                if (element.modelID == currentModelInfo.modelID)
                {
                    element.modelName = currentModelInfo.modelName;
                    SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(element.sunLight, lightManager.sunLight);
                    SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(element.focusLight, lightManager.focusLight);
                    SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(element.candleLight, lightManager.candleLight);

                    SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(element.sunLight, lightManager.sunLight);
                    SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(element.focusLight, lightManager.focusLight);
                    SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(element.candleLight, lightManager.candleLight);
                    element.PresetThumbnailPaths[presetManager.ActivePresetIndex] = Application.dataPath + "/Resources/ThumbnailsStorage/" + presetManager.modelName + presetManager.ActivePresetIndex + ".jpg";
                    element.defaultPreset = presetManager.defaultIndex;
                    SceneDataSaver.Instance.UpdateModelInfoJSON(true);

                    return;
                }
            }
        }

        // Reached only when no dynamic entry has the current modelID, so the new entry stores that
        // ID for later lookups.
        if (currentModelInfo.m_Dynamic)
        {
            SceneInfo newEntry = new SceneInfo();
            newEntry.modelName = currentModelInfo.modelName;
            SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(newEntry.sunLight, lightManager.sunLight);
            SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(newEntry.focusLight, lightManager.focusLight);
            SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(newEntry.candleLight, lightManager.candleLight);

            SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(newEntry.sunLight, lightManager.sunLight);
            SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(newEntry.focusLight, lightManager.focusLight);
            SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(newEntry.candleLight, lightManager.candleLight);
            newEntry.modelID = currentModelInfo.modelID;
            SceneDataSaver.Instance.entriesDynamic.Add(newEntry);
            newEntry.defaultPreset = presetManager.defaultIndex;
            newEntry.PresetThumbnailPaths[presetManager.ActivePresetIndex] = Application.dataPath + "/Resources/ThumbnailsStorage/" + presetManager.modelName + presetManager.ActivePresetIndex + ".jpg";
            SceneDataSaver.Instance.UpdateModelInfoJSON(true);
            return;
        }

        {
            // Fallback for a static model with no entry under this name; the new entry is keyed by
            // name only.
            SceneInfo newEntry = new SceneInfo();
            newEntry.modelName = currentModelInfo.modelName;
            SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(newEntry.sunLight, lightManager.sunLight);
            SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(newEntry.focusLight, lightManager.focusLight);
            SceneDataSaver.Instance.SaveLightPropertiesFromModelDataJSON(newEntry.candleLight, lightManager.candleLight);

            SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(newEntry.sunLight, lightManager.sunLight);
            SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(newEntry.focusLight, lightManager.focusLight);
            SceneDataSaver.Instance.SaveLightUIFromModelDataJSON(newEntry.candleLight, lightManager.candleLight);
            SceneDataSaver.Instance.entries.Add(newEntry);
            newEntry.defaultPreset = presetManager.defaultIndex;
            newEntry.PresetThumbnailPaths[presetManager.ActivePresetIndex] = Application.dataPath + "/Resources/ThumbnailsStorage/" + presetManager.modelName + presetManager.ActivePresetIndex + ".jpg";
            SceneDataSaver.Instance.UpdateModelInfoJSON(false);
        }
    }

    /// <summary>
    /// Clears the active preset slot of the matching entry and persists the list. Position and
    /// scale become zero, rotation a zero quaternion, and the thumbnail path null. The zero scale
    /// is what makes the restore methods return without touching lights for this preset. With no
    /// match, a fresh entry holding the same cleared slot is appended.
    /// </summary>
    public void ResetTRSInfoJSON()
    {
        string modelToFind = currentModelInfo.modelName;

        if (!currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entries)
            {
                if (element.modelName == modelToFind)
                {
                    element.modelName = currentModelInfo.modelName;
                    element.position[presetManager.ActivePresetIndex] = Vector3.zero;
                    // new Quaternion() has all four components at zero, not the identity rotation.
                    element.rotation[presetManager.ActivePresetIndex] = new Quaternion();
                    element.scale[presetManager.ActivePresetIndex] = Vector3.zero;
                    element.PresetThumbnailPaths[presetManager.ActivePresetIndex] = null;
                    element.defaultPreset = presetManager.defaultIndex; ;
                    SceneDataSaver.Instance.UpdateModelInfoJSON(false);
                    return;
                }
            }
        }

        if (currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entriesDynamic)
            {
                if (element.modelID == currentModelInfo.modelID)
                {
                    element.modelName = currentModelInfo.modelName;
                    element.position[presetManager.ActivePresetIndex] = Vector3.zero;
                    element.rotation[presetManager.ActivePresetIndex] = new Quaternion();
                    element.scale[presetManager.ActivePresetIndex] = Vector3.zero;
                    element.PresetThumbnailPaths[presetManager.ActivePresetIndex] = null;
                    element.defaultPreset = presetManager.defaultIndex; ;
                    SceneDataSaver.Instance.UpdateModelInfoJSON(true);

                    return;
                }
            }
        }

        if (currentModelInfo.m_Dynamic)
        {
            SceneInfo newEntry = new SceneInfo();
            newEntry.modelName = currentModelInfo.modelName;
            newEntry.position[presetManager.ActivePresetIndex] = Vector3.zero;
            newEntry.rotation[presetManager.ActivePresetIndex] = new Quaternion();
            newEntry.scale[presetManager.ActivePresetIndex] = Vector3.zero;
            newEntry.PresetThumbnailPaths[presetManager.ActivePresetIndex] = null;
            newEntry.modelID = currentModelInfo.modelID;
            SceneDataSaver.Instance.entriesDynamic.Add(newEntry);
            newEntry.defaultPreset = presetManager.defaultIndex;
            SceneDataSaver.Instance.UpdateModelInfoJSON(true);
            return;
        }

        {
            SceneInfo newEntry = new SceneInfo();
            newEntry.modelName = currentModelInfo.modelName;
            newEntry.position[presetManager.ActivePresetIndex] = Vector3.zero;
            newEntry.rotation[presetManager.ActivePresetIndex] = new Quaternion();
            newEntry.scale[presetManager.ActivePresetIndex] = Vector3.zero;
            newEntry.PresetThumbnailPaths[presetManager.ActivePresetIndex] = null;
            SceneDataSaver.Instance.entries.Add(newEntry);
            newEntry.defaultPreset = presetManager.defaultIndex;
            SceneDataSaver.Instance.UpdateModelInfoJSON(false);
        }
    }

    /// <summary>
    /// Leaves the catalogue. The catalogue light is switched off, all light options are reset and
    /// the default ambient light is disabled for every model; dynamic models additionally call
    /// ToggleFocusLight.
    /// </summary>
    public void GoToModelViewer()
    {
        SceneController.Instance.mInCatalogue = false;
        lightManager.SwitchCatalogueLight(false);

        if (!currentModelInfo.m_Dynamic)
        {
            lightManager.ResetAllLightOptions();
            lightManager.EnableDefaultAmbientLight(false);
        }
        else
        {
            lightManager.ResetAllLightOptions();
            lightManager.EnableDefaultAmbientLight(false);
            lightManager.ToggleFocusLight();
        }
        uiManager.ShowCatalogueUI(false);
        uiManager.modelViewerRightUIElements.SetActive(true);
        uiManager.ShowModelViewerUIButtons();
    }

    /// <summary>
    /// Caches the content RectTransform that HighlightAndMove slides, and opens on the catalogue
    /// with the model-viewer buttons hidden.
    /// </summary>
    void Start()
    {
        keyInputText.text = "";
        modelContentRectTransform = modelsContent.GetComponent<RectTransform>();

        if (catalogueMenu)
            catalogueMenu.SetActive(true);
        uiManager.ShowCatalogueUI(true);

        uiManager.HideModelViewerUIButtons();
    }

    /// <summary>
    /// Restores saved lights for the current model at the active preset. A zero scale in that slot
    /// means nothing is stored, so the method returns and the scene lights stay as they are.
    /// Otherwise all three lights get their saved values. Only the first light marked on, checked
    /// in the order sun, focus, candle, gets its UI set and is toggled.
    /// </summary>
    public void UpdateModelDataJSON()
    {
        if (!currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entries)
            {
                if (element.modelName == currentModelInfo.modelName)
                {
                    if (element.scale[presetManager.ActivePresetIndex] == new Vector3(0, 0, 0))
                    {
                        return;
                    }

                    // Reset comes first so the saved values land on a reset state rather than
                    // being mixed with the current options.
                    lightManager.ResetAllLightOptions();

                    ApplyLightPropertiesFromModelData(lightManager.sunLight, element.sunLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.focusLight, element.focusLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.candleLight, element.candleLight, element);

                    if (element.sunLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.sunLight);
                        lightManager.ToggleSunLight();
                    }
                    else if (element.focusLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.focusLight);
                        lightManager.ToggleFocusLight();
                    }
                    else if (element.candleLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.candleLight);
                        lightManager.ToggleCandleLight();
                    }
                }
            }
        }

        if (currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entriesDynamic)
            {
                if (element.modelID == currentModelInfo.modelID)
                {
                    if (element.scale[presetManager.ActivePresetIndex] == new Vector3(0, 0, 0))
                    {
                        return;
                    }

                    lightManager.ResetAllLightOptions();

                    ApplyLightPropertiesFromModelData(lightManager.sunLight, element.sunLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.focusLight, element.focusLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.candleLight, element.candleLight, element);

                    if (element.sunLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.sunLight);
                        lightManager.ToggleSunLight();
                    }
                    else if (element.focusLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.focusLight);
                        lightManager.ToggleFocusLight();
                    }
                    else if (element.candleLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.candleLight);
                        lightManager.ToggleCandleLight();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like UpdateModelDataJSON, but the zero-scale check uses the entry's defaultPreset
    /// slot. The light values are still applied through ApplyLightPropertiesFromModelData, which
    /// reads the active preset slot.
    /// </summary>
    public void LoadDefaultDataJSON()
    {
        if (!currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entries)
            {
                if (element.modelName == currentModelInfo.modelName)
                {
                    // Returns early for an entry with empty preset arrays, since indexing
                    // defaultPreset into them would throw.
                    if (element.scale.Length == 0) return;
                    if (element.scale[element.defaultPreset] == new Vector3(0, 0, 0))
                    {
                        return;
                    }

                    lightManager.ResetAllLightOptions();

                    ApplyLightPropertiesFromModelData(lightManager.sunLight, element.sunLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.focusLight, element.focusLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.candleLight, element.candleLight, element);
                    if (element.sunLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.sunLight);
                        lightManager.ToggleSunLight();
                    }
                    else if (element.focusLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.focusLight);
                        lightManager.ToggleFocusLight();
                    }
                    else if (element.candleLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.candleLight);
                        lightManager.ToggleCandleLight();
                    }
                }
            }
        }

        if (currentModelInfo.m_Dynamic)
        {
            foreach (SceneInfo element in SceneDataSaver.Instance.entriesDynamic)
            {
                if (element.modelID == currentModelInfo.modelID)
                {
                    if (element.scale[element.defaultPreset] == new Vector3(0, 0, 0))
                    {
                        return;
                    }

                    lightManager.ResetAllLightOptions();

                    ApplyLightPropertiesFromModelData(lightManager.sunLight, element.sunLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.focusLight, element.focusLight, element);
                    ApplyLightPropertiesFromModelData(lightManager.candleLight, element.candleLight, element);
                    if (element.sunLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.sunLight);
                        lightManager.ToggleSunLight();
                    }
                    else if (element.focusLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.focusLight);
                        lightManager.ToggleFocusLight();
                    }
                    else if (element.candleLight.IsOn)
                    {
                        lightManager.SetLightUI(lightManager.candleLight);
                        lightManager.ToggleCandleLight();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies one saved light into a scene light. Intensity is copied only in debug builds, and
    /// range is set on both the light and initRange. Fields tied to the model's placement are set
    /// only when a preset is active, meaning the index is not -1. For example, lightPos (0, 1, 3)
    /// and model position (0, 1, 0) give initDist 3, and currentDist is also 3, the z of lightPos.
    /// </summary>
    private void ApplyLightPropertiesFromModelData(SceneLight sceneLight, ModelLightData modelLightData, SceneInfo modelData)
    {
        if (Debug.isDebugBuild)
        {
            sceneLight.light.intensity = modelLightData.intensity;
        }
        sceneLight.boxSliderValue = modelLightData.boxSliderValue;
        sceneLight.boxSliderValueY = modelLightData.boxSliderValueY;
        sceneLight.hueValue = modelLightData.hueValue;
        sceneLight.intensitySliderValue = modelLightData.intensitySliderValue;
        sceneLight.rotateSliderValue = modelLightData.rotateSliderValue;
        sceneLight.initPos = modelLightData.lightPos;
        sceneLight.light.range = sceneLight.initRange = modelLightData.range;
        if (presetManager.ActivePresetIndex != -1)
        {
            sceneLight.targetPos = modelData.position[presetManager.ActivePresetIndex];
            sceneLight.initDist = Vector3.Distance(modelLightData.lightPos, modelData.position[presetManager.ActivePresetIndex]);
            sceneLight.initTargetPos = modelData.position[presetManager.ActivePresetIndex];
            // Only the x component of the preset scale is stored as targetScale.
            sceneLight.targetScale = modelData.scale[presetManager.ActivePresetIndex].x;
        }
        sceneLight.currentDist = modelLightData.lightPos.z;
        sceneLight.initColor = sceneLight.light.color = modelLightData.color;
        sceneLight.light.transform.localPosition = modelLightData.lightPos;
    }

    /// <summary>
    /// Check if the directory is empty or does not have any model file.
    /// If the directory has a sub-directory, the result of the check
    /// on the first sub-directory is returned.
    /// </summary>
    /// <param name="directoryPath"></param>
    /// <returns></returns>
    private bool IsEmptyDirectory(string directoryPath)
    {
        int fileCount = 0;

        // get all directories in the current path
        string[] directories = Directory.GetDirectories(directoryPath);

        // Only the first sub-directory is examined. Its files are counted here, but the recursive
        // call starts its own count at zero, so the result depends only on that sub-tree.
        foreach (string directory in directories)
        {
            DirectoryInfo di = new DirectoryInfo(directory);

            foreach (string extension in extensions)
            {
                FileInfo[] files = di.GetFiles(extension);

                if (files.Length != 0)
                {
                    fileCount += files.Length;
                }
            }

            return IsEmptyDirectory(directory);

        }

        // Lists files of directoryPath, so a recursive call counts that sub-folder's files.
        DirectoryInfo diParent = new DirectoryInfo(directoryPath);
        // Reached only when directoryPath has no sub-directories; a folder holding just model.obj
        // gives fileCount 1 and returns false.
        foreach (string extension in extensions)
        {
            FileInfo[] files = diParent.GetFiles(extension);

            if (files.Length != 0)
            {
                fileCount += files.Length;
            }
        }

        // final check for boolean value
        if (fileCount == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



    /// <summary>
    /// Reads an optional config file whose path is lastLoaderModelPath plus " config.text", with a
    /// leading space. Each line is split on '(', ')' and ','; a line like "rot(10,20,30)" yields
    /// words 1 to 3 as 10, 20 and 30. Only the second line is applied, as Euler angles on rootGo.
    /// Every line is parsed, though, so any line without three numbers throws. FreezeTransforms
    /// runs whether or not the file exists.
    /// </summary>
    public void LoadConfigFile(GameObject rootGo)
    {
        string configPath = lastLoaderModelPath + " config.text";

        if (File.Exists(configPath))
        {
            int count = 0;

            StreamReader theReader = new StreamReader(configPath);

            string text;

            while ((text = theReader.ReadLine()) != null)
            {
                string[] words = text.Split('(', ')', ',');

                float x = float.Parse(words[1]);
                float y = float.Parse(words[2]);
                float z = float.Parse(words[3]);

                if (count == 1 && rootGo)
                {
                    rootGo.transform.eulerAngles = new Vector3(x, y, z);
                }
                count++;
            }

            theReader.Close();
            FreezeTransforms();
        }
        else
        {
            FreezeTransforms();
        }
    }

    internal void FreezeTransforms()
    {
    }

    /// <summary>
    /// Expects progress from 0 to 1, and the label truncates: 0.456 fills 45.6% of the bar and
    /// shows "45%".
    /// </summary>
    internal void UpdateLoadingProgress(float loadingProgress)
    {
        loadingLevel.fillAmount = loadingProgress;
        loadingPercentageText.text = ((int)(loadingProgress * 100)).ToString() + "%";
    }

    /// <summary>
    /// GoToModelViewer resets the light options before the lights are initialized, set to their
    /// initial state and given rotation 0.
    /// </summary>
    private void LoadModelInUnity()
    {
        uiManager.ShowLoadingUI(false);

        GoToModelViewer();

        lightManager.InitializeAllLights();
        lightManager.SetIntialLight();
        lightManager.OnUpdateLightRotation(0);
    }
    /// <summary>
    /// Slides the model list 210 units per item over one second; index 3 moves the content to local
    /// x -630.
    /// </summary>
    internal void HighlightAndMove(int _highlightedModelIndex)
    {
        currentHighlightedModelIndex = _highlightedModelIndex;
        modelContentRectTransform.DOLocalMoveX(-210 * currentHighlightedModelIndex, 1);
    }
    /// <summary>
    /// The zero-duration fade makes the text fully opaque at once; the second fade then takes it to
    /// transparent over five seconds.
    /// </summary>
    internal void ShowKeyInputText(string text)
    {

        keyInputText.DOFade(1, 0);
        keyInputText.text = text;
        keyInputText.DOFade(0, 5);
    }

    public void OnClickToggleMenu()
    {
        uiManager.ToggleUI();
        ShowKeyInputText("Toggle menu button was pressed");
    }

    public void OnClickAutoRotate()
    {
        autoRotate = !autoRotate;
    }

    /// <summary>
    /// Resets light options and toggles the focus light; model transforms are not changed here.
    /// </summary>
    public void OnClickResetTransforms()
    {
        lightManager.ResetAllLightOptions();
        lightManager.ToggleFocusLight();
        ShowKeyInputText("Reset transform button was pressed");
    }

    /// <summary>
    /// Search patterns passed to GetFiles by IsEmptyDirectory; a directory counts as empty when
    /// none of them match.
    /// </summary>
    string[] extensions = new string[] { "*.fbx", "*.obj", "*.stl", "*.dae", "*.gltf", "*.3ds" };
    private List<string> loadedFileNames = new List<string>();

    /// <summary>
    /// On quit, clears the dynamic data file and deletes the thumbnail and its .meta file for every
    /// preset of every dynamic entry. File.Exists returns false for null, so slots cleared by
    /// ResetTRSInfoJSON are skipped.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (SceneDataSaver.Instance != null)
        {
            FileHandler.ClearFile(SceneDataSaver.Instance.fileNameDynamic);
            foreach (SceneInfo item in SceneDataSaver.Instance.entriesDynamic)
            {
                foreach (string path in item.PresetThumbnailPaths)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                        File.Delete(path + ".meta");
                    }
                }
            }
        }
    }

    private static GameController instance = null;
    private static bool isFirstTime = true;
}
