using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;

/// <summary>
/// Transformation of one model as saved to JSON; an entry is matched to a model by Name when
/// IsPrefab is set, otherwise by Filepath.
/// </summary>
[Serializable]
public class TransformationSaveData
{
    public string Name;
    public string Filepath;
    public bool IsPrefab;
    /// <summary>
    /// Written from the model's layout tuple when the entry is first added and never updated
    /// afterwards.
    /// </summary>
    public int GridIndex = 0;

    public SerializableVector3 Position;
    public SerializableQuaternion Rotation;
    /// <summary>
    /// Kept next to Rotation but never read back here; only Rotation is applied on load.
    /// </summary>
    public SerializableVector3 RotationEulerAngles;
    public SerializableVector3 Scale;
    public bool AutoRotate = false;
}

[Serializable]    
public class TransformationSaveList
{
    /// <summary>
    /// Initialised so that an instance created in code starts with an empty list rather than null.
    /// </summary>
    [SerializeField] public List<TransformationSaveData> DataList = new List<TransformationSaveData>();
}

/// <summary>
/// A serializer class that saves and loads the orientation of the 3D models.
/// </summary>
public class ModelOrientationSerializer : Singleton<ModelOrientationSerializer>
{
    /// <summary>
    /// Raised once orientation data has been applied, or when no entry matches, so listeners such
    /// as the transformation serializer can then apply their data.
    /// </summary>
    public static Action<LayoutDataTuple> OnOrientationAfterDeserializeEvent;
    /// <summary>
    /// Raised instead of the normal event when a diorama is playing in demo mode or a diorama
    /// prefab is being selected; no saved orientation is applied in that case.
    /// </summary>
    public static Action<LayoutDataTuple> OnOrientationAfterDeserializeEventforDiorama;

    /// <summary>
    /// Legacy file, read only when the HDRP file is missing; it is never written here.
    /// </summary>
    private static string FILEPATH;
    /// <summary>
    /// Current file; every save, removal and migration writes here.
    /// </summary>
    private static string FILEPATH_HDRP;
    /// <summary>
    /// Stays null if neither file exists, so the list loops below would throw in that case.
    /// </summary>
    public OrientationSaveList DataBlob;

    private void Awake()
    {
        // Paths are set in Awake, so nothing may save or load before this object has woken.
        FILEPATH = Path.Combine(Application.persistentDataPath, "orientation.json");
        FILEPATH_HDRP = Path.Combine(Application.persistentDataPath, "orientation_HDRP.json");
    }

    private void OnEnable()
    {
        // Each subscription here has no matching unsubscribe, so a disabled and re-enabled
        // instance gets each handler twice.
        LayoutDataHandler.OnPrefabCreatedEvent += OnPrefabCreated;
        LayoutDataHandler.OnExternalModelCreatedEvent += OnExternalModelCreated;
        LayoutDataHandler.OnModelLoadEvent += ApplyLoadedData;
        LayoutDataHandler.OnExternalModelRemoved += Remove;
        LayoutDataHandler.OnPrefabRemoved += Remove;
    }

    private void Start()
    {
        // Loading in Start, after every Awake, lets other objects subscribe in OnEnable before
        // data arrives.
        Load();
    }

    // After loading prefabs during demoplay, map UUIDs.
    private void OnPrefabCreated(LayoutDataTuple tuple, PrefabDataHandler handler)
    {
        MapUUIDs();
    }

    // After loading external models during DemoPlay, map UUIDs.
    private void OnExternalModelCreated(LayoutDataTuple tuple, ModelGridSceneHandler handler)
    {
        MapUUIDs();
    }

    // If model reference from tuple is not empty, map the loaded PATH MODEL's UUID with the tuple's UUID.
    private void MapUUIDs()
    {
        // An empty or null list leaves the model references unchanged.
        if (DataBlob.DataList == null || DataBlob.DataList.Count == 0)
            return;

        foreach (OrientationSaveData savedata in DataBlob.DataList)
        {
            if (!savedata.IsPrefab)
            {
                foreach (LayoutDataTuple tuple in LayoutDataHandler.Instance.originalSnapshot)
                {
                    // Every non-prefab tuple whose file path matches takes the saved UUID, so two
                    // tuples with the same path both receive it.
                    if (!tuple.isPrefab && tuple.externalHandler != null && tuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                    {
                        tuple.externalHandler.ModelReference.FromString(savedata.UUID);
                    }
                }
            }
        }
        
    }

    // Overloaded function for diorama/diorama prefabs
    private void ApplyLoadedData(LayoutDataTuple tuple)
    {
        // The diorama checks come first; a diorama never reaches the saved-entry search below.
        if (DemoPlay.Instance.m_DemoPlayStatus && DemoPlay.Instance.currentDataTuple.isDiorama)
        {
            OnOrientationAfterDeserializeEventforDiorama?.Invoke(tuple);
            return;
        }

        if (MenuController.Instance.flag_SelectDioramaPrefab)
        {
            OnOrientationAfterDeserializeEventforDiorama?.Invoke(tuple);
            return;
        }

        // Only the first matching entry is applied; later duplicates for the same model are
        // ignored.
        foreach (OrientationSaveData savedata in DataBlob.DataList)
        {
            if (tuple.isPrefab == savedata.IsPrefab)
            {
                if (tuple.isPrefab && tuple.prefabData && tuple.prefabData.ModelName == savedata.Name)
                {
                    // Axes are stored as integers and cast back to the enum, so reordering
                    // AxisOrientation would remap old saves.
                    ModelOrientationController.Instance.ForwardAxis = ModelOrientationController.Instance.ReferenceForwardAxis = (AxisOrientation)savedata.ForwardAxis;
                    ModelOrientationController.Instance.UpAxis = ModelOrientationController.Instance.ReferenceUpAxis = (AxisOrientation)savedata.UpAxis;
                    ModelOrientationController.Instance.UpdateOrientationCombinations();
                    ModelOrientationHandler.Instance.refPosition      = savedata.RefPosition;
                    ModelOrientationHandler.Instance.refScale         = savedata.RefScale;
                    ModelOrientationHandler.Instance.refRotation      = savedata.RefRotation;

                    // While a model is being added, the reference values are set but the current
                    // orientation is not reverted.
                    if (!MenuController.Instance.flag_AddModel)
                        { ModelOrientationController.Instance.RevertOrientationValues(); }

                    OnOrientationAfterDeserializeEvent?.Invoke(tuple);
                    return;
                }
                else if (!tuple.isPrefab && tuple.externalHandler && tuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                {
                    ModelOrientationController.Instance.ForwardAxis = ModelOrientationController.Instance.ReferenceForwardAxis = (AxisOrientation)savedata.ForwardAxis;
                    ModelOrientationController.Instance.UpAxis = ModelOrientationController.Instance.ReferenceUpAxis = (AxisOrientation)savedata.UpAxis;
                    ModelOrientationController.Instance.UpdateOrientationCombinations();
                    ModelOrientationHandler.Instance.refPosition = savedata.RefPosition;
                    ModelOrientationHandler.Instance.refScale = savedata.RefScale;
                    ModelOrientationHandler.Instance.refRotation = savedata.RefRotation;

                    if (!MenuController.Instance.flag_AddModel)
                        { ModelOrientationController.Instance.RevertOrientationValues(); }

                    OnOrientationAfterDeserializeEvent?.Invoke(tuple);
                    return;
                }
            }

        }


        // With no match, the axes go back to their defaults and listeners are still notified so
        // the model is still laid out with defaults.
        ModelOrientationController.Instance.ForwardAxis = ModelOrientationController.Instance.ReferenceForwardAxis = AxisOrientation.POSITIVE_Z_FORWARD;
        ModelOrientationController.Instance.UpAxis = ModelOrientationController.Instance.ReferenceUpAxis = AxisOrientation.POSITIVE_Y_UP;
        ModelOrientationController.Instance.UpdateOrientationCombinations();
        OnOrientationAfterDeserializeEvent?.Invoke(tuple);
        return;
    }

    /// <summary>
    /// Called from Model Options to apply model orientation data for diorama mode.
    /// </summary>
    public void ApplyLoadedDataForDiorama(string diorama_name)
    {
        foreach (OrientationSaveData savedata in DataBlob.DataList)
        {
            if (savedata.IsDiorama)
            {
                // Dioramas are matched by name only; the first diorama entry with that name wins.
                if (diorama_name == savedata.Name) {

                    // The orientation is applied to the whole display parent, not to a single
                    // model.
                    ViewerDisplayParent.Instance.gameObject.transform.rotation = savedata.RefRotation;
                    ViewerDisplayParent.Instance.gameObject.transform.position = savedata.RefPosition;
                    ViewerDisplayParent.Instance.gameObject.transform.localScale = savedata.RefScale;

                    return;
                }
            }

        }
    }

    /// <summary>
    /// Updates the save data json file based on the supplied tuple, or adds it if it
    /// doesn't exist.
    /// </summary>
    public void UpdateDataListTuple(LayoutDataTuple tuple, Quaternion rotation, Vector3 position, Vector3 scale)
    {
        // Mutates the first matching entry in place and writes to disk immediately; each call
        // rewrites the whole file.
        foreach (OrientationSaveData savedata in DataBlob.DataList)
        {
            if (tuple.isPrefab == savedata.IsPrefab)
            {
                if (tuple.isPrefab && tuple.prefabData && tuple.prefabData.ModelName == savedata.Name)
                {
                    savedata.RefPosition = position;
                    savedata.RefScale    = scale;
                    savedata.RefRotation = rotation;
                    savedata.ForwardAxis = (uint)ModelOrientationController.Instance.ForwardAxis;
                    savedata.UpAxis = (uint)ModelOrientationController.Instance.UpAxis;
                    
                    Save();
                    return;
                }
                else if (!tuple.isPrefab && tuple.externalHandler && tuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                {
                    savedata.RefPosition = position;
                    savedata.RefScale    = scale;
                    savedata.RefRotation = rotation;
                    savedata.ForwardAxis = (uint)ModelOrientationController.Instance.ForwardAxis;
                    savedata.UpAxis = (uint)ModelOrientationController.Instance.UpAxis;

                    Save();
                    return;
                }
            }
            
        }
        // If tuple not found, insert new
        DataBlob.DataList.Add(new OrientationSaveData
        {
            IsPrefab = tuple.isPrefab,
            IsDiorama = false,
            UUID =     tuple.isPrefab ? ModelUUID.Empty.ToString() : tuple.externalHandler.ModelReference.ToString(),
            Name =     tuple.isPrefab ? tuple.prefabData.ModelName : tuple.externalHandler.ModelReference.ModelName,
            Filepath = tuple.isPrefab ? string.Empty : tuple.externalHandler.ModelReference.FilePath,
            GameObjectName = tuple.isPrefab? tuple.prefabData.gameObject.name : tuple.externalHandler.ModelReference.ModelName,
            RefPosition = position,
            RefScale    = scale,
            RefRotation = rotation,
            ForwardAxis = (uint)ModelOrientationController.Instance.ForwardAxis,
            UpAxis = (uint)ModelOrientationController.Instance.UpAxis
        });
        
        Save();
    }

    /// <summary>
    /// Updates the save data json file based on the supplied tuple, or adds it if it
    /// doesn't exist.
    /// </summary>
    public void UpdateDataListTupleForDiorama(LayoutDataTuple tuple, Quaternion rotation, Vector3 position, Vector3 scale)
    {
        // Matching uses the thumbnail handler's model name, so two dioramas with the same name
        // share one entry.
        foreach (OrientationSaveData savedata in DataBlob.DataList)
        {
            if (savedata.IsDiorama)
            {
                if (tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName == savedata.Name)
                {
                    savedata.RefPosition = position;
                    savedata.RefScale = scale;
                    savedata.RefRotation = rotation;

                    Save();
                    return;
                }
            }

        }
        // If tuple not found, insert new
        DataBlob.DataList.Add(new OrientationSaveData
        {
            IsPrefab = tuple.isPrefab,
            IsDiorama = true,
            UUID = "",
            Name = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName,
            Filepath = "",                                                                              // No need for filepath for diorama
            GameObjectName = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName,
            RefPosition = position,
            RefScale = scale,
            RefRotation = rotation
        });

        Save();
    }


    /// <summary>
    /// Removes the model variant and saves
    /// </summary>
    private void Remove(LayoutDataTuple layoutDataTuple)
    {
        RemoveLayoutDataTupleToDataBlob(layoutDataTuple);
        string json = JsonUtility.ToJson(DataBlob, prettyPrint: true);
        // Writes the file directly instead of calling Save, with the same result.
        File.WriteAllText(FILEPATH_HDRP, json);
    }
    
    /// <summary>
    /// Removes the Tuple of a model variant from the data blob
    /// </summary>
    private void RemoveLayoutDataTupleToDataBlob(LayoutDataTuple layoutDataTuple)
    {
        // Returning right after Remove is what keeps this foreach from throwing on a changed
        // collection; only the first match is removed.
        foreach (OrientationSaveData savedata in DataBlob.DataList)
        {
            if (layoutDataTuple.isPrefab == savedata.IsPrefab)
            {
                if (layoutDataTuple.isPrefab && layoutDataTuple.prefabData && layoutDataTuple.prefabData.ModelName == savedata.Name)
                {
                    DataBlob.DataList.Remove(savedata);
                    return;
                }
                else if (!layoutDataTuple.isPrefab && layoutDataTuple.externalHandler && layoutDataTuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                {
                    DataBlob.DataList.Remove(savedata);
                    return;
                }

                // Diorama Thumbnails handling
                else if (!layoutDataTuple.isPrefab && layoutDataTuple.m_DummyThumbnailHandler &&  layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath == savedata.Filepath)
                {
                    DataBlob.DataList.Remove(savedata);
                    return;
                }

                // Diorama Prefab Handling
                else if (layoutDataTuple.isDiorama && layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName == savedata.Name)
                {
                    DataBlob.DataList.Remove(savedata);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Saves the orientation json file.
    /// </summary>
    private void Save()
    {
        string json = JsonUtility.ToJson(DataBlob, prettyPrint: true);
        File.WriteAllText(FILEPATH_HDRP, json);
    }

    //=============================================================>>>

    /// <summary>
    /// This function should be discarded if possible. Is only to delete the legacy made prefab data from json. <br/>
    /// </summary>
    private void DeleteOldPrefabModelData()
    {
        // Iterating backwards keeps the indices of unvisited entries valid after RemoveAt.
        for (int i = DataBlob.DataList.Count - 1; i > -1; i--)
        {
            if (DataBlob.DataList[i].IsPrefab)        // If the json data is referencing a prefabData
            {
                // These entries are identified by their stored GameObject name and dropped
                // outright, not migrated.
                if (DataBlob.DataList[i].GameObjectName == "No.2_prefab(Clone)" || DataBlob.DataList[i].GameObjectName == "No.3_prefab(Clone)" || DataBlob.DataList[i].GameObjectName == "No.4_prefab(Clone)")
                {
                    DataBlob.DataList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// This function should be discarded if possible. Is only to rename the legacy made prefab data GameObject name to the new name. <br/>
    /// </summary>
    private void RenameOldPrefabModelData()
    {
        for (int i = DataBlob.DataList.Count - 1; i > -1; i--)
        {
            if (DataBlob.DataList[i].IsPrefab)        // If the json data is referencing a prefabData
            {
                // Both Name and GameObjectName are rewritten, because lookups match prefabs on
                // Name.
                if (DataBlob.DataList[i].GameObjectName == "No.1_prefab(Clone)")
                {
                    DataBlob.DataList[i].Name = "Couch"; 
                    DataBlob.DataList[i].GameObjectName = "Couch(Clone)";
                }
                else if (DataBlob.DataList[i].GameObjectName == "No.5_prefab(Clone)")
                {
                    DataBlob.DataList[i].Name = "Chair";
                    DataBlob.DataList[i].GameObjectName = "Chair(Clone)";
                }
            }
        }
    }

    /// <summary>
    /// Loads the orientation json file if it exists <br/>
    /// If the new 'FILEPATH_HDRP' does not exist, will check for and use data from 'FILEPATH'.
    /// </summary>
    private void Load()
    {
        // An extra FILEPATH_HDRP exists because the structure of OrientationSaveData was updated.
        // Instead of reading the old orientation data with the new data structure, 
        // the old data structure is deserialized and serialized to the new data structure.
        if (File.Exists(FILEPATH_HDRP))
        { 
            // The HDRP file takes priority; the legacy file is then never read again.
            string json = File.ReadAllText(FILEPATH_HDRP);
            try
            {
                // First Attempt to Deserialize to the latest OrientationSaveList
                DataBlob = JsonUtility.FromJson<OrientationSaveList>(json);
            }
            catch (Exception)
            {
                // If failed, means there's at least one property that has been added/removed from OrientationSaveData.
                // We will read from OrientationSaveList_Old instead and convert it to the new data structure
                OrientationSaveList_old DataBlob_old = JsonUtility.FromJson<OrientationSaveList_old>(json);
                DataBlob = ConvertOldJSONDataToNew(DataBlob_old);
                // The migrated data replaces the HDRP file in compact form; later saves
                // pretty-print it.
                File.WriteAllText(FILEPATH_HDRP, JsonUtility.ToJson(DataBlob));
            }
        }
        else if (File.Exists(FILEPATH))
        {
          
            // After a successful legacy read nothing is written back, so the HDRP file first
            // appears on the next save.
            string json = File.ReadAllText(FILEPATH);
            try
            {
                // First Attempt to Deserialize to the latest OrientationSaveList
                DataBlob = JsonUtility.FromJson<OrientationSaveList>(json);
                // Delete runs before rename, so a renamed entry is never also deleted.
                DeleteOldPrefabModelData();
                RenameOldPrefabModelData();
            }
            catch(Exception)
            {
                // If failed, means there's at least one property that has been added/removed from OrientationSaveData.
                // We will read from OrientationSaveList_Old instead and convert it to the new data structure
                OrientationSaveList_old DataBlob_old = JsonUtility.FromJson<OrientationSaveList_old>(json);
                DataBlob = ConvertOldJSONDataToNew(DataBlob_old);
                File.WriteAllText(FILEPATH_HDRP, JsonUtility.ToJson(DataBlob));
            }
        }
    }

    /// <summary>
    /// Converts each old entry one to one. The rotation is not carried over and starts as the
    /// default value of the type, and IsDiorama and GameObjectName keep their defaults.
    /// </summary>
    private OrientationSaveList ConvertOldJSONDataToNew(OrientationSaveList_old DataBlob_old)
    {
        OrientationSaveList newDataBlob = new OrientationSaveList();

        for (int i = 0; i < DataBlob_old.DataList.Count; i++)
        {
            OrientationSaveData temp = new OrientationSaveData();
            temp.UUID = DataBlob_old.DataList[i].UUID;
            temp.Name = DataBlob_old.DataList[i].Name;
            temp.Filepath = DataBlob_old.DataList[i].Filepath;
            temp.IsPrefab = DataBlob_old.DataList[i].IsPrefab;
            temp.ForwardAxis = DataBlob_old.DataList[i].ForwardAxis;
            temp.UpAxis = DataBlob_old.DataList[i].UpAxis;
            temp.RefPosition = DataBlob_old.DataList[i].RefPosition;
            // The old format is not read for a rotation; default is the all-zero value, not the
            // identity rotation.
            temp.RefRotation = default(SerializableQuaternion);      // Initialized Old Rotation to be 0
            temp.RefScale = DataBlob_old.DataList[i].RefScale;
            newDataBlob.DataList.Add(temp);
        }
        return newDataBlob;
    }

    /// <summary>
    /// Empty, so unlike the transformation serializer this one never deletes its file.
    /// </summary>
    public void Flush()
    {
    }

}
