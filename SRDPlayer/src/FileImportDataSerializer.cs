/*
 * Persists the model grid layout as JSON under Application.persistentDataPath and restores it at
 * load. One file holds imported-model and diorama records plus the list of removed built-in
 * prefabs, and a second file holds category overrides for built-in prefabs. The singleton listens
 * to LayoutDataHandler events, updates its in-memory lists when models are removed, recategorised
 * or re-indexed, and rewrites the whole affected file after each change. Reading prefers the newer
 * layout file, falls back to a legacy path, and converts the older record shape when parsing
 * fails, while writes go only to the newer path.
 */
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Older external-model record without isUnlit and overLoadThreshold, used only so ReadDataFromJson
/// can parse and convert files in that shape.
/// </summary>
[Serializable]
public class FileImportSaveData_old
{
    public string modelName;
    public string extension;
    public string filepath;

    [SerializeField]
    public Bounds bounds;

    public string categoryStr;
    public Category category;

    public int gridIndex;

    public long lastModifiedTimeBinary;
    public long fileSize; 
}

/// <summary>
/// Its field names differ from ModelDataList, so its JSON keys differ too.
/// </summary>
[Serializable]
public class ModelDataList_old
{
    [SerializeField]
    [Header("Contains only the prefabs to be hidden")]
    public List<PrefabSaveData> m_PrefabDataList_old = new List<PrefabSaveData>();

    [SerializeField]
    [Header("Contains the external model info for thumbnails")]
    public List<FileImportSaveData_old> m_ExternalModelDataList_old = new List<FileImportSaveData_old>();

}

/// <summary>
/// One entry per imported model or diorama on the grid; category and categoryStr are written
/// together, so the file carries both the enum value and its mapped name.
/// </summary>
[Serializable]
public class FileImportSaveData
{
    public string modelName;
    public string extension;
    public string filepath;

    [SerializeField]
    public Bounds bounds;

    public string categoryStr;
    public Category category;

    public bool isUnlit;

    public int gridIndex;

    public long lastModifiedTimeBinary;
    public long fileSize;

    public bool overLoadThreshold;
}

/// <summary>
/// Record of a built-in prefab removed from the grid; after loading, each listed model is hidden by
/// name.
/// </summary>
[Serializable]
public class PrefabSaveData
{
    public string modelName;
    public string extension;
    public string filepath;

    [SerializeField]
    public Bounds bounds;

    public string categoryStr;
    public Category category;

    public int gridIndex;
    public long lastModifiedTimeBinary;
    public long fileSize;
}

[Serializable]
public class ModelDataList
{
    [SerializeField]
    [Header("Contains only the prefabs to be hidden")]
    public List<PrefabSaveData> m_PrefabDataList = new List<PrefabSaveData>();

    [SerializeField]
    [Header("Contains the external model info for thumbnails")]
    public List<FileImportSaveData> m_ExternalModelDataList = new List<FileImportSaveData>();

}

/// <summary>
/// Category override for one built-in prefab, matched by ModelName and kept in the separate prefab
/// file.
/// </summary>
[Serializable]
public class PrefabData
{
    public string ModelName;
    public string categoryStr;
    public Category category;
    public long lastModifiedTimeBinary;
    public long fileSize;
}

[Serializable]
public class PrefabDataList
{
    [SerializeField]
    public List<PrefabData> m_PrefabDataList = new List<PrefabData>();
}

public class FileImportDataSerializer : Singleton<FileImportDataSerializer>
{
    /// <summary>
    /// Legacy layout path: only read, and only when the newer file is missing.
    /// </summary>
    private string mFilePath;
    /// <summary>
    /// Every layout write goes to this path.
    /// </summary>
    private string mFilePath_HDRP;
    /// <summary>
    /// In-memory copy of the layout file; each change rewrites the whole file from it.
    /// </summary>
    public ModelDataList m_DataBlob;

    private string mPrefabFilePath;
    /// <summary>
    /// In-memory copy of the prefab category file, rewritten in full on each change.
    /// </summary>
    public PrefabDataList m_PrefabDataBlob;

    /// <summary>
    /// Awake runs before any Start in the loaded scene, so both files are read before other
    /// components start.
    /// </summary>
    void Awake()
    {
        
        LayoutDataHandler.OnCategoryChangedEvent += SaveCategoryToJSON;
        LayoutDataHandler.OnUnlitShaderChangedEvent += SaveUnlitToJSON;
        
        mFilePath = Path.Combine(Application.persistentDataPath, "FileImportData.json");
        mFilePath_HDRP = Path.Combine(Application.persistentDataPath, "FileImportData_HDRP.json");
        mPrefabFilePath = Path.Combine(Application.persistentDataPath, "PrefabData.json");

        // Layout data is only read here; models are spawned when LoadAndApplyData runs.
        ReadDataFromJson();
        ReadPrefabDataFromJson();
    }

    void OnEnable()
    {
        // Both handlers run on the same event in subscription order: the prefab is added to the
        // removed list in the layout file, then its category record is dropped from the prefab
        // file.
        LayoutDataHandler.OnPrefabRemoved += AddPrefabToDataBlob;
        LayoutDataHandler.OnPrefabRemoved += DeletePrefabFromJson;
        LayoutDataHandler.OnExternalModelRemoved += RemoveExternalModelFromDataBlob;
        LayoutDataHandler.OnGridIndicesUpdated += UpdateGridIndexForExternalModels;
    }

    /// <summary>
    /// Only non-prefab tuples are recorded; removed-prefab entries in the same blob are left alone.
    /// A tuple with an external handler is read from its ModelReference, otherwise from its dummy
    /// thumbnail's saved record, so placeholder and diorama entries survive the rebuild.
    /// </summary>
    private void UpdateGridIndexForExternalModels()
    {
        // The current approach to save grid indices is to clear and repopulated
        // the external model save data list everytime the grid indices are updated
        m_DataBlob.m_ExternalModelDataList.Clear();

        foreach (LayoutDataTuple tuple in LayoutDataHandler.Instance.elements)
        {
            if (tuple.isPrefab == false) //This will only map user imported models
            {
                // To get the category string 
                if (tuple.externalHandler) {
                    string categoryStr = "";
                    // The category goes to a name through CategoryNameMap and back through
                    // GetCategoryFromStr, so category and categoryStr are both derived from the
                    // same name.
                    CategoryHelper.CategoryNameMap.TryGetValue(tuple.externalHandler.ModelReference.Category, out categoryStr);
                    m_DataBlob.m_ExternalModelDataList.Add(new FileImportSaveData
                    {
                        modelName = tuple.externalHandler.ModelReference.ModelName,
                        extension = tuple.externalHandler.ModelReference.Extension,
                        filepath = tuple.externalHandler.ModelReference.FilePath,
                        bounds = tuple.externalHandler.ModelReference.Bounds,
                        categoryStr = categoryStr,
                        category = CategoryHelper.GetCategoryFromStr(categoryStr),
                        isUnlit = tuple.externalHandler.ModelReference.IsUnlit,
                        gridIndex = tuple.gridIndex,
                        lastModifiedTimeBinary = tuple.externalHandler.ModelReference.LastModifiedTimeBinary,
                        fileSize = tuple.externalHandler.ModelReference.FileSize,
                        overLoadThreshold = tuple.externalHandler.overLoadThreshold
                    });
                }
                else {
                    string categoryStr = "";
                    CategoryHelper.CategoryNameMap.TryGetValue(tuple.m_DummyThumbnailHandler.m_FileImportSaveData.category, out categoryStr);
                    m_DataBlob.m_ExternalModelDataList.Add(new FileImportSaveData
                    {
                        modelName = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName,
                        extension = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.extension,
                        filepath = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath,
                        bounds = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.bounds,
                        categoryStr = categoryStr,
                        category = CategoryHelper.GetCategoryFromStr(categoryStr),
                        isUnlit = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.isUnlit,
                        gridIndex = tuple.gridIndex,
                        lastModifiedTimeBinary = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.lastModifiedTimeBinary,
                        fileSize = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.fileSize,
                        overLoadThreshold = tuple.m_DummyThumbnailHandler.m_FileImportSaveData.overLoadThreshold
                    }); ;
                }
            }
        }
        WriteDataBlobToJson();
    }

    /// <summary>
    /// Updates the first entry whose extension is ".Diorama" and whose name equals the tuple's
    /// saved record, writing the category to both the list entry and the handler's record before
    /// saving. With no match nothing is written.
    /// </summary>
    private void UpdateCategoryForDiorama(LayoutDataTuple tuple, Category category) {
        foreach (FileImportSaveData fiSaveData in m_DataBlob.m_ExternalModelDataList)
        {
            if (fiSaveData.extension == ".Diorama" && fiSaveData.modelName == tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName)
            {
                fiSaveData.category = category;
                fiSaveData.categoryStr = CategoryHelper.CategoryNameMap[category];
                tuple.m_DummyThumbnailHandler.m_FileImportSaveData.categoryStr = fiSaveData.categoryStr;
                tuple.m_DummyThumbnailHandler.m_FileImportSaveData.category = fiSaveData.category;
                WriteDataBlobToJson();
                return;
            }
        }
    }

    /// <summary>
    /// The saved entry lets the removed prefab be hidden again on the next load;
    /// lastModifiedTimeBinary is not set and stays 0.
    /// </summary>
    private void AddPrefabToDataBlob(LayoutDataTuple layoutDataTuple)
    {
        string categoryStr = "";
        CategoryHelper.CategoryNameMap.TryGetValue(layoutDataTuple.prefabData.Category, out categoryStr);
        PrefabSaveData prefabData = new PrefabSaveData
        {
            modelName = layoutDataTuple.prefabData.ModelName,
            extension = layoutDataTuple.prefabData.Extension,
            filepath = layoutDataTuple.prefabData.Directory,
            bounds = layoutDataTuple.prefabData.Bounds,
            categoryStr = categoryStr,
            category = CategoryHelper.GetCategoryFromStr(categoryStr),
            gridIndex = layoutDataTuple.gridIndex,
            fileSize = layoutDataTuple.prefabData.FileSize
        };

        m_DataBlob.m_PrefabDataList.Add(prefabData);
        WriteDataBlobToJson();
    }

    internal void AddExternalModelToDataBlob(LayoutDataTuple layoutDataTuple, bool overLoadThreshold)
    {
        string categoryStr = "";
        CategoryHelper.CategoryNameMap.TryGetValue(layoutDataTuple.externalHandler.ModelReference.Category, out categoryStr);
        // The chained assignment below also sets overLoadThreshold on the external handler, so
        // later rebuilds in UpdateGridIndexForExternalModels read the same value.
        m_DataBlob.m_ExternalModelDataList.Add(new FileImportSaveData
        {
            modelName = layoutDataTuple.externalHandler.ModelReference.ModelName,
            extension = layoutDataTuple.externalHandler.ModelReference.Extension,
            filepath = layoutDataTuple.externalHandler.ModelReference.FilePath,
            bounds = layoutDataTuple.externalHandler.ModelReference.Bounds,
            categoryStr = categoryStr,
            category = CategoryHelper.GetCategoryFromStr(categoryStr),
            isUnlit = layoutDataTuple.externalHandler.ModelReference.IsUnlit,
            gridIndex = layoutDataTuple.gridIndex,
            lastModifiedTimeBinary = layoutDataTuple.externalHandler.ModelReference.LastModifiedTimeBinary,
            fileSize = layoutDataTuple.externalHandler.ModelReference.FileSize,
            overLoadThreshold = layoutDataTuple.externalHandler.overLoadThreshold = overLoadThreshold
        });

        WriteDataBlobToJson();
    }

    /// <summary>
    /// Dioramas are always saved with isUnlit false.
    /// </summary>
    internal void AddDioramaToDataBlob(LayoutDataTuple layoutDataTuple, bool overLoadThreshold = false)
    {
        string categoryStr = "";
        CategoryHelper.CategoryNameMap.TryGetValue(layoutDataTuple.m_DummyThumbnailHandler.ModelRef_Diorama.Category, out categoryStr);
        // The new entry is appended last, which the handler reference taken below depends on.
        m_DataBlob.m_ExternalModelDataList.Add(new FileImportSaveData
        {
            modelName = layoutDataTuple.m_DummyThumbnailHandler.ModelRef_Diorama.ModelName,
            extension = layoutDataTuple.m_DummyThumbnailHandler.ModelRef_Diorama.Extension,
            filepath = layoutDataTuple.m_DummyThumbnailHandler.ModelRef_Diorama.FilePath,
            bounds = layoutDataTuple.m_DummyThumbnailHandler.ModelRef_Diorama.Bounds,
            categoryStr = categoryStr,
            category = CategoryHelper.GetCategoryFromStr(categoryStr),
            isUnlit = false,
            gridIndex = layoutDataTuple.gridIndex,
            lastModifiedTimeBinary = layoutDataTuple.m_DummyThumbnailHandler.ModelRef_Diorama.LastModifiedTimeBinary,
            fileSize = layoutDataTuple.m_DummyThumbnailHandler.ModelRef_Diorama.FileSize,
            overLoadThreshold = overLoadThreshold
        });

        
        //Store file reference for redecorating
        layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData = m_DataBlob.m_ExternalModelDataList[m_DataBlob.m_ExternalModelDataList.Count-1];
        // The handler now points at the same object held in the list, so later edits to its
        // record, as in UpdateCategoryForDiorama, change the list entry as well.
        WriteDataBlobToJson();
    }

    /// <summary>
    /// Searching happens only when the tuple has no external handler; the entry whose file path
    /// equals the dummy handler's saved path is removed, and the file is rewritten whether or not
    /// anything matched.
    /// </summary>
    private void RemoveExternalModelFromDataBlob(LayoutDataTuple layoutDataTuple) {
        if (!layoutDataTuple.externalHandler) {
            foreach (FileImportSaveData fiSaveData in m_DataBlob.m_ExternalModelDataList)
            {
                if (layoutDataTuple.externalHandler && layoutDataTuple.externalHandler.ModelReference.FilePath == fiSaveData.filepath)
                {
                    m_DataBlob.m_ExternalModelDataList.Remove(fiSaveData);
                    // Leaving the loop right after Remove is required, since continuing a foreach
                    // over a List after changing it throws InvalidOperationException.
                    break;
                }
                if (layoutDataTuple.m_DummyThumbnailHandler && layoutDataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath == fiSaveData.filepath)
                {
                    m_DataBlob.m_ExternalModelDataList.Remove(fiSaveData);
                    break;
                }
            }
        }
        WriteDataBlobToJson();
    }

    /// <summary>
    /// Re-reads the file so the blob matches disk, hides removed prefabs at once, then spawns
    /// imported models one by one over later frames.
    /// </summary>
    internal void LoadAndApplyData()
    {
        ReadDataFromJson();
        HidePrefabModelUsingLoadedData();
        StartCoroutine(ApplyExternalModelLoadedData());
    }

    internal void ErasePrefabsFromDataBlob() {
        m_DataBlob.m_PrefabDataList.Clear();
        WriteDataBlobToJson();
    }

    /// <summary>
    /// Hiding is done by raising OnHidePrefabAfterLoadingInfoFromJson with each name; with no
    /// listener nothing is hidden.
    /// </summary>
    private void HidePrefabModelUsingLoadedData()
    {
        if (m_DataBlob == null)
        {
            return;
        }

        foreach (PrefabSaveData psData in m_DataBlob.m_PrefabDataList)
        {
            LayoutDataHandler.OnHidePrefabAfterLoadingInfoFromJson?.Invoke(psData.modelName);
        }
    }

    private IEnumerator ApplyExternalModelLoadedData()
    {
        if (m_DataBlob == null)
        {
            yield break;
        }

        // Player input stays disabled for the whole staged load and is re-enabled only after the
        // last entry has finished.
        Controls.Instance.DisablePlayerInputs();

        // Create the actual models from the models info stored in the JSON
        foreach (FileImportSaveData fiSaveData in m_DataBlob.m_ExternalModelDataList)
        {   
            LayoutDataHandler.Instance.SpawnThumbnailOnGrid(fiSaveData);

            // Wait for the thumbnail load to finish before proceeding with the next thumbnail
            while (!LayoutDataHandler.Instance.ProceedWithNextThumbnailLoad)
            {
                // Polls every 0.1 s, so each entry is spawned only after the previous one reports
                // completion.
                yield return new WaitForSeconds(0.1f);
            }
        }

        Controls.Instance.EnablePlayerInputs();

    }

    /// <summary>
    /// Pretty-printed, and written to the newer path even when the data came from the legacy file.
    /// </summary>
    private void WriteDataBlobToJson()
    {
        string json = JsonUtility.ToJson(m_DataBlob, true);

        File.WriteAllText(mFilePath_HDRP, json);
    }

    private void DeleteOldPrefabModelData()
    {
        // Walks backwards so RemoveAt does not shift entries still to be visited. Example: with
        // ["Couch", "No.2", "No.3"], i=2 removes "No.3" and i=1 removes "No.2", leaving ["Couch"].
        for (int i = m_DataBlob.m_PrefabDataList.Count - 1; i > -1; i--)
        {
            if (m_DataBlob.m_PrefabDataList[i].modelName == "No.2" ||
                m_DataBlob.m_PrefabDataList[i].modelName == "No.3" ||
                m_DataBlob.m_PrefabDataList[i].modelName == "No.4")
            {
                m_DataBlob.m_PrefabDataList.RemoveAt(i);
            }
        }
    }

    private void RenameOldPrefabModelData()
    { 
        // Renames two listed prefab names in place, leaving every other entry as it is.
        for (int i = m_DataBlob.m_PrefabDataList.Count - 1; i > -1; i--)
        {
           if(m_DataBlob.m_PrefabDataList[i].modelName == "No.1")
           {
                m_DataBlob.m_PrefabDataList[i].modelName = "Couch";
           }
            else if (m_DataBlob.m_PrefabDataList[i].modelName == "No.5")
            {
                m_DataBlob.m_PrefabDataList[i].modelName = "Chair";
            }
        }
    }

    private void ReadDataFromJson()
    {
        // The newer file wins whenever it exists; if neither file exists, m_DataBlob keeps the
        // value it already had.
        if (File.Exists(mFilePath_HDRP))
        {
            string json = File.ReadAllText(mFilePath_HDRP);
            try
            {
                m_DataBlob = JsonUtility.FromJson<ModelDataList>(json);
            }
            catch (Exception)
            {
                // Runs when parsing in the current shape throws: the text is parsed in the old
                // shape, converted and saved compactly to the newer path.
                ModelDataList_old modelDataList = JsonUtility.FromJson<ModelDataList_old>(json);
                m_DataBlob = ConvertOldJSONDataToNew(modelDataList);
                File.WriteAllText(mFilePath_HDRP, JsonUtility.ToJson(m_DataBlob));
            }
        }
        else if (File.Exists(mFilePath))
        {
            string json = File.ReadAllText(mFilePath);
            try
            {
                m_DataBlob = JsonUtility.FromJson<ModelDataList>(json);
                // Prefab-name cleanup runs only on legacy-file data that parses in the current
                // shape, and it reaches disk with the next write to the newer path.
                DeleteOldPrefabModelData();
                RenameOldPrefabModelData();
            }
            catch (Exception)
            {
                ModelDataList_old modelDataList_old = JsonUtility.FromJson<ModelDataList_old>(json);
                m_DataBlob = ConvertOldJSONDataToNew(modelDataList_old);
                File.WriteAllText(mFilePath_HDRP, JsonUtility.ToJson(m_DataBlob));
            }
        }
    }

    private void WritePrefabDataBlobToJson()
    {
        string json = JsonUtility.ToJson(m_PrefabDataBlob, true);
        File.WriteAllText(mPrefabFilePath, json);
    }

    private void ReadPrefabDataFromJson()
    {
        if (File.Exists(mPrefabFilePath))
        {
            string json = File.ReadAllText(mPrefabFilePath);

            try
            {
                // A parse failure is swallowed, and m_PrefabDataBlob keeps its previous value.
                m_PrefabDataBlob = JsonUtility.FromJson<PrefabDataList>(json);
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Updates the record with the matching model name or appends a new one; either way the prefab
    /// file is rewritten.
    /// </summary>
    private void UpdatePrefabDataBlob(LayoutDataTuple tuple, Category category)
    {
        foreach (PrefabData prefabData in m_PrefabDataBlob.m_PrefabDataList)
        {
            if (prefabData.ModelName == tuple.prefabData.ModelName)
            {
                prefabData.category = category;
                prefabData.categoryStr = CategoryHelper.CategoryNameMap[category];
                WritePrefabDataBlobToJson();
                return;
            }
        }
        m_PrefabDataBlob.m_PrefabDataList.Add(new PrefabData
        {
            ModelName = tuple.prefabData.ModelName,
            category = category,
            categoryStr = CategoryHelper.CategoryNameMap[category],
            lastModifiedTimeBinary = tuple.prefabData.LastModifiedTimeBinary,
            fileSize = tuple.prefabData.FileSize
        });

        WritePrefabDataBlobToJson();
        return;
    }

    private void DeletePrefabFromJson(LayoutDataTuple tuple)
    {
        // Only the first record with the matching name is removed, and returning right after
        // Remove keeps the foreach from continuing over the changed list; with no match the file
        // is not rewritten.
        foreach (PrefabData prefabData in m_PrefabDataBlob.m_PrefabDataList)
        {
            if (prefabData.ModelName == tuple.prefabData.ModelName)
            {
                m_PrefabDataBlob.m_PrefabDataList.Remove(prefabData);
                WritePrefabDataBlobToJson();
                return;
            }
        }
    }

    private void ApplyLoadedJsonPrefabData()
    {
        // Every prefab tuple whose name matches gets the saved category, so duplicates on the grid
        // all change; the work grows with records times grid elements.
        foreach (PrefabData prefabData in m_PrefabDataBlob.m_PrefabDataList)
        {
            foreach (LayoutDataTuple tuple in LayoutDataHandler.Instance.elements)
            {
                if (tuple.isPrefab && tuple.prefabData.ModelName == prefabData.ModelName)
                {
                    tuple.prefabData.Category = prefabData.category;
                }
            }
        }
    }

    public void LoadAndApplyPrefabData()
    {
        // Reading first makes the applied categories come from the file on disk.
        ReadPrefabDataFromJson();
        ApplyLoadedJsonPrefabData();
    }

    /// <summary>
    /// Prefab entries use PrefabSaveData in both shapes, so the list is taken over as is; each
    /// external entry is copied field by field, with isUnlit left false and overLoadThreshold set
    /// to false.
    /// </summary>
    private ModelDataList ConvertOldJSONDataToNew(ModelDataList_old dataBlob_old) {
        ModelDataList resultDataBlob = new ModelDataList();
        resultDataBlob.m_PrefabDataList = dataBlob_old.m_PrefabDataList_old;
        for (int i = 0; i < dataBlob_old.m_ExternalModelDataList_old.Count; i++) {
            FileImportSaveData thisData = new FileImportSaveData();
            thisData.modelName = dataBlob_old.m_ExternalModelDataList_old[i].modelName;
            thisData.extension = dataBlob_old.m_ExternalModelDataList_old[i].extension;
            thisData.filepath = dataBlob_old.m_ExternalModelDataList_old[i].filepath;
            thisData.bounds = dataBlob_old.m_ExternalModelDataList_old[i].bounds;
            thisData.categoryStr = dataBlob_old.m_ExternalModelDataList_old[i].categoryStr;
            thisData.category = dataBlob_old.m_ExternalModelDataList_old[i].category;
            thisData.gridIndex = dataBlob_old.m_ExternalModelDataList_old[i].gridIndex;
            thisData.lastModifiedTimeBinary = dataBlob_old.m_ExternalModelDataList_old[i].lastModifiedTimeBinary;
            thisData.fileSize = dataBlob_old.m_ExternalModelDataList_old[i].fileSize;
            thisData.overLoadThreshold = false;
            resultDataBlob.m_ExternalModelDataList.Add(thisData);
        }
        return resultDataBlob;
    }

    public void Flush()
    {
        // Deletes only the newer file and leaves the in-memory blob as it is; if the legacy file
        // exists, the next ReadDataFromJson falls back to it.
        if (File.Exists(mFilePath_HDRP))
        {
            File.Delete(mFilePath_HDRP);
        }
    }

    /// <summary>
    /// Sends a category change by model kind: prefabs go to the prefab file, dioramas update their
    /// matching entry, and other imported models trigger a full rebuild that reads each model's
    /// category from its handler.
    /// </summary>
    private void SaveCategoryToJSON(LayoutDataTuple tuple, Category category)
    {
      
        if (tuple.isPrefab)
        {
            UpdatePrefabDataBlob(tuple, category);
        }
        else if (tuple.isDiorama)
        {
            UpdateCategoryForDiorama(tuple,category);
        }
        else
        {
            UpdateGridIndexForExternalModels();
        }
    }

    /// <summary>
    /// The full rebuild reads the unlit flag from each handler, so no single entry has to be looked
    /// up.
    /// </summary>
    private void SaveUnlitToJSON()
    {
        UpdateGridIndexForExternalModels();
    }
}
