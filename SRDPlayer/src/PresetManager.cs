using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Manages pre-set tool to save configurations (TRS/Light) of Model, Prefab and Diorama.
/// Serializes data into JSON file, data can be loaded during 3D Scene Load procedure.
/// </summary>

public class PresetManager : MonoBehaviour
{
    public string modelName;

    public List<RawImage> presetsImages = new List<RawImage>();
    public List<Image> presetHighlights = new List<Image>();

    // Canvas with Thumbnails (3D Viewer and AR Viewer Nav Canvas)
    public GameObject PresetCanvas;

    // Do NOT use. Use Index 1 instead - CURRENTLY USELESS.
    public int defaultIndex;

    // Active Preset Index, to keep track which was loaded for overwrite / save interactions
    public int ActivePresetIndex = -1;

    public ModelInfo ActiveModelInfo;

    void OnEnable()
    {
        // Both handlers run on every model load; GetModelName is subscribed first.
        GameController.OnModelLoaded += GetModelName;
        GameController.OnModelLoaded += LoadThumbnailsOnCanvas;
    }

    void OnDisable()
    {
        GameController.OnModelLoaded -= GetModelName;
        GameController.OnModelLoaded -= LoadThumbnailsOnCanvas;
    }

    void Start()
    {
    }

    void Update()
    {
        
    }

    public void GetModelName()
    {
        ActiveModelInfo = GameController.Instance.currentModelInfo;
        // Only the text before the first dot is kept, so "robot.fbx" with ID 7 gives
        // "robot_7_Preset".
        string[] SplitModelName = ActiveModelInfo.modelName.Split(char.Parse("."));
        modelName = SplitModelName[0] + "_" + ActiveModelInfo.modelID.ToString() + "_" + "Preset";
    }

    public void OnSaveToActivePresetButtonPressed()
    {
        TakeScreenshot();
        SaveModelTRS();
    }

    public void TakeScreenshot()
    {
        // Runs the callback after a 0.1 second delay.
        Invoke("LoadTextureAfterScreenshot", 0.1f);
    }

    public void SaveModelTRS()
    {
        GameController.Instance.SaveSceneInfoJSON();
    }

    void LoadTextureAfterScreenshot()
    {
    }

    public void OnDeleteActivePresetButtonPressed()
    {
        // ActivePresetIndex starts at -1 until a preset is highlighted.
        if (ActivePresetIndex >= 0)
        {
            presetsImages[ActivePresetIndex].texture = null;
            GameController.Instance.ResetTRSInfoJSON();
        }
        GameController.Instance.OnClickResetTransforms();
    }

    void LoadThumbnailsOnCanvas()
    {
        foreach (var tImage in presetsImages)
        {
            tImage.texture = null; //reset the preset image
        }

        for (int i = 0; i < presetsImages.Count; i++)
        {
            presetsImages[i].texture = null;
        }
    }

    public void UpdateActivePreset(int ID)
    {
        // Highlight Preset Border
        HighlightActivePreset(ID);

        // Update Active Preset JSON with latest TRS data
        GameController.Instance.UpdateModelDataJSON();
    }

    // This should happen only when a preset was loaded or when a data with preset listing has happened
    public void HighlightActivePreset(int ID)
    {
        // ID must be a valid index into presetHighlights.
        ActivePresetIndex = ID;

        //reset preset highlight color
        foreach (var tHighlight in presetHighlights)
        {
            tHighlight.color = Color.black;
        }

        //Highlight Preset 
        presetHighlights[ActivePresetIndex].color = Color.red;
    }
}
