/*
 * Keeps one saved record per model (position, rotation, scale and auto-rotate flag) and stores the
 * list as JSON in the persistent data path. Start calls Load, which reads the HDRP file, or falls
 * back to the legacy file and migrates old prefab names. ApplyLoadedData is subscribed to the
 * orientation serializer's after-deserialize event, so a saved transform is applied only after
 * that serializer has set the model's axes. Save captures the model at index 0 of the display list
 * and writes the file; it runs on the switch from single view to explore, or through
 * ManualSaveCall. Remove drops a model's record and rewrites the file at once.
 */
using System.IO;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// A serializer class that saves and loads the transformation of the 3D models.
/// </summary>
public class ModelTransformationSerializer : Singleton<ModelTransformationSerializer>
{
    /// <summary>
    /// FILEPATH is the legacy file and is only read when FILEPATH_HDRP is absent; every write and
    /// the delete in Flush go to FILEPATH_HDRP. Both are static, so they are shared by every
    /// instance.
    /// </summary>
    private static string FILEPATH;
    private static string FILEPATH_HDRP;
    /// <summary>
    /// Load replaces this list wholesale; if neither file exists, the field keeps whatever it
    /// already held.
    /// </summary>
    public TransformationSaveList DataBlob;

    /// <summary>
    /// Runs before Start, so both paths are set before Load reads them.
    /// </summary>
    private void Awake()
    {
        FILEPATH = Path.Combine(Application.persistentDataPath, "transformation.json");
        FILEPATH_HDRP = Path.Combine(Application.persistentDataPath, "transformation_HDRP.json");
    }

    private void OnEnable()
    {
        ModelOrientationSerializer.OnOrientationAfterDeserializeEvent += ApplyLoadedData;
        MenuController.OnSwitchedFromSingleViewToExploreEvent += Save;
        LayoutDataHandler.OnExternalModelRemoved += Remove;
        LayoutDataHandler.OnPrefabRemoved += Remove;
    }

    /// <summary>
    /// Outside diorama mode, the saved position, rotation and scale go to the first model in the
    /// display list, while auto-rotate and the theme adjustment go through the last model's
    /// ModelTransformationHandler. In diorama mode, everything goes to the last model. With a
    /// single model loaded, index 0 and ^1 are the same object.
    /// </summary>
    private void ApplyLoadedData(LayoutDataTuple tuple)
    {
        if (!MenuController.Instance.check_DioramaMode())
        {

            // With keep-camera-position on during demo play, a matching record first sets
            // auto-rotate and runs the theme adjustment, then breaks. The general loop below still
            // runs afterwards, so a match also gets its saved transform and runs the theme
            // adjustment a second time.
            if (DemoModeSerializer.Instance.isKeepCameraPosition && MenuController.Instance.ActiveMenuCategory == MenuCategory.DEMOPLAY)
            {
                foreach (TransformationSaveData savedata in DataBlob.DataList)
                {
                    if (tuple.isPrefab == savedata.IsPrefab)
                    {
                        if (tuple.isPrefab && tuple.prefabData && tuple.prefabData.ModelName == savedata.Name)
                        {
                            // The chained assignment gives savedata.AutoRotate both to the
                            // handler's ShouldAutoRotate and to the display parent's
                            // ModelAutoRotateState.
                            ViewerDisplayParent.Instance.ModelAutoRotateState = ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().ShouldAutoRotate = savedata.AutoRotate;

                            ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().AdjustModelPositionBasedOnTheme(tuple);

                            break;
                        }
                        else if (!tuple.isPrefab && tuple.externalHandler && tuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                        {
                            ViewerDisplayParent.Instance.ModelAutoRotateState = ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().ShouldAutoRotate = savedata.AutoRotate;

                            ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().AdjustModelPositionBasedOnTheme(tuple);

                            break;
                        }
                    }

                }
            }

            // A record matches only when IsPrefab agrees. Prefabs then match on ModelName equal to
            // Name, and external models on FilePath equal to Filepath. The first match wins.
            foreach (TransformationSaveData savedata in DataBlob.DataList)
            {
                if (tuple.isPrefab == savedata.IsPrefab)
                {
                    if (tuple.isPrefab && tuple.prefabData && tuple.prefabData.ModelName == savedata.Name)
                    {
                        // The saved Position had GetOGOffset subtracted when it was captured, and
                        // it is applied here as stored, without adding that offset back.
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.SetPositionAndRotation(savedata.Position, savedata.Rotation);
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.localScale = savedata.Scale;

                        ViewerDisplayParent.Instance.ModelAutoRotateState = ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().ShouldAutoRotate = savedata.AutoRotate;

                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().AdjustModelPositionBasedOnTheme(tuple);
                        return;
                    }
                    else if (!tuple.isPrefab && tuple.externalHandler && tuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                    {
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.SetPositionAndRotation(savedata.Position, savedata.Rotation);
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.localScale = savedata.Scale;

                        ViewerDisplayParent.Instance.ModelAutoRotateState = ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().ShouldAutoRotate = savedata.AutoRotate;

                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().AdjustModelPositionBasedOnTheme(tuple);
                        return;
                    }
                }
            }

            // With no matching record, the model keeps its current transform and only the theme
            // adjustment runs.
            ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().AdjustModelPositionBasedOnTheme(tuple);
            return;
        }
        else
        {

            // In diorama mode, a tuple with no matching record gets no transform, no auto-rotate
            // change and no theme adjustment.
            foreach (TransformationSaveData savedata in DataBlob.DataList)
            {
                if (tuple.isPrefab == savedata.IsPrefab)
                {
                    if (tuple.isPrefab && tuple.prefabData && tuple.prefabData.ModelName == savedata.Name)
                    {

                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].transform.SetPositionAndRotation(savedata.Position, savedata.Rotation);
                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].transform.localScale = savedata.Scale;


                        ViewerDisplayParent.Instance.ModelAutoRotateState = ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().ShouldAutoRotate = savedata.AutoRotate;

                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().AdjustModelPositionBasedOnTheme(tuple);

                        return;
                    }
                    else if (!tuple.isPrefab && tuple.externalHandler && tuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                    {

                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].transform.SetPositionAndRotation(savedata.Position, savedata.Rotation);
                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].transform.localScale = savedata.Scale;


                        ViewerDisplayParent.Instance.ModelAutoRotateState = ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().ShouldAutoRotate = savedata.AutoRotate;

                        ViewerDisplayParent.Instance.ModelGameObjectList[^1].gameObject.GetComponent<ModelTransformationHandler>().AdjustModelPositionBasedOnTheme(tuple);

                        return;
                    }
                }
            }
        }
    }

    private void Start()
    {
        Load();
       
    }

    /// <summary>
    /// Updates the save data based on the currently displayed model, or adds it if it
    /// doesn't exist.
    /// </summary>
    private void UpdateDataListTuple()
    {
        // Finds the layout element for the model at index 0 by checking which scene handler
        // component it carries. External models are matched by comparing their ModelReference with
        // a Guid parsed from its own string form; Guid.Parse throws FormatException if that string
        // is not in a GUID format. Prefabs are matched by model name.
        ModelViewerSceneHandler externalHandler    = ViewerDisplayParent.Instance.ModelGameObjectList[0].GetComponent<ModelViewerSceneHandler>();
        ModelViewerScenePrefabHandler prefabHandler = ViewerDisplayParent.Instance.ModelGameObjectList[0].GetComponent<ModelViewerScenePrefabHandler>();
        
        LayoutDataTuple tuple = null;

        if (externalHandler)
        {
            Guid guid = Guid.Parse(externalHandler.ModelReference.ToString());
            foreach (LayoutDataTuple t in LayoutDataHandler.Instance.elements)
            {
                if (!t.isPrefab && t.externalHandler != null && t.externalHandler.ModelReference == guid)
                {
                    tuple = t;
                    break;
                }
            }
        }
        else if (prefabHandler)
        {
            PrefabDataHandler pdh = prefabHandler.prefabData;

            foreach (LayoutDataTuple t in LayoutDataHandler.Instance.elements)
            {
                if (t.isPrefab && t.prefabData != null && t.prefabData.ModelName == pdh.ModelName)
                {
                    tuple = t;
                    break;
                }
            }
        }
        
        // The model at index 0 must have matched a layout element above for this loop to proceed.
        foreach (TransformationSaveData savedata in DataBlob.DataList)
        {
            if (tuple.isPrefab == savedata.IsPrefab)
            {
                if (tuple.isPrefab && tuple.prefabData && tuple.prefabData.ModelName == savedata.Name)
                {
                    // Position is stored relative to the offset from GetOGOffset. For example, a
                    // world position of (1,2,3) with an offset of (0,1,0) is saved as (1,1,3).
                    savedata.Position =
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.position -
                        ModelTransformationHandler.Instance.GetOGOffset(tuple);
                    savedata.Rotation = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.rotation;
                    // Euler angles are stored next to the quaternion, but ApplyLoadedData reads
                    // only Rotation.
                    savedata.RotationEulerAngles =
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.rotation.eulerAngles;
                    savedata.Scale    =
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.localScale;
                    savedata.AutoRotate = ViewerDisplayParent.Instance.ModelAutoRotateState;
                    return;
                }
                else if (!tuple.isPrefab && tuple.externalHandler && tuple.externalHandler.ModelReference.FilePath == savedata.Filepath)
                {
                    savedata.Position =
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.position -
                        ModelTransformationHandler.Instance.GetOGOffset(tuple);
                    savedata.Rotation = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.rotation;
                    savedata.RotationEulerAngles =
                        ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.rotation.eulerAngles;
                    savedata.Scale    = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.localScale;
                    savedata.AutoRotate = ViewerDisplayParent.Instance.ModelAutoRotateState;
                    return;
                }
            }
            
        }
        // If tuple not found, insert new
        DataBlob.DataList.Add(new TransformationSaveData
        {
            IsPrefab = tuple.isPrefab,
            Name     = tuple.isPrefab ? tuple.prefabData.ModelName : tuple.externalHandler.ModelReference.ModelName,
            Filepath = tuple.isPrefab ? string.Empty : tuple.externalHandler.ModelReference.FilePath,
            GridIndex = tuple.gridIndex,
            Position = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.position - ModelTransformationHandler.Instance.GetOGOffset(tuple),
            Rotation = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.rotation,
            RotationEulerAngles = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.rotation.eulerAngles,
            Scale    = ViewerDisplayParent.Instance.ModelGameObjectList[0].transform.localScale,
            AutoRotate = ViewerDisplayParent.Instance.ModelAutoRotateState
        });
    }

    /// <summary>
    /// Removes the model variant and saves
    /// </summary>
    internal void Remove(LayoutDataTuple layoutDataTuple)
    {
        // Unlike Save, this writes immediately even in diorama mode, and it does not first capture
        // the current model's transform.
        RemoveLayoutDataTupleToDataBlob(layoutDataTuple);
        string json = JsonUtility.ToJson(DataBlob, prettyPrint: true);
        File.WriteAllText(FILEPATH_HDRP, json);
    }

    /// <summary>
    /// Removes the Tuple of a model variant from the data blob
    /// </summary>
    private void RemoveLayoutDataTupleToDataBlob(LayoutDataTuple layoutDataTuple)
    {
        // Removing from the list inside the foreach works only because return follows straight
        // away; continuing the loop after a Remove would throw InvalidOperationException.
        foreach (TransformationSaveData savedata in DataBlob.DataList)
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
                else if (!layoutDataTuple.isPrefab && layoutDataTuple.m_DummyThumbnailHandler && layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath == savedata.Filepath)
                {
                    DataBlob.DataList.Remove(savedata);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Saves the transformation json file, but only outside of diorama mode.
    /// Updates the entry of the current model, or adds it if it doesn't exist.
    /// </summary>
    private void Save()
    {
        // In diorama mode, the current model's transform is neither captured nor written.
        if (!MenuController.Instance.check_DioramaMode())
        {
            UpdateDataListTuple();
            string json = JsonUtility.ToJson(DataBlob, prettyPrint: true);
            File.WriteAllText(FILEPATH_HDRP, json);
        }
    }

    //=============================================================>>>

    /// <summary>
    /// This function should be discarded if possible. Is only to delete the legacy made prefab data from json. <br/>
    /// </summary>
    private void DeleteOldPrefabModelData()
    {
        // Iterating backwards lets RemoveAt drop entries without shifting the ones still to be
        // checked. For example, with No.2 at index 1 and No.3 at index 0, index 1 is removed
        // first, and index 0 is still visited.
        for (int i = DataBlob.DataList.Count - 1; i > -1; i--)
        {
            if (DataBlob.DataList[i].IsPrefab)        // If the json data is referencing a prefabData
            {
                if (DataBlob.DataList[i].Name == "No.2" || DataBlob.DataList[i].Name == "No.3" || DataBlob.DataList[i].Name == "No.4")
                {
                    DataBlob.DataList.RemoveAt(i);
                }
            }
        }
    }


    /// <summary>
    /// This function should be discarded if possible. Is only to rename the legacy made prefab data to the new name. <br/>
    /// </summary>
    private void RenameOldPrefabModelData()
    {
        for (int i = DataBlob.DataList.Count - 1; i > -1; i--)
        {
            if (DataBlob.DataList[i].IsPrefab)        // If the json data is referencing a prefabData
            {
                // Renames in place; records with any other name are left unchanged.
                if (DataBlob.DataList[i].Name == "No.1")
                {
                    DataBlob.DataList[i].Name = "Couch";
                }
                else if (DataBlob.DataList[i].Name == "No.5")
                {
                    DataBlob.DataList[i].Name = "Chair";
                }
            }
        }
    }

    /// <summary>
    /// Loads the transformation json file if it exists
    /// </summary>
    private void Load()
    {
        // The HDRP file takes priority, and the legacy migrations run only on data read from the
        // legacy file. Migrated data is not written back here; it reaches FILEPATH_HDRP on the
        // next Save or Remove. There is no try/catch, so malformed JSON makes FromJson throw out
        // of Start.
        if (File.Exists(FILEPATH_HDRP))
        { 
            string json = File.ReadAllText(FILEPATH_HDRP);
            DataBlob   = JsonUtility.FromJson<TransformationSaveList>(json);
            return;
        }
        else if(File.Exists(FILEPATH))
        {
            string json = File.ReadAllText(FILEPATH);
            DataBlob   = JsonUtility.FromJson<TransformationSaveList>(json);
            DeleteOldPrefabModelData();
            RenameOldPrefabModelData();
        }
    }

    /// <summary>
    /// Clears the transformation json file
    /// </summary>
    public void Flush()
    {
        // Only the HDRP file is deleted. DataBlob in memory and any legacy file stay as they are,
        // so a later Load with the legacy file present would read that file again.
        if (File.Exists(FILEPATH_HDRP))
        {
            File.Delete(FILEPATH_HDRP);
        }
    }

    /// <summary>
    /// Public entry to the private Save, with the same skip in diorama mode.
    /// </summary>
    public void ManualSaveCall()
    {
        Save();
    }

}
