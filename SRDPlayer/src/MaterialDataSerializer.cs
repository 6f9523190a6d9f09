/*
 * Keeps per-model material settings (metallic, smoothness, their ranges and alpha) in DataBlob and
 * mirrors them to MaterialParameterData.json under the persistent data path. Awake must run first
 * to build the path; Start then replaces DataBlob with the file's contents when the file exists.
 * Every save or removal rewrites the whole file from DataBlob. Entries are keyed by model name,
 * matched against ViewerDisplayParent's ModelGameObjectList: saves and removal use entry 0, while
 * lookup takes an index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

#region Data Definition
[Serializable]
public class SaveDataMaterialParameter
{
    public string modelName;
    public bool UnlitFlag;
    public bool resetToDefaultFlag;
    public float metallicParm;
    public float smoothnessParm;
    public float alphaParm;
    /// <summary>
    /// Both ranges default to -1 to 1. A new SaveDataMaterialParameter, as
    /// GetModelSavedMaterialParameter returns for unknown models, keeps these ranges while
    /// metallic, smoothness and alpha start at 0.
    /// </summary>
    public float metallicParmMin = -1.0f;
    public float metallicParmMax = 1.0f;
    public float smoothnessParmMin = -1.0f;
    public float smoothnessParmMax = 1.0f;
}
#endregion
#region List Definition
[Serializable]
public class MaterialParameterSaveList
{
    [SerializeField]
    public List<SaveDataMaterialParameter> DataList = new List<SaveDataMaterialParameter>();
}
#endregion
/// <summary>
/// This class provides the functionality to save user configuration of material parameter's in json file.
/// The user configuration is read back to be applied when object is loaded.
/// </summary>
public class MaterialDataSerializer : Singleton<MaterialDataSerializer>
{
    public SaveDataMaterialParameter TestDataList;
    private static string FILEPATH;
    /// <summary>
    /// In-memory copy of all entries. The inspector value stays in use when no file exists, and a
    /// loaded file replaces it wholesale.
    /// </summary>
    public MaterialParameterSaveList DataBlob;
    public static System.Action<int> SaveMaterialParameterDataToJson;
    public bool isMaterialAdjustMenuSetup = false;
    public bool isInitSaveDataMaterialParameter = false;
    public bool isResetToDefault = false;

    private void Awake()
    {
        FILEPATH = Path.Combine(Application.persistentDataPath, "MaterialParameterData.json");
    }

    private void OnEnable()
    {
        // Each enable adds SaveToJson to the static action, so other code can write DataBlob to
        // the file by invoking it.
        SaveMaterialParameterDataToJson += SaveToJson;
    }

    // Start is called before the first frame update
    private void Start()
    {
        MaterialParameterLoad();
    }

    private void SaveToJson(int ModelGameObjListIndex)
    {
        // Pretty-printed JSON; the write replaces the file's previous contents rather than
        // appending.
        string json = JsonUtility.ToJson(DataBlob, true);
        File.WriteAllText(FILEPATH, json);
    }

    public void TestSaveToJson(int ModelGameObjListIndex)
    {
        string json = JsonUtility.ToJson(DataBlob, true);
        File.WriteAllText(FILEPATH, json);
    }

    public void ManualSaveCall(int ModelGameObjListIndex)
    {
        SaveToJson(ModelGameObjListIndex);
    }

    public void SaveMaterialParameterToJson(SaveDataMaterialParameter SaveDataMaterialParameter)
    {
        // Linear search by name: the first entry named like model 0 gets every numeric field
        // copied over, then the file is rewritten and the method returns. UnlitFlag and
        // resetToDefaultFlag on the entry are not touched.
        for (int i = 0; i < DataBlob.DataList.Count; i++)
        {
            if (Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0].name == DataBlob.DataList[i].modelName)
            {
                DataBlob.DataList[i].metallicParm = SaveDataMaterialParameter.metallicParm;
                DataBlob.DataList[i].smoothnessParm = SaveDataMaterialParameter.smoothnessParm;
                DataBlob.DataList[i].metallicParmMin = SaveDataMaterialParameter.metallicParmMin;
                DataBlob.DataList[i].metallicParmMax = SaveDataMaterialParameter.metallicParmMax;
                DataBlob.DataList[i].smoothnessParmMin = SaveDataMaterialParameter.smoothnessParmMin;
                DataBlob.DataList[i].smoothnessParmMax = SaveDataMaterialParameter.smoothnessParmMax;
                DataBlob.DataList[i].alphaParm = SaveDataMaterialParameter.alphaParm;
                SaveToJson(0);
                return;
            }
        }

        // the model is not already in the list so need to add new tuple.
        DataBlob.DataList.Add(new SaveDataMaterialParameter()
        {
            modelName = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0].name,
            metallicParm = SaveDataMaterialParameter.metallicParm,
            smoothnessParm = SaveDataMaterialParameter.smoothnessParm,
            metallicParmMin = SaveDataMaterialParameter.metallicParmMin,
            metallicParmMax = SaveDataMaterialParameter.metallicParmMax,
            smoothnessParmMin = SaveDataMaterialParameter.smoothnessParmMin,
            smoothnessParmMax = SaveDataMaterialParameter.smoothnessParmMax,
            alphaParm = SaveDataMaterialParameter.alphaParm
        });
        // Reached only when no entry matched. The appended entry takes model 0's name and the same
        // numeric fields, then the file is rewritten.
        SaveToJson(0);
    }

    public SaveDataMaterialParameter GetModelSavedMaterialParameter(int index)
    {
        for (int i = 0; i < DataBlob.DataList.Count; i++)
        {
            if (Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[index].name == DataBlob.DataList[i].modelName)
            {
                // Returns the stored object itself, so changes made by the caller alter DataBlob
                // and reach the file on the next save.
                return DataBlob.DataList[i];
            }
        }

        // Marks that a fresh default was handed out. The flag is not cleared here, and the default
        // is not added to DataBlob until SaveMaterialParameterToJson runs.
        isInitSaveDataMaterialParameter = true;
        return new SaveDataMaterialParameter();
    }

    public void MaterialParameterLoad()
    {
        Debug.Log("Loading from ModelTransforms from json");
        if (File.Exists(FILEPATH))
        {
            string json = File.ReadAllText(FILEPATH);
            // A missing file leaves DataBlob unchanged; an existing one is parsed into a new list
            // that replaces it.
            DataBlob = JsonUtility.FromJson<MaterialParameterSaveList>(json);
        }
    }

    public void RemoveSaveDataMaterial()
    {
        RemoveLayoutDataTupleToDataBlob();
        string json = JsonUtility.ToJson(DataBlob, true);
        File.WriteAllText(FILEPATH, json);
    }

    private void RemoveLayoutDataTupleToDataBlob()
    {
        for (int i = 0; i < DataBlob.DataList.Count; i++)
        {
            if (Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0].name == DataBlob.DataList[i].modelName)
            {
                // Removes only the first entry matching model 0's name and stops.
                // RemoveSaveDataMaterial then writes the file whether or not anything was removed.
                DataBlob.DataList.Remove(DataBlob.DataList[i]);
                return;
            }
        }
    }
}
