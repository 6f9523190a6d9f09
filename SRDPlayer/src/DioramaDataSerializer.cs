/*
 * Saves and restores per-model diorama transforms as one JSON file under
 * Application.persistentDataPath. Awake builds the file path and Start loads the file into
 * DataBlob. SaveToJson is reached through the static SaveDioramaModelsDataToJson action or through
 * ManualSaveCall; it appends one record for a displayed model and rewrites the whole file. To
 * rebuild a diorama, GetModelsDataOnDiorama copies that diorama's records into
 * DioramaReproduceData, and each later deserialize event applies one matching record and removes
 * it. The removal methods filter DataBlob by diorama name and then rewrite the file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class DioramaTransformationSaveData
{
    /// <summary>
    /// Groups records by diorama. It is compared with MenuController.now_DioramaName when records
    /// are applied, and with an imported file's modelName when records are removed.
    /// </summary>
    public string DioramaName;
    /// <summary>
    /// Prefab models are matched on this name when records are applied.
    /// </summary>
    public string modelName;
    /// <summary>
    /// Empty for prefabs. External models are matched on this path instead of the name.
    /// </summary>
    public string Filepath;
    public bool IsPrefab;
    public int GridIndex;
    /// <summary>
    /// Stored with the theme offset from GetOGOffset subtracted.
    /// </summary>
    public SerializableVector3 Position;
    public SerializableQuaternion Rotation;
    public SerializableVector3 RotationEulerAngles;
    public SerializableVector3 Scale;
    /// <summary>
    /// UpdateDataListTuple writes false here, so records it creates turn both auto-rotate flags off
    /// when they are applied.
    /// </summary>
    public bool AutoRotate;
}

[System.Serializable]
public class DioramaTransformationSaveList
{
    [SerializeField]
    public List<DioramaTransformationSaveData> DataList = new List<DioramaTransformationSaveData>();
}

public class DioramaDataSerializer : Singleton<DioramaDataSerializer>
{
    /// <summary>
    /// Static and assigned in Awake. Unity runs Awake before Start, so Load sees a path that is
    /// already set.
    /// </summary>
    private static string FILEPATH;
    /// <summary>
    /// Records waiting to be applied as models are deserialized. Each entry is removed once it has
    /// been applied.
    /// </summary>
    public List<DioramaTransformationSaveData> DioramaReproduceData = new List<DioramaTransformationSaveData>();
    /// <summary>
    /// In-memory copy of the whole file. Every write serializes all of it, so additions and
    /// removals here reach disk on the next write.
    /// </summary>
    public DioramaTransformationSaveList DataBlob;
    /// <summary>
    /// Invoking this with a ModelGameObjectList index runs SaveToJson, once OnEnable has subscribed
    /// it.
    /// </summary>
    public static System.Action<int> SaveDioramaModelsDataToJson;

    private void Awake()
    {
        FILEPATH = Path.Combine(Application.persistentDataPath, "diorama_transformation.json");
    }

    private void OnEnable()
    {
        // Routes the deserialize, external-removal and save events into this serializer.
        ModelOrientationSerializer.OnOrientationAfterDeserializeEventforDiorama += ApplyLoadedDataforDiorama;
        LayoutDataHandler.OnExternalModelRemoved += RemoveDioramaData;
        SaveDioramaModelsDataToJson += SaveToJson;
    }
    public void ApplyLoadedDataforDiorama(LayoutDataTuple tuple)
    {
        // Takes the first record of the same prefab-or-external kind whose DioramaName is the
        // current diorama and whose model name (prefab) or file path (external) equals the
        // tuple's. Records for other dioramas are skipped.
        foreach (DioramaTransformationSaveData data in DioramaReproduceData)
        {
            if (tuple.isPrefab == data.IsPrefab)
            {
                if (tuple.isPrefab && tuple.prefabData && Singleton<MenuController>.Instance.now_DioramaName == data.DioramaName)
                {
                    if (tuple.prefabData.ModelName == data.modelName)
                    {
                        SetTransDataToModel(tuple, data);
                        //Removing the applied entry from the reproduce data.
                        DioramaReproduceData.Remove(data);
                        // The break has to follow Remove, because continuing a foreach over a list
                        // that was just changed throws InvalidOperationException.
                        break;
                    }
                }
                else if (!tuple.isPrefab && tuple.externalHandler && Singleton<MenuController>.Instance.now_DioramaName == data.DioramaName)
                {
                    if (tuple.externalHandler.ModelReference.FilePath == data.Filepath)
                    {
                        SetTransDataToModel(tuple, data);
                        //Removing the applied entry from the reproduce data.
                        DioramaReproduceData.Remove(data);
                        break;
                    }
                }
            }
        }
    }

    private void SetTransDataToModel(LayoutDataTuple tuple, DioramaTransformationSaveData data)
    {
        // Writes to the last entry of ModelGameObjectList, so the call expects the list to be
        // non-empty and the tuple's model to be the one most recently added.
        Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count - 1].transform.SetPositionAndRotation(data.Position, data.Rotation);
        Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count - 1].transform.localScale = data.Scale;

        // The chained assignment gives both ViewerDisplayParent and ModelTransformationHandler the
        // saved auto-rotate value.
        Singleton<ViewerDisplayParent>.Instance.ModelAutoRotateState
        = Singleton<ModelTransformationHandler>.Instance.ShouldAutoRotate
        = data.AutoRotate;

        // Runs after the saved transform is set, so the adjustment starts from the stored
        // position, which had the theme offset removed when it was saved.
        Singleton<ModelTransformationHandler>.Instance.AdjustModelPositionBasedOnTheme(tuple);
        // During demo play the saved transform is still applied but is not recorded as the model's
        // initial data.
        if (!Singleton<DemoPlay>.Instance.m_DemoPlayStatus)
        {
            Singleton<ViewerDisplayParent>.Instance.SetModelInitData(data.Scale, data.Position, data.Rotation);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Load();
    }

    /// <summary>
    /// Appends one record for the model at the given index. The saved position has the theme offset
    /// subtracted, and auto-rotate is always saved as false. If no layout tuple matches,
    /// target_tuple stays null and no record is appended.
    /// </summary>
    private void UpdateDataListTuple(int ModelGameObjListIndex)
    {


        ModelViewerSceneHandler viewerHandler = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[ModelGameObjListIndex].GetComponent<ModelViewerSceneHandler>();
        ModelViewerScenePrefabHandler viewerPrefabHandler = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[ModelGameObjListIndex].GetComponent<ModelViewerScenePrefabHandler>();

        LayoutDataTuple target_tuple = null;
        if (viewerHandler)
        {
            // The handler's ModelReference string is parsed back into a Guid for the comparison
            // below. A string not in Guid format makes Guid.Parse throw FormatException.
            System.Guid modelReference = System.Guid.Parse(viewerHandler.ModelReference.ToString());
            // The first matching tuple wins. External models match by reference, and prefabs match
            // by ModelName below.
            foreach (LayoutDataTuple Tuple in Singleton<LayoutDataHandler>.Instance.elements)
            {
                if (!Tuple.isPrefab && Tuple.externalHandler != null && Tuple.externalHandler.ModelReference == modelReference)
                {
                    target_tuple = Tuple;
                    break;
                }
            }
        }
        else if (viewerPrefabHandler)
        {
            PrefabDataHandler prefabDataHandler = viewerPrefabHandler.prefabData;
            foreach (LayoutDataTuple Tuple in Singleton<LayoutDataHandler>.Instance.elements)
            {
                if (Tuple.isPrefab && Tuple.prefabData != null && Tuple.prefabData.ModelName == prefabDataHandler.ModelName)
                {
                    target_tuple = Tuple;
                    break;
                }
            }
        }

        if (target_tuple == null)
        {
            return;
        }

        // Each call appends a record and keeps earlier ones for the same model, so saving one
        // model twice leaves two records.
        DataBlob.DataList.Add(new DioramaTransformationSaveData
        {
            DioramaName = Singleton<MenuController>.Instance.now_DioramaName,
            IsPrefab = target_tuple.isPrefab,
            modelName = target_tuple.isPrefab ? target_tuple.prefabData.ModelName : target_tuple.externalHandler.ModelReference.ModelName,
            Filepath = target_tuple.isPrefab ? string.Empty : target_tuple.externalHandler.ModelReference.FilePath,
            GridIndex = target_tuple.gridIndex,
            Position = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[ModelGameObjListIndex].transform.position - Singleton<ModelTransformationHandler>.Instance.GetOGOffset(target_tuple),
            Rotation = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[ModelGameObjListIndex].transform.rotation,
            RotationEulerAngles = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[ModelGameObjListIndex].transform.rotation.eulerAngles,
            Scale = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[ModelGameObjListIndex].transform.localScale,
            AutoRotate = false
        });

        // Reads back the record just added, so the initial data gets the offset-subtracted
        // position rather than the raw transform position.
        DioramaTransformationSaveData dioramaTransformationSaveData = DataBlob.DataList[DataBlob.DataList.Count - 1];
        Singleton<ViewerDisplayParent>.Instance.SetModelInitData(dioramaTransformationSaveData.Scale, dioramaTransformationSaveData.Position, dioramaTransformationSaveData.Rotation);
    }

    internal void RemoveDioramaData(LayoutDataTuple layoutDataTuple)
    {
        // The record removal and the file write happen together here.
        RemoveLayoutDataTupleToDataBlob(layoutDataTuple);
        string json = JsonUtility.ToJson(DataBlob, true);
        File.WriteAllText(FILEPATH, json);
    }

    private void RemoveLayoutDataTupleToDataBlob(LayoutDataTuple layoutDataTuple)
    {
        List<int> indexList = new List<int>();
        for (int i = 0; i < DataBlob.DataList.Count; i++)
        {
            // Only a non-prefab tuple whose import data has the ".Diorama" extension removes
            // anything. It then removes every record whose DioramaName equals that import's
            // modelName.
            if (!layoutDataTuple.isPrefab && layoutDataTuple.m_DummyThumbnailHandler && layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.extension == ".Diorama" && layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName == DataBlob.DataList[i].DioramaName)
            {
                indexList.Add(i);
            }
        }
        // Removes from the highest matched index downward so the lower indices stay valid. With
        // matches at 1 and 3, removing 1 first would shift the second match to 2.
        for (int i = indexList.Count - 1; i > -1; i--)
        {
            DataBlob.DataList.Remove(DataBlob.DataList[indexList[i]]);
        }
    }
    public void RemoveDioramaDataFromJson(string diorama_Name)
    {
        List<int> indexList = new List<int>();
        for (int i = 0; i < DataBlob.DataList.Count; i++)
        {
            // Exact, case-sensitive string comparison.
            if (diorama_Name == DataBlob.DataList[i].DioramaName)
            {
                indexList.Add(i);
            }
        }
        for (int i = indexList.Count - 1; i > -1; i--)
        {
            DataBlob.DataList.Remove(DataBlob.DataList[indexList[i]]);
        }
        // The file is rewritten from DataBlob even when no record matched.
        string json = JsonUtility.ToJson(DataBlob, true);
        File.WriteAllText(FILEPATH, json);
    }
    //Save Model 
    private void SaveToJson(int ModelGameObjListIndex)
    {
        UpdateDataListTuple(ModelGameObjListIndex);
        string json = JsonUtility.ToJson(DataBlob, true);
        File.WriteAllText(FILEPATH, json);
    }

    // Load Model 
    private void Load()
    {
        Debug.Log("Loading from ModelTransforms from json");
        // When no file exists, DataBlob keeps whatever value it already had.
        if (File.Exists(FILEPATH))
        {
            string dataString = File.ReadAllText(FILEPATH);
            // The parsed object replaces DataBlob as a whole.
            DataBlob = JsonUtility.FromJson<DioramaTransformationSaveList>(dataString);
        }
    }

    public void Flush()
    {
        // Only the file is deleted. DataBlob keeps its records, so the next save writes all of
        // them back.
        if (File.Exists(FILEPATH))
        {
            File.Delete(FILEPATH);
        }
    }
    public void ManualSaveCall(int ModelGameObjListIndex)
    {
        //for adjust content
        SaveToJson(ModelGameObjListIndex);
    }

    // Get the Models name on the Diorama
    public void GetModelsNameOnDiorama(string dio_name)
    {
        foreach (DioramaTransformationSaveData individualData in DataBlob.DataList)
        {
            if (individualData.DioramaName == dio_name)
            {
                // Appends without clearing modelName_OnDiorama, so repeated calls add the same
                // names again.
                Singleton<MenuController>.Instance.modelName_OnDiorama.Add(individualData.modelName);
            }
        }
    }

    // Get all the Model data on the Diorama
    public void GetModelsDataOnDiorama(string dio_name)
    {
        foreach (DioramaTransformationSaveData individualData in DataBlob.DataList)
        {
            if (individualData.DioramaName == dio_name)
            {
                // Adds the same record objects, not copies, and does not clear
                // DioramaReproduceData first.
                DioramaReproduceData.Add(individualData);
            }
        }
    }

    // This will Confirm that the diorama name exist in the Json directory
    public bool CheckDioramaNameExist(string dio_name)
    {
        // Checks the in-memory DataBlob, not the file on disk.
        foreach(DioramaTransformationSaveData individualData in DataBlob.DataList)
        {
            if(individualData.DioramaName == dio_name)
            {
                return true;
            }
        }
        return false;
    }

}
