using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DigitalOpus.MB.Core;
using SRDPlayer.MouseSupport;
using UnityEngine;

/// <summary>
/// Unity adds a LayoutHandler to this GameObject when this component is added, but the class itself
/// reaches LayoutHandler only through its singleton instance.
/// </summary>
[RequireComponent(typeof(LayoutHandler))]
public class LayoutDataHandler : Singleton<LayoutDataHandler>
{
    /// <summary>
    /// Instantiated for every placeholder and diorama entry; the code expects a
    /// DummyThumbnailHandler on its root with a thumbnailQuadRenderer, and a first child that is
    /// destroyed when a stored 3D impostor replaces it.
    /// </summary>
    public GameObject m_DummyThumbnailPrefab;

    /// <summary>
    /// Raised after a grid entry's prefab or model identifier has been handed to
    /// ViewerDisplayParent for display.
    /// </summary>
    public static Action<LayoutDataTuple> OnModelLoadEvent;
    /// <summary>
    /// Raised once at the end of Start with the current cell index.
    /// </summary>
    public static Action<int> OnStartEvent;
    public static Action<LayoutDataTuple, Category> OnCategoryChangedEvent;
    public static Action OnUnlitShaderChangedEvent;
    /// <summary>
    /// Raised after each grid rebuild with the current cell index.
    /// </summary>
    public static Action<int> OnGridRearrangeEvent;
    public static Action<LayoutDataTuple, PrefabDataHandler> OnPrefabCreatedEvent;
    public static Action<LayoutDataTuple, ModelGridSceneHandler> OnExternalModelCreatedEvent;

    /// <summary>
    /// Built-in prefabs spawned in list order at Start and again on sample re-import; the list
    /// index becomes each entry's gridIndex.
    /// </summary>
    [SerializeField] private List<PrefabDataHandler> prefabs;

    public static Action<LayoutDataTuple> OnPrefabRemoved;
    public static Action<LayoutDataTuple> OnExternalModelRemoved;
    /// <summary>
    /// Handled by HidePrefabAfterFetchInfoFromJson, which hides the prefab only if a shown prefab
    /// entry has the given model name.
    /// </summary>
    public static Action<string> OnHidePrefabAfterLoadingInfoFromJson;
    public static Action<LayoutDataTuple> OnThumbnailConversionComplete;
    public static Action OnReImportSampleAssets;
    public static Action OnGridIndicesUpdated;

    /// <summary>
    /// True from ReImportSampleAssets until EnableInputAfterDelay clears it two seconds later;
    /// while it is set, RearrangeGrid does not raise OnGridIndicesUpdated.
    /// </summary>
    public static bool m_ReImportingSampleAssets;

    /// <summary>
    /// Set by LoadExternalModelOnGrid and read later by AfterModelLoaded; starting another load
    /// before that callback replaces both references.
    /// </summary>
    private GameObject mMainGO;
    /// <summary>
    /// Also set by ConvertThumbnailToExternalModel; the AfterThumbnailConversion methods and the
    /// capture coroutines read the model name and reference from it.
    /// </summary>
    private ModelGridSceneHandler mHandler;
    /// <summary>
    /// Set to true by the capture coroutines when the load was started from single view or demo
    /// play, after they reselect the last entry and return to single view.
    /// </summary>
    public bool ModelLoadOperationFromSingleViewOrDemoPlayOccured;
    /// <summary>
    /// Scene the last load was started from; the capture coroutines pick their post-capture
    /// navigation from it.
    /// </summary>
    private ActiveScene lastLoadCallActiveScene;
    /// <summary>
    /// True for the whole run of CaptureThumbnailData, including any follow-up coroutine passed to
    /// it; HideModelProgressBar polls it.
    /// </summary>
    public bool ScreenshotCaptureProcedureInProgress;
    /// <summary>
    /// Position in MenuController.gridIndex_ConvertThumb during a batch of diorama conversions;
    /// reset to 0 when the last listed entry finishes.
    /// </summary>
    public int count_ConvertedThumb;
    /// <summary>
    /// Disabled while a thumbnail is captured and enabled again afterwards.
    /// </summary>
    public GameObject exploreVolume;

    /// <summary>
    /// Every entry created, in creation order; rebuilds only deactivate entries missing from the
    /// new list, so filtered-out entries stay here and can return. Removal methods take entries out
    /// of both lists.
    /// </summary>
    public List<LayoutDataTuple> originalSnapshot = new List<LayoutDataTuple>();
    /// <summary>
    /// Shown entries, indexed by the current cell index; after a rebuild, position i holds the
    /// entry whose gridIndex is i.
    /// </summary>
    public List<LayoutDataTuple> elements = new List<LayoutDataTuple>();

    /// <summary>
    /// Cleared by ConvertThumbnailToExternalModel while its load runs, and set back to true when an
    /// entry is spawned or a conversion finishes.
    /// </summary>
    public bool ProceedWithNextThumbnailLoad = true;

    public int ElementCount
    {
        get { return elements.Count; }
    }

    /// <summary>
    /// Casts LayoutHandler's unsigned cell index to int and indexes elements; with an empty grid or
    /// an index past the end, List throws ArgumentOutOfRangeException.
    /// </summary>
    public LayoutDataTuple CurrentTuple
    {
        get { return elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex]; }
    }


    /// <summary>
    /// Returns the live list, so changes made by callers act on the grid itself.
    /// </summary>
    public List<LayoutDataTuple> Elements
    {
        get { return elements; }
    }

    /// <summary>
    /// These subscriptions are not undone in OnDisable, so deletes from the single-view menu and
    /// thumbnail cleanup still run while the component is disabled; the second one deletes stored
    /// thumbnails for every removed non-prefab entry.
    /// </summary>
    private void Awake()
    {
        ContentManager.OnDeleteFromSingleViewMenuEvent += RemoveElement;
        OnExternalModelRemoved += DeleteThumbnailDataOnModelDeletion;
    }

    private void OnEnable()
    {
        RegisterListeners();
    }

    private void OnDisable()
    {
        DeregisterListeners();
    }

    /// <summary>
    /// Name source depends on the entry kind, checked in this order: prefab flag, then a loaded
    /// external handler, then the placeholder's saved import data.
    /// </summary>
    public string CurrentName()
    {
        if (CurrentTuple.isPrefab)
        {
            return CurrentTuple.prefabData.ModelName;
        }
        else if (CurrentTuple.externalHandler != null)
        {
            return CurrentTuple.externalHandler.ModelReference.ModelName;
        }
        else
        {
            return CurrentTuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName;
        }
    }

    /// <summary>
    /// Subscriptions tied to enable state; DeregisterListeners removes the content manager and file
    /// browser ones.
    /// </summary>
    private void RegisterListeners()
    {
        FileBrowserModule.OnExternalFilePathLoadedEvent += LoadExternalModelOnGrid;

        OnHidePrefabAfterLoadingInfoFromJson += HidePrefabAfterFetchInfoFromJson;

        ContentManager.OnDeleteFromExploreMenuEvent += RemoveElement;
        ContentManager.OnDeleteToImportSampleAsset += RemoveElementToImportSampleAssets;
        ContentManager.OnHidePrefabEvent += HidePrefabElement;
    }

    private void DeregisterListeners()
    {
        FileBrowserModule.OnExternalFilePathLoadedEvent -= LoadExternalModelOnGrid;

        ContentManager.OnDeleteFromExploreMenuEvent -= RemoveElement;
        ContentManager.OnDeleteToImportSampleAsset -= RemoveElementToImportSampleAssets;
        ContentManager.OnHidePrefabEvent -= HidePrefabElement;
    }

    /// <summary>
    /// Prefabs are spawned first and the serializer restores saved data afterwards; the content
    /// events are subscribed only after this initial population.
    /// </summary>
    private void Start()
    {
        SpawnIntitalModels();

        if (Singleton<FileImportDataSerializer>.Instance)
        {
            Singleton<FileImportDataSerializer>.Instance.LoadAndApplyData();
            Singleton<FileImportDataSerializer>.Instance.LoadAndApplyPrefabData();
        }

        ContentManager.OnSortEvent += RearrangeGrid;
        ContentManager.OnFilterEvent += RearrangeGrid;
        ContentManager.OnRestoreUIListEvent += RearrangeGrid;
        ContentManager.OnSearchEvent += RearrangeGrid;

        // Listeners receive the cell index as it stands after all initial spawning.
        OnStartEvent?.Invoke((int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex);

        HighLightModelsAtStart();
        // Invoke finds the method by its string name, so renaming ApplyRotationValuesToGrid breaks
        // this call without a compile error; the 0.3 second delay runs it after Start has
        // finished.
        Invoke("ApplyRotationValuesToGrid", 0.3f);
    }

    /// <summary>
    /// The highlight is shown only when at least one entry is displayed.
    /// </summary>
    void HighLightModelsAtStart()
    {
        if (elements.Count > 0)
        {
            Singleton<LayoutHandler>.Instance.Highlight.gameObject.SetActive(true);
            Singleton<LayoutHandler>.Instance.UpdateHighlightPosition(0, 5);
        }
        else
        {
            Singleton<LayoutHandler>.Instance.Highlight.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Each configured prefab is spawned with its list index as gridIndex; with an empty list only
    /// the highlight position is reset.
    /// </summary>
    private void SpawnIntitalModels()
    {
        if (prefabs.Count > 0)
        {
            for (int i = 0; i < prefabs.Count; i++)
            {
                SpawnPrefab(prefabs[i], i);
            }
        }

        Singleton<LayoutHandler>.Instance.UpdateHighlightPosition(0, 5);
    }

    /// <summary>
    /// Instantiates a copy and places it without auto-scaling, so prefabs keep their own scale;
    /// prefabData refers to the component on the copy, not on the asset passed in, and the
    /// identifier is set to ModelUUID.Empty.
    /// </summary>
    private void SpawnPrefab(PrefabDataHandler data, int index)
    {
        GameObject mainGO = Instantiate(data.gameObject);

        RepositionGameObjectOnGrid(mainGO, data.Bounds, index, false, out var tuple,
            out var positionOnGrid,
            out var scaleFactor);

        tuple.prefabData = mainGO.GetComponent<PrefabDataHandler>();
        tuple.externalHandler = null;
        tuple.isPrefab = true;
        tuple.isDiorama = false;
        tuple.uuid = ModelUUID.Empty;

        // Registers the entry with ContentManager before listeners of OnPrefabCreatedEvent run.
        ContentManager.RegisterGridDataDelegate?.Invoke(tuple);

        OnPrefabCreatedEvent?.Invoke(tuple, tuple.prefabData);
    }

    internal void HidePrefabAfterFetchInfoFromJson(string prefabName)
    {
        // Searches only shown entries, so a prefab currently hidden by a filter is not matched.
        var element = elements.Find(x => { return x.isPrefab && x.prefabData.ModelName == prefabName; });
        if (element != null)
        {
            Singleton<MenuController>.Instance.m_OptionsMenuOperations.HidePrefab(prefabName);
        }
    }

    /// <summary>
    /// Only paths[0] is used. Loading is refused when any shown entry already refers to that file
    /// path.
    /// </summary>
    private void LoadExternalModelOnGrid(string[] paths, Category category, bool isunlit, ActiveScene activeScene)
    {
        foreach (LayoutDataTuple dataTuple in elements)
        {
            // && binds tighter than ||, so this reads as (placeholder and its saved path matches)
            // or (loaded external model and its file path matches).
            if (dataTuple.m_DummyThumbnailHandler &&
                dataTuple.m_DummyThumbnailHandler.m_FileImportSaveData.filepath == paths[0] ||
                dataTuple.externalHandler && dataTuple.externalHandler.ModelReference.FilePath == paths[0])
            {
                Singleton<MenuController>.Instance.GoToSameModelLoadedMenu();
                return;
            }
        }

        // The empty GameObject and its ModelGridSceneHandler stay in mMainGO and mHandler for
        // AfterModelLoaded, which names and places them once the model is ready.
        ModelSceneHandler.isFileBrowserLoading = true;
        lastLoadCallActiveScene = activeScene;
        mMainGO = new GameObject();
        mHandler = mMainGO.AddComponent<ModelGridSceneHandler>();
        // A missing file only logs a message; nothing is placed on the grid.
        if (File.Exists(paths[0]))
        {
            mHandler.Load(
                new ModelLoadDataPacket
                {
                    Path = paths[0],
                    Category = category,
                    isUnlit = isunlit
                },
                activeScene, (int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex
            );
        }
        else
        {
            UnityEngine.Debug.Log("None ModelLoadDataPacket { Path = paths[0]");
        }
    }

    /// <summary>
    /// Adds a diorama entry at the end of the grid (gridIndex is the current element count) and
    /// shows a stored 3D impostor when one exists. The category comes from the first object in
    /// ViewerDisplayParent's list: a viewer model's reference, else a viewer prefab's data, else
    /// HUMAN_AND_CHARACTERS; that list must not be empty.
    /// </summary>
    public void CreateDiomara3DThumbOnGrid(string dio_name)
    {
        GameObject mainGO = Instantiate(m_DummyThumbnailPrefab);
        DummyThumbnailHandler dummyThumbnailHandler = mainGO.GetComponent<DummyThumbnailHandler>();

        var temp_handler = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0]
            .GetComponent<ModelViewerSceneHandler>();
        var prefab_handler = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0]
            .GetComponent<ModelViewerScenePrefabHandler>();

        Category category = Category.HUMAN_AND_CHARACTERS;

        if (temp_handler)
        {
            category = temp_handler.ModelReference.Category;
        }
        else if (prefab_handler)
        {
            category = prefab_handler.prefabData.Category;
        }

        dummyThumbnailHandler.DioramaDataProcessing(dio_name, category);
        mainGO.name = dummyThumbnailHandler.ModelRef_Diorama.ModelName;

        RepositionGameObjectOnGrid(mainGO,
            dummyThumbnailHandler.ModelRef_Diorama.Bounds,
            elements.Count, false, out var tuple, out var positionOnGrid,
            out var scaleFactor);

        tuple.prefabData = null;
        tuple.externalHandler = null;
        tuple.m_DummyThumbnailHandler = dummyThumbnailHandler;
        tuple.isPrefab = false;
        tuple.isDiorama = true;

        // With a stored impostor, the placeholder's first child is destroyed and the loaded
        // impostor mesh is parented and fitted to the cell in its place; otherwise the placeholder
        // visual stays and thumbnailType is not changed here.
        if (Singleton<Thumbnail3DHandler>.Instance.IsThumbnailPresent(dio_name))
        {
            Destroy(tuple.gameObject.transform.GetChild(0).gameObject);
            var impostorMesh = Singleton<Thumbnail3DHandler>.Instance.LoadThumbnail(dio_name,
                out var previewScaleFactor);

            impostorMesh.SetParent(mainGO.transform);
            ImpostorRePositioningAndScaling(impostorMesh, new Vector3(0.04f, 0.03f, 0.04f));
            dummyThumbnailHandler.thumbnailType = DummyThumbnailHandler.ThumbnailType.Impostor;
        }

        if (Singleton<FileImportDataSerializer>.Instance)
            Singleton<FileImportDataSerializer>.Instance.AddDioramaToDataBlob(tuple);

        // Colliders are rebuilt from LayoutHandler's positions so mouse picking covers the new
        // slot.
        Singleton<GridViewControllerByMouse>.Instance.CreateGridCellColliders(Singleton<LayoutHandler>
            .Instance.positions);
        ProceedWithNextThumbnailLoad = true;
        ContentManager.RegisterGridDataDelegate?.Invoke(tuple);
    }

    /// <summary>
    /// Same creation path as CreateDiomara3DThumbOnGrid, but the visual is the saved grid-view
    /// screenshot, set as both base color and emission map on the quad's first material.
    /// </summary>
    public void CreateDiomaraThumbOnGrid(string dio_name)
    {
        GameObject mainGO = Instantiate(m_DummyThumbnailPrefab);
        DummyThumbnailHandler dummyThumbnailHandler = mainGO.GetComponent<DummyThumbnailHandler>();

        var temp_handler = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0]
            .GetComponent<ModelViewerSceneHandler>();
        var prefab_handler = Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[0]
            .GetComponent<ModelViewerScenePrefabHandler>();

        Category category = Category.HUMAN_AND_CHARACTERS;

        if (temp_handler)
        {
            category = temp_handler.ModelReference.Category;
        }
        else if (prefab_handler)
        {
            category = prefab_handler.prefabData.Category;
        }


        dummyThumbnailHandler.DioramaDataProcessing(dio_name, category);
        mainGO.name = dummyThumbnailHandler.ModelRef_Diorama.ModelName;

        RepositionGameObjectOnGrid(mainGO,
            dummyThumbnailHandler.ModelRef_Diorama.Bounds,
            elements.Count, false, out var tuple, out var positionOnGrid,
            out var scaleFactor);

        tuple.prefabData = null;
        tuple.externalHandler = null;
        tuple.m_DummyThumbnailHandler = dummyThumbnailHandler;
        tuple.isPrefab = false;
        tuple.isDiorama = true;

        if (GridViewCameraScreenshotHandler.DoesTextureExist(dio_name))
        {
            Material mat = dummyThumbnailHandler.thumbnailQuadRenderer.materials[0];
            Texture2D tex = GridViewCameraScreenshotHandler.LoadTexture(dio_name);
            mat.SetTexture("_BaseColorMap", tex);
            mat.SetTexture("_EmissionMap", tex);
        }

        if (Singleton<FileImportDataSerializer>.Instance)
            Singleton<FileImportDataSerializer>.Instance.AddDioramaToDataBlob(tuple);

        Singleton<GridViewControllerByMouse>.Instance.CreateGridCellColliders(Singleton<LayoutHandler>
            .Instance.positions);
        ProceedWithNextThumbnailLoad = true;
        ContentManager.RegisterGridDataDelegate?.Invoke(tuple);
    }

    /// <summary>
    /// Searches originalSnapshot, so dioramas hidden by a filter are also found; only the first
    /// diorama with that model name gets the reloaded screenshot texture.
    /// </summary>
    public void ReloadDiomaraThumbTexture(string dio_name)
    {
        for (int i = 0; i < originalSnapshot.Count; i++)
        {
            if (originalSnapshot[i].isDiorama &&
                originalSnapshot[i].m_DummyThumbnailHandler.m_FileImportSaveData.modelName == dio_name)
            {
                Material mat = originalSnapshot[i].m_DummyThumbnailHandler.thumbnailQuadRenderer.materials[0];
                Texture2D tex = GridViewCameraScreenshotHandler.LoadTexture(dio_name);

                mat.SetTexture("_BaseColorMap", tex);
                mat.SetTexture("_EmissionMap", tex);

                break;
            }
        }
    }


    /// <summary>
    /// Turns a placeholder entry into a real model in place: the visual child and
    /// DummyThumbnailHandler are destroyed, and a ModelGridSceneHandler holding the saved data is
    /// added to the same GameObject and loaded as if from the Explore scene. Unity's Destroy takes
    /// effect at the end of the frame, so the components are still there during this call.
    /// </summary>
    internal void ConvertThumbnailToExternalModel(LayoutDataTuple layoutDataTuple,
        FileImportSaveData data)
    {
        ModelSceneHandler.isFileBrowserLoading = false;
        Destroy(layoutDataTuple.gameObject.transform.GetChild(0).gameObject);
        Destroy(layoutDataTuple.gameObject.GetComponent<DummyThumbnailHandler>());
        layoutDataTuple.m_DummyThumbnailHandler = null;

        // The category is parsed from the string stored in the saved import data.
        Category category = CategoryHelper.GetCategoryFromStr(data.categoryStr);
        mHandler = layoutDataTuple.gameObject.AddComponent<ModelGridSceneHandler>();
        mHandler.SaveDataTuple = data;
        layoutDataTuple.externalHandler = mHandler;
        // Held false until an AfterThumbnailConversion method sets it back after the load
        // completes.
        ProceedWithNextThumbnailLoad = false;
        lastLoadCallActiveScene = ActiveScene.EXPLORE;

        if (File.Exists(data.filepath))
        {
            mHandler.Load(new ModelLoadDataPacket
                {
                    Path = data.filepath,
                    Category = category,
                    isUnlit = data.isUnlit
                },
                ActiveScene.EXPLORE,
                (int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex
            );
        }
    }


    /// <summary>
    /// Computes a world-space axis-aligned box around every collider and renderer under target,
    /// including inactive ones. The started flag seeds min and max from the first bounds, so the
    /// zero vectors they start with do not enter the result. For example, boxes centered at (0,0,0)
    /// and (3,0,0), each of size 2, give min (-1,-1,-1) and max (4,1,1). With no colliders and no
    /// renderers, both outputs are zero.
    /// </summary>
    public static void GetCenterPosition(Transform target, out Vector3 targetMinPos, out Vector3 targetMaxPos)
    {
        Collider[] colliders = target.GetComponentsInChildren<Collider>(true);
        Renderer[] renderers = target.GetComponentsInChildren<Renderer>(true);

        if (colliders.Length > 0 || renderers.Length > 0)
        {
            bool started = false;
            Vector3 min = Vector3.zero;
            Vector3 max = Vector3.zero;

            for (int i = 0; i < colliders.Length; ++i)
            {
                Bounds bounds = colliders[i].bounds;
                Vector3 center = bounds.center;
                // Half the size, the same value as Bounds.extents.
                Vector3 extents = bounds.size / 2;

                if (!started)
                {
                    min.x = center.x - extents.x;
                    min.y = center.y - extents.y;
                    min.z = center.z - extents.z;
                    max.x = center.x + extents.x;
                    max.y = center.y + extents.y;
                    max.z = center.z + extents.z;

                    started = true;
                }
                else
                {
                    if (min.x > center.x - extents.x) min.x = center.x - extents.x;
                    if (min.y > center.y - extents.y) min.y = center.y - extents.y;
                    if (min.z > center.z - extents.z) min.z = center.z - extents.z;
                    if (max.x < center.x + extents.x) max.x = center.x + extents.x;
                    if (max.y < center.y + extents.y) max.y = center.y + extents.y;
                    if (max.z < center.z + extents.z) max.z = center.z + extents.z;
                }
            }

            // Renderer bounds extend the same box, so a model counts as large as its largest
            // collider or mesh.
            for (int i = 0; i < renderers.Length; ++i)
            {
                Bounds bounds = renderers[i].bounds;
                Vector3 center = bounds.center;
                Vector3 extents = bounds.size / 2;

                if (!started)
                {
                    min.x = center.x - extents.x;
                    min.y = center.y - extents.y;
                    min.z = center.z - extents.z;
                    max.x = center.x + extents.x;
                    max.y = center.y + extents.y;
                    max.z = center.z + extents.z;

                    started = true;
                }
                else
                {
                    if (min.x > center.x - extents.x) min.x = center.x - extents.x;
                    if (min.y > center.y - extents.y) min.y = center.y - extents.y;
                    if (min.z > center.z - extents.z) min.z = center.z - extents.z;
                    if (max.x < center.x + extents.x) max.x = center.x + extents.x;
                    if (max.y < center.y + extents.y) max.y = center.y + extents.y;
                    if (max.z < center.z + extents.z) max.z = center.z + extents.z;
                }
            }

            targetMinPos = min;
            targetMaxPos = max;
        }
        else
        {
            targetMinPos = Vector3.zero;
            targetMaxPos = Vector3.zero;
        }
    }

    /// <summary>
    /// Callback for a load started by LoadExternalModelOnGrid. It names the GameObject after the
    /// model, places it at a new slot, registers it, returns to the explore menu, hides the file
    /// browser, saves it with overLoadThreshold, refreshes the grid and starts the thumbnail
    /// capture.
    /// </summary>
    internal void AfterModelLoaded(bool overLoadThreshold)
    {
        Debug.LogWarning("AfterModelLoaded function called from LayoutDataHandler!");

        mMainGO.name = mHandler.ModelReference.ModelName;
        // Auto-scale first sets a uniform scale of 0.03 divided by the largest bounds dimension,
        // before the finer fit below.
        RepositionGameObjectOnGrid(mMainGO, mHandler.ModelReference.Bounds,
            elements.Count, true, out var tuple, out var positionOnGrid, out var scaleFactor);
        // Measures the baked mesh bounds, drops the model so its bottom sits on the slot point,
        // and scales it uniformly to fit the 0.04 by 0.03 by 0.04 cell.
        RePositioningAndScaling(mMainGO.gameObject, new Vector3(0.04f, 0.03f, 0.04f), true);
        tuple.prefabData = null;
        tuple.externalHandler = mHandler;
        tuple.isPrefab = false;
        tuple.isDiorama = false;
        // The loaded model's reference becomes the identifier later used to regenerate the model
        // in the viewer.
        tuple.uuid = mHandler.ModelReference;

        ContentManager.RegisterGridDataDelegate?.Invoke(tuple);
        Singleton<MenuController>.Instance.ShowGridElements();
        Singleton<MenuController>.Instance.GoToExploreMenu();
        Singleton<FileBrowserModule>.Instance.gameObject.SetActive(false);
        if (Singleton<FileImportDataSerializer>.Instance)
            Singleton<FileImportDataSerializer>.Instance.AddExternalModelToDataBlob(tuple, overLoadThreshold);

        ContentManager.RefreshGrid();

        Singleton<CoroutineHandler>.Instance.StartCoroutine(CaptureThumbnailData(tuple));
    }

    /// <summary>
    /// Bakes the parts found under target with MB3_MeshBaker into one combined scene object, puts
    /// it under a holder at target's position and passes the holder to Thumbnail3DHandler. The
    /// baker, the combined object and the holder are destroyed only after CreateThumbnail has used
    /// them.
    /// </summary>
    public void CreateSkinnedMesh3DThumbnail(ModelGridSceneHandler target, out ThumbnailData thumbnail)
    {
        List<GameObject> modelPartsList = Singleton<ReScaleBound>.Instance.GetObjectRecursive(target.gameObject);

        GameObject impostorBaker = new GameObject("ImpostorMeshBaker");
        impostorBaker.AddComponent<MB3_MeshBaker>();
        MB3_MeshBaker meshBaker = impostorBaker.GetComponent<MB3_MeshBaker>();
        meshBaker.AddDeleteGameObjects(modelPartsList.ToArray(), null, false);
        meshBaker.Apply();

        GameObject impostorHolder = new GameObject("SkinnedOBJ");
        impostorHolder.transform.position = target.gameObject.transform.position;
        meshBaker.meshCombiner.resultSceneObject.transform.SetParent(impostorHolder.transform);
        thumbnail = Singleton<Thumbnail3DHandler>.Instance.CreateThumbnail(
            target.ModelReference.ModelName,
            impostorHolder,
            target.transform
        );
        Destroy(impostorBaker);
        impostorBaker = null;
        Destroy(meshBaker.meshCombiner.resultSceneObject);
        meshBaker.meshCombiner.resultSceneObject = null;
        Destroy(impostorHolder);
        impostorHolder = null;
    }

    /// <summary>
    /// Capture used by AfterThumbnailConversion and the demo-play path: waits 0.52 seconds with the
    /// explore volume off, then captures a 1024 by 1024 2D thumbnail of the last object in the
    /// viewer list. A 3D thumbnail is made only when none is stored.
    /// </summary>
    IEnumerator CaptureThumbnail(LayoutDataTuple tuple)
    {
        exploreVolume.SetActive(false);
        yield return new WaitForSeconds(0.52f);

        // Unity runs a started coroutine up to its first yield at once, so the menu is already in
        // single view when the 2D capture below runs.
        StartCoroutine(SwitchSceneAfterDelay());

        Singleton<Thumbnail2DHandler>.Instance.CreateThumbnail(
            Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[
                Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count - 1],
            mHandler.ModelReference.ModelName, 1024, 1024
        );
        if (!Singleton<Thumbnail3DHandler>.Instance.IsThumbnailPresent(tuple.externalHandler.ModelReference.ModelName))
        {
            ThumbnailData thumbnailData = null;

            // Models with a SkinnedMeshRenderer take the baking path so their 3D thumbnail is
            // built from a baked combined mesh; the others pass their GameObject directly.
            if (tuple.externalHandler.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>().Length != 0)
            {
                CreateSkinnedMesh3DThumbnail(tuple.externalHandler, out thumbnailData);
            }
            else
            {
                thumbnailData = Singleton<Thumbnail3DHandler>.Instance.CreateThumbnail(
                    tuple.externalHandler.ModelReference.ModelName,
                    tuple.externalHandler.gameObject,
                    tuple.externalHandler.transform
                );
            }

            // The thumbnail scene object returned is destroyed right away; the object is not kept
            // in the scene.
            Destroy(thumbnailData.thumbnail);
        }

        exploreVolume.SetActive(true);
        Singleton<MenuController>.Instance.HideModelProgressBar(1f);
    }

    /// <summary>
    /// Capture used for external models. It selects the entry's cell and opens single view so the
    /// model appears in the viewer, captures the last viewer object, then returns to explore.
    /// Depending on lastLoadCallActiveScene, it either reselects the last entry in single view or
    /// scrolls the grid to the current cell. The optional switchSceneCoroutine runs to completion
    /// before ScreenshotCaptureProcedureInProgress is cleared.
    /// </summary>
    IEnumerator
        CaptureThumbnailData(LayoutDataTuple tuple, IEnumerator switchSceneCoroutine = null) //for external model only
    {
        exploreVolume.SetActive(false);
        ScreenshotCaptureProcedureInProgress = true;
        yield return new WaitForSeconds(0.52f);

        // The entry's gridIndex is used as the cell index, so it must match its position in
        // elements.
        Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = (uint) tuple.gridIndex;
        Singleton<MenuController>.Instance.HideGridElements();
        Singleton<MenuController>.Instance.GoToSingleViewMenu();

        Singleton<Thumbnail2DHandler>.Instance.CreateThumbnail(
            Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[
                Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count - 1],
            mHandler.ModelReference.ModelName, 1024, 1024);

        if (!Singleton<Thumbnail3DHandler>.Instance.IsThumbnailPresent(tuple.externalHandler.ModelReference.ModelName))
        {
            ThumbnailData thumbnailData = null;

            if (tuple.externalHandler.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>().Length != 0)
            {
                CreateSkinnedMesh3DThumbnail(tuple.externalHandler, out thumbnailData);
            }
            else
            {
                thumbnailData = Singleton<Thumbnail3DHandler>.Instance.CreateThumbnail(
                    tuple.externalHandler.ModelReference.ModelName,
                    tuple.externalHandler.gameObject,
                    tuple.externalHandler.transform);
            }

            Destroy(thumbnailData.thumbnail);
        }

        exploreVolume.SetActive(true);
        Singleton<MenuController>.Instance.GoToExploreMenu();

        // Loads started from single view or demo play end back in single view on the newest entry,
        // which is the last one in elements.
        if (lastLoadCallActiveScene == ActiveScene.SINGLEVIEW || lastLoadCallActiveScene == ActiveScene.DEMOPLAY)
        {
            yield return new WaitForSeconds(0.52f);

            Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = (uint) (elements.Count - 1);
            this.ModelLoadOperationFromSingleViewOrDemoPlayOccured = true;
            Singleton<MenuController>.Instance.HideGridElements();
            Singleton<MenuController>.Instance.GoToSingleViewMenu();
        }

        if (lastLoadCallActiveScene == ActiveScene.EXPLORE || lastLoadCallActiveScene == ActiveScene.DEMOCREATION)
        {
            Singleton<LayoutHandler>.Instance.MoveGridToIndex(
                (int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex, -1f);
        }

        Singleton<MenuController>.Instance.HideModelProgressBar(1f);

        OnExternalModelCreatedEvent?.Invoke(tuple, mHandler);

        // Yielding the started coroutine waits for it to finish, which keeps HideModelProgressBar
        // waiting as well.
        if (switchSceneCoroutine != null) yield return Singleton<CoroutineHandler>.Instance.StartCoroutine(switchSceneCoroutine);

        ScreenshotCaptureProcedureInProgress = false;
    }


    /// <summary>
    /// Variant that takes the 2D image with SingleViewCameraScreenshotHandler instead of
    /// Thumbnail2DHandler, and selects the last entry rather than the tuple's own gridIndex before
    /// capturing.
    /// </summary>
    IEnumerator CaptureScreenshot(LayoutDataTuple tuple) // for external model only
    {
        yield return new WaitForSeconds(0.52f);

        Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = (uint) (elements.Count - 1);
        Singleton<MenuController>.Instance.HideGridElements();
        Singleton<MenuController>.Instance.GoToSingleViewMenu();

        SingleViewCameraScreenshotHandler.TakeScreenshot_Static(
            Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList[
                Singleton<ViewerDisplayParent>.Instance.ModelGameObjectList.Count - 1],
            1024, 1024, mHandler.ModelReference.ModelName);
        Singleton<MenuController>.Instance.GoToExploreMenu();

        if (lastLoadCallActiveScene == ActiveScene.SINGLEVIEW || lastLoadCallActiveScene == ActiveScene.DEMOPLAY)
        {
            yield return new WaitForSeconds(0.52f);

            Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex = (uint) (elements.Count - 1);
            Singleton<LayoutHandler>.Instance.MoveGridToIndex(
                (int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex, -1f);
            this.ModelLoadOperationFromSingleViewOrDemoPlayOccured = true;
            Singleton<MenuController>.Instance.HideGridElements();
            Singleton<MenuController>.Instance.GoToSingleViewMenu();
        }

        if (lastLoadCallActiveScene == ActiveScene.EXPLORE || lastLoadCallActiveScene == ActiveScene.DEMOCREATION)
        {
            yield return new WaitForSeconds(0.52f);
            Singleton<LayoutHandler>.Instance.MoveGridToIndex(
                (int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex, -1f);
        }

        Singleton<MenuController>.Instance.HideModelProgressBar(1f);

        yield return new WaitForSeconds(0.52f);
        OnExternalModelCreatedEvent?.Invoke(tuple, mHandler);
    }


    /// <summary>
    /// Combines every mesh under obj with its world matrix and passes the vertices to
    /// ModelBoundary.Calculate. GetMeshRecursive and GetTransformRecursive walk the hierarchy in
    /// the same depth-first order with the same filters, so entry i of one list pairs with entry i
    /// of the other; changing one walk requires the same change in the other.
    /// </summary>
    private static ModelBoundary GetBounds(GameObject obj)
    {
        var interiorMeshes = GetMeshRecursive(obj);
        var interiorMatrix = GetTransformRecursive(obj);

        return ModelBoundary.Calculate(GetCombinedMesh(interiorMeshes, interiorMatrix).vertices);
    }

    /// <summary>
    /// Both lists must be the same length, because matrix is indexed with each mesh's position.
    /// </summary>
    static Mesh GetCombinedMesh(List<Mesh> meshs, List<Matrix4x4> matrix)
    {
        //create combines
        var combines = new CombineInstance[meshs.Count];
        for (int i = 0; i < meshs.Count; i++)
        {
            combines[i].mesh = meshs[i];
            combines[i].transform = matrix[i];
        }

        //combine meshs
        // ReSharper disable once UseObjectOrCollectionInitializer
        var instance = new Mesh();
        // 32-bit indices let the combined mesh exceed the 65535-vertex limit of Unity's default
        // 16-bit format.
        instance.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
        // The second argument, true, merges all submeshes into one, which is enough for a
        // vertex-only bounds calculation.
        instance.CombineMeshes(combines, true);

        //return mesh
        return instance;
    }

    static List<Mesh> GetMeshRecursive(GameObject obj)
    {
        var meshs = new List<Mesh>();

        // A MeshFilter takes precedence; a SkinnedMeshRenderer is used only on objects without
        // one, and sharedMesh is read so no mesh instance is created.
        if (obj.GetComponent<MeshFilter>())
        {
            var meshFilter = obj.GetComponent<MeshFilter>();
            if (meshFilter != null && meshFilter.sharedMesh)
            {
                meshs.Add(meshFilter.sharedMesh);
            }
        }
        else if (obj.GetComponent<SkinnedMeshRenderer>())
        {
            var meshFilter = obj.GetComponent<SkinnedMeshRenderer>();
            if (meshFilter != null && meshFilter.sharedMesh)
            {
                meshs.Add(meshFilter.sharedMesh);
            }
        }

        if (obj.transform.childCount == 0)
        {
            return meshs;
        }
        else
        {
            foreach (Transform child in obj.transform)
            {
                var subMesh = GetMeshRecursive(child.gameObject);
                meshs.AddRange(subMesh);
            }

            return meshs;
        }
    }

    static List<Matrix4x4> GetTransformRecursive(GameObject obj)
    {
        var matrix = new List<Matrix4x4>();

        // Applies the same tests as GetMeshRecursive, so a matrix is added exactly when a mesh was
        // added for this object.
        if (obj.GetComponent<MeshFilter>())
        {
            var meshFilter = obj.GetComponent<MeshFilter>();
            if (meshFilter != null && meshFilter.sharedMesh)
            {
                matrix.Add(meshFilter.transform.localToWorldMatrix);
            }
        }
        else if (obj.GetComponent<SkinnedMeshRenderer>())
        {
            var meshFilter = obj.GetComponent<SkinnedMeshRenderer>();
            if (meshFilter != null && meshFilter.sharedMesh)
            {
                matrix.Add(meshFilter.transform.localToWorldMatrix);
            }
        }

        if (obj.transform.childCount == 0)
        {
            return matrix;
        }
        else
        {
            foreach (Transform child in obj.transform)
            {
                var submatrix = GetTransformRecursive(child.gameObject);
                matrix.AddRange(submatrix);
            }

            return matrix;
        }
    }

    /// <summary>
    /// Fits a 3D impostor into the cell without measuring its mesh. A temporary cube sized by the
    /// material's _ImpostorSize stands in for it, with the parent's rotation. The impostor rides on
    /// the cube while the cube is lifted so its bottom center sits on the original point. The cube
    /// is then scaled about that point by the smallest per-axis ratio of modelScale to the cube's
    /// bounds. For example, a size of 0.5 with target (0.04,0.03,0.04) gives ratios 0.08, 0.06 and
    /// 0.08, so 0.06 makes the cube 0.03 tall.
    /// </summary>
    public void ImpostorRePositioningAndScaling(Transform impostorTransform, Vector3 modelScale)
    {
        // Clears earlier offsets, rotation and scale so repeated calls, such as those from
        // ApplyRotationValuesToGrid, start from the same state.
        impostorTransform.LocalReset();

        var prefabParent = impostorTransform.parent;

        float impostorSize = impostorTransform.gameObject.GetComponent<MeshRenderer>().material.GetFloat("_ImpostorSize");

        GameObject holdingObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
        holdingObj.transform.localScale = new Vector3(impostorSize, impostorSize, impostorSize);
        holdingObj.transform.position = impostorTransform.position;
        holdingObj.transform.rotation = impostorTransform.parent.rotation;
        var actualCenter = holdingObj.transform.position;

        var cubeBound = holdingObj.GetComponent<Renderer>().bounds;
        var newCenter = cubeBound.center;
        var bottomCenter = new Vector3(newCenter.x, cubeBound.min.y, newCenter.z);
        // Offset from the cube's bottom center to its pivot; adding it lifts the cube so its base
        // rests on the slot point.
        var sinkPos = holdingObj.transform.position - bottomCenter;

        impostorTransform.SetParent(holdingObj.transform);
        holdingObj.transform.position += sinkPos;

        var modelSizeHelperObj = new GameObject("modelSizeObj");
        modelSizeHelperObj.AddComponent<BoxCollider>();
        modelSizeHelperObj.transform.position = actualCenter;
        var reflectScaleBoxCollider = modelSizeHelperObj.GetComponent<BoxCollider>();
        reflectScaleBoxCollider.size = modelScale;

        var divide = new Vector3(reflectScaleBoxCollider.bounds.size.x / cubeBound.size.x,
            reflectScaleBoxCollider.bounds.size.y / cubeBound.size.y,
            reflectScaleBoxCollider.bounds.size.z / cubeBound.size.z);


        var gridAdjustFactor = Mathf.Min(new float[] {divide.x, divide.y, divide.z});
        var tempNullObj = holdingObj.transform.parent;
        // Parenting under the helper and scaling the helper scales the cube about actualCenter,
        // where its bottom center now sits, so the base stays on the slot; SetParent keeps world
        // transforms by default, so the result survives unparenting.
        holdingObj.transform.SetParent(modelSizeHelperObj.transform);
        modelSizeHelperObj.transform.localScale *= gridAdjustFactor;
        holdingObj.transform.SetParent(tempNullObj);
        Destroy(modelSizeHelperObj);
        modelSizeHelperObj = null;

        // The impostor goes back to its original parent and keeps its new world transform before
        // the temporary cube is destroyed.
        impostorTransform.SetParent(prefabParent);
        Destroy(holdingObj);
        holdingObj = null;

        impostorTransform.gameObject.GetComponent<MeshRenderer>().material
            .SetVector("_ImpostorOffset", Vector3.zero);
    }

    /// <summary>
    /// Lifts targetOBJ so the bottom center of its baked mesh bounds lands on its current pivot,
    /// and with reScale fits it into modelScale. For example, pivot (1,0,0), bounds center
    /// (1,0.5,0) and lowest y -0.5 give a lift of (0,0.5,0). Size (2,1,0.5) against
    /// (0.04,0.03,0.04) gives ratios 0.02, 0.03 and 0.08, so the factor 0.02 yields 0.04 by 0.02 by
    /// 0.01.
    /// </summary>
    public void RePositioningAndScaling(GameObject targetOBJ, Vector3 modelScale, bool reScale)
    {
        var actualCenter = targetOBJ.transform.position;

        // Bounds are measured once, before the move; the scale ratios below also use these
        // pre-move sizes.
        var cubeBound = Singleton<ReScaleBound>.Instance.GetMeshBakerBounds(targetOBJ);

        var newCenter = cubeBound.center;
        var bottomCenter = new Vector3(newCenter.x, cubeBound.yMin, newCenter.z);
        var sinkPos = targetOBJ.transform.position - bottomCenter;
        targetOBJ.transform.position += sinkPos;

        if (reScale)
        {
            var modelSizeHelperObj = new GameObject("modelSizeObj");
            modelSizeHelperObj.AddComponent<BoxCollider>();
            modelSizeHelperObj.transform.position = actualCenter;
            var reflectScaleBoxCollider = modelSizeHelperObj.GetComponent<BoxCollider>();
            reflectScaleBoxCollider.size = modelScale;

            var divide = new Vector3(reflectScaleBoxCollider.bounds.size.x / cubeBound.size.x,
                reflectScaleBoxCollider.bounds.size.y / cubeBound.size.y,
                reflectScaleBoxCollider.bounds.size.z / cubeBound.size.z);

            var gridAdjustFactor = Mathf.Min(new float[] {divide.x, divide.y, divide.z});
            var tempNullObj = targetOBJ.transform.parent;
            // Scaling happens about actualCenter, the original pivot, where the bottom center now
            // sits, so the model keeps resting on the slot.
            targetOBJ.transform.SetParent(modelSizeHelperObj.transform);
            modelSizeHelperObj.transform.localScale *= gridAdjustFactor;
            targetOBJ.transform.SetParent(tempNullObj);
            Destroy(modelSizeHelperObj);
            modelSizeHelperObj = null;
        }
    }

    /// <summary>
    /// Callback for a placeholder converted through ConvertThumbnailToExternalModel. It finds the
    /// entry whose attached ModelGridSceneHandler has the saved file path, fits it to the cell,
    /// applies its saved orientation and starts CaptureThumbnail. A matching entry must exist,
    /// because the tuple is used without a null check.
    /// </summary>
    internal void AfterThumbnailConversion(FileImportSaveData saveData)
    {
        LayoutDataTuple tuple = null;
        foreach (var element in elements)
        {
            if (!element.isPrefab
                && element.gameObject.GetComponent<ModelGridSceneHandler>() != null
                && element.gameObject.GetComponent<ModelGridSceneHandler>().ModelReference.FilePath ==
                saveData.filepath)
            {
                tuple = element;
                break;
            }
        }

        tuple.externalHandler = mHandler;
        tuple.externalHandler.overLoadThreshold = saveData.overLoadThreshold;
        tuple.uuid = tuple.externalHandler.ModelReference;

        float[] floatArray = new[]
            {tuple.externalHandler.ModelReference.Bounds.size.x, tuple.externalHandler.ModelReference.Bounds.size.y, tuple.externalHandler.ModelReference.Bounds.size.z};
        Array.Sort(floatArray);

        float scaleFactor = 0.03f / floatArray[2];
        RePositioningAndScaling(tuple.gameObject, new Vector3(0.04f, 0.03f, 0.04f), true);

        ProceedWithNextThumbnailLoad = true;
        OnExternalModelCreatedEvent?.Invoke(tuple, mHandler);

        // Every record whose GameObjectName equals the handler's object name sets the rotation, so
        // the last matching record wins.
        foreach (var saveElement in Singleton<ModelOrientationSerializer>.Instance.DataBlob.DataList)
        {
            if (mHandler.gameObject.name == saveElement.GameObjectName)
            {
                mHandler.transform.localRotation = saveElement.RefRotation;
            }
        }

        StartCoroutine(CaptureThumbnail(tuple));
    }

    /// <summary>
    /// Callback for one step of a batch conversion driven by MenuController.gridIndex_ConvertThumb.
    /// Before the last listed index, it advances count_ConvertedThumb and converts the next listed
    /// entry. For example, with three indices, the calls at counts 0 and 1 start conversions of the
    /// second and third entries, and the call at count 2 runs the finishing branch and resets the
    /// count. Only that last call raises OnExternalModelCreatedEvent and starts capture or a scene
    /// switch.
    /// </summary>
    internal void AfterThumbnailConversionForDiorama(FileImportSaveData saveData)
    {
        LayoutDataTuple tuple = null;
        foreach (var element in elements)
        {
            if (!element.isPrefab && element.gameObject.GetComponent<ModelGridSceneHandler>() != null &&
                element.gameObject.GetComponent<ModelGridSceneHandler>().ModelReference.FilePath ==
                saveData.filepath)
            {
                tuple = element;
                break;
            }
        }

        tuple.externalHandler = mHandler;
        tuple.externalHandler.overLoadThreshold = saveData.overLoadThreshold;
        tuple.uuid = tuple.externalHandler.ModelReference;

        float[] floatArray = new[]
            {tuple.externalHandler.ModelReference.Bounds.size.x, tuple.externalHandler.ModelReference.Bounds.size.y, tuple.externalHandler.ModelReference.Bounds.size.z};
        Array.Sort(floatArray);

        float scaleFactor = 0.03f / floatArray[2];
        RePositioningAndScaling(tuple.gameObject, new Vector3(0.04f, 0.03f, 0.04f), true);

        ProceedWithNextThumbnailLoad = true;

        if (count_ConvertedThumb == Singleton<MenuController>.Instance.gridIndex_ConvertThumb.Count - 1)
        {
            Singleton<MenuController>.Instance.HideModelProgressBar(1f);

            OnExternalModelCreatedEvent?.Invoke(tuple, mHandler);
            foreach (var saveElement in Singleton<ModelOrientationSerializer>.Instance.DataBlob.DataList)
            {
                if (mHandler.gameObject.name == saveElement.GameObjectName)
                {
                    mHandler.transform.localRotation = saveElement.RefRotation;
                }
            }

            // A capture runs when either the 3D or the 2D thumbnail is missing, chained with the
            // switch to single view; otherwise the view switches without capturing.
            if (!Singleton<Thumbnail3DHandler>.Instance.IsThumbnailPresent(tuple.externalHandler.ModelReference.ModelName) ||
                !Singleton<Thumbnail2DHandler>.Instance.IsThumbnailPresent(tuple.externalHandler.ModelReference
                    .ModelName))
            {
                Singleton<CoroutineHandler>.Instance.StartCoroutine(CaptureThumbnailData(tuple, SwitchSceneAfterDelay()));
            }
            else
            {
                Singleton<CoroutineHandler>.Instance.StartCoroutine(SwitchSceneAfterDelay());
            }

            Singleton<CoroutineHandler>.Instance.StartCoroutine(HideModelProgressBar());
            ProceedWithNextThumbnailLoad = true;

            // A diorama load that demo mode had stopped is cleared here and the demo menu is made
            // current again.
            if (Singleton<DemoPlay>.Instance.loadModelDioramaExecutionStopped)
            {
                Singleton<DemoPlay>.Instance.loadModelDioramaExecutionStopped = false;
                Singleton<MenuController>.Instance.SetCurrentMenu(Singleton<MenuController>.Instance.m_DemoMode);
            }

            count_ConvertedThumb = 0;
            if (Singleton<MenuController>.Instance.ActiveScene == ActiveScene.EXPLORE)
            {
                Singleton<CoroutineHandler>.Instance.StartCoroutine(SwitchSceneAfterDelay());
            }
        }
        else
        {
            count_ConvertedThumb++;
            MenuController.selectThumbnail = false;
            // The listed values index elements directly, so they must be positions in the shown
            // list.
            elements[Singleton<MenuController>.Instance.gridIndex_ConvertThumb[count_ConvertedThumb]]
                .ConvertToExternalModel();
        }
    }

    /// <summary>
    /// Callback for a single conversion where the caller already holds the tuple. It fits the
    /// model, raises OnExternalModelCreatedEvent and then captures missing thumbnails or only
    /// switches the view.
    /// </summary>
    internal void AfterThumbnailConversion(LayoutDataTuple layoutDataTuple)
    {
        layoutDataTuple.externalHandler = mHandler;
        layoutDataTuple.uuid = layoutDataTuple.externalHandler.ModelReference;

        float[] floatArray = new[]
            {layoutDataTuple.externalHandler.ModelReference.Bounds.size.x, layoutDataTuple.externalHandler.ModelReference.Bounds.size.y, layoutDataTuple.externalHandler.ModelReference.Bounds.size.z};
        Array.Sort(floatArray);
        float scaleFactor = 0.03f / floatArray[2];
        RePositioningAndScaling(layoutDataTuple.gameObject, new Vector3(0.04f, 0.03f, 0.04f), true);

        Singleton<MenuController>.Instance.HideModelProgressBar(1f);
        OnExternalModelCreatedEvent?.Invoke(layoutDataTuple, mHandler);

        // Entries left with no external handler, no prefab flag and no placeholder handler, as
        // ConvertThumbnailToExternalModel leaves a converted entry, receive the current handler
        // and its identifier.
        for (int i = 0; i < elements.Count; i++)
        {
            if (!elements[i].externalHandler && !elements[i].isPrefab &&
                !elements[i].m_DummyThumbnailHandler)
            {
                elements[i].externalHandler = mHandler;
                elements[i].uuid = layoutDataTuple.externalHandler.ModelReference;
            }
        }

        if (!Singleton<Thumbnail3DHandler>.Instance.IsThumbnailPresent(layoutDataTuple.externalHandler
            .ModelReference.ModelName) ||
            !Singleton<Thumbnail2DHandler>.Instance.IsThumbnailPresent(
                layoutDataTuple.externalHandler.ModelReference.ModelName))
        {
            // In demo play, CaptureThumbnail runs beside the demo switch; it does not set
            // ScreenshotCaptureProcedureInProgress, so the progress-bar wait below does not wait
            // for that capture.
            if (Singleton<MenuController>.Instance.ActiveScene == ActiveScene.DEMOPLAY)
            {
                Singleton<CoroutineHandler>.Instance.StartCoroutine(CaptureThumbnail(layoutDataTuple));
                Singleton<CoroutineHandler>.Instance.StartCoroutine(SwitchSceneAfterDelayDemo());
            }
            else
            {
                // Outside demo play, the follow-up switch runs inside CaptureThumbnailData after
                // capture: single view when the active scene is Explore, the demo screen
                // otherwise.
                Singleton<CoroutineHandler>.Instance.StartCoroutine(CaptureThumbnailData(layoutDataTuple,
                    (Singleton<MenuController>.Instance.ActiveScene == ActiveScene.EXPLORE)
                        ? SwitchSceneAfterDelay()
                        : SwitchSceneAfterDelayDemo()));
            }
        }
        else
        {
            if (Singleton<MenuController>.Instance.ActiveScene == ActiveScene.EXPLORE)
            {
                Singleton<CoroutineHandler>.Instance.StartCoroutine(SwitchSceneAfterDelay());
            }
            else
            {
                Singleton<CoroutineHandler>.Instance.StartCoroutine(SwitchSceneAfterDelayDemo());
            }
        }

        Singleton<CoroutineHandler>.Instance.StartCoroutine(HideModelProgressBar());
    }

    /// <summary>
    /// Polls every 0.1 seconds and hides the progress bar once no CaptureThumbnailData run is
    /// active.
    /// </summary>
    IEnumerator HideModelProgressBar()
    {
        while (ScreenshotCaptureProcedureInProgress)
        {
            yield return new WaitForSeconds(0.1f);
        }
        Singleton<MenuController>.Instance.HideModelProgressBar(1f);
    }

    /// <summary>
    /// Switches to single view in its first step, before any wait, then yields one frame.
    /// </summary>
    IEnumerator SwitchSceneAfterDelay()
    {
        Singleton<MenuController>.Instance.GoToSingleViewMenu();
        yield return null;
    }

    /// <summary>
    /// Waits 0.1 seconds before going to the demo-play screen.
    /// </summary>
    IEnumerator SwitchSceneAfterDelayDemo()
    {
        yield return new WaitForSeconds(0.1f);
        Singleton<MenuController>.Instance.GoToDemoPlayAfterThumbnailMenu();
    }

    /// <summary>
    /// Restores a saved imported model as a placeholder at its saved gridIndex; an extension equal
    /// to ".Diorama" (case-sensitive) marks a diorama. The visual is chosen in order: stored 3D
    /// impostor, else stored 2D thumbnail, else the prefab's default.
    /// </summary>
    internal void SpawnThumbnailOnGrid(FileImportSaveData data)
    {
        GameObject mainGO = Instantiate(m_DummyThumbnailPrefab);
        mainGO.name = data.modelName;
        DummyThumbnailHandler dummyThumbnailHandler = mainGO.GetComponent<DummyThumbnailHandler>();
        dummyThumbnailHandler.m_FileImportSaveData = data;
        RepositionGameObjectOnGrid(mainGO, dummyThumbnailHandler.m_FileImportSaveData.bounds,
            dummyThumbnailHandler.m_FileImportSaveData.gridIndex, false, out var tuple,
            out var positionOnGrid, out var scaleFactor);
        tuple.prefabData = null;
        tuple.externalHandler = null;
        tuple.m_DummyThumbnailHandler = dummyThumbnailHandler;

        if (data.extension == ".Diorama")
        {
            tuple.isDiorama = true;
        }
        else
        {
            tuple.isDiorama = false;
        }


        if (Singleton<Thumbnail3DHandler>.Instance.IsThumbnailPresent(data.modelName))
        {
            Destroy(tuple.gameObject.transform.GetChild(0).gameObject);
            var impostorMesh2 = Singleton<Thumbnail3DHandler>.Instance.LoadThumbnail(data.modelName,
                out var previewScaleFactor);
            impostorMesh2.SetParent(mainGO.transform);
            ImpostorRePositioningAndScaling(impostorMesh2, new Vector3(0.04f, 0.03f, 0.04f));

            // Only on the impostor path, every diorama in originalSnapshot with this model name,
            // shown or hidden, gets a copy of Diorama_UI's multi icon attached and reset to its
            // parent's origin.
            for (int i = 0; i < originalSnapshot.Count; i++)
            {
                if (originalSnapshot[i].isDiorama &&
                    originalSnapshot[i].m_DummyThumbnailHandler.m_FileImportSaveData.modelName == data.modelName)
                {
                    GameObject multiIcon = Instantiate(Singleton<Diorama_UI>.Instance.multiIcon);
                    multiIcon.transform.SetParent(originalSnapshot[i].gameObject.transform);
                    multiIcon.transform.LocalReset();
                }
            }

            dummyThumbnailHandler.thumbnailType = DummyThumbnailHandler.ThumbnailType.Impostor;
        }
        else if (Singleton<Thumbnail2DHandler>.Instance.IsThumbnailPresent(data.modelName))
        {
            var mat = dummyThumbnailHandler.thumbnailQuadRenderer.materials[0];
            var tex = Thumbnail2DHandler.LoadThumbnail(data.modelName);
            // This path sets _BaseMap and mainTexture, while the diorama methods above set
            // _BaseColorMap.
            mat.SetTexture("_BaseMap", tex);
            mat.SetTexture("_EmissionMap", tex);
            mat.mainTexture = tex;
            dummyThumbnailHandler.thumbnailType = DummyThumbnailHandler.ThumbnailType.Screenshot;
        }
        else
        {
            dummyThumbnailHandler.thumbnailType = DummyThumbnailHandler.ThumbnailType.Default;
        }

        ProceedWithNextThumbnailLoad = true;
        ContentManager.RegisterGridDataDelegate?.Invoke(tuple);
    }

    /// <summary>
    /// Restores a saved model as a placeholder without a diorama check or impostor lookup; only a
    /// saved grid-view screenshot, when present, replaces the quad texture.
    /// </summary>
    internal void SpawnDummyThumbnailOnGrid(FileImportSaveData data)
    {
        GameObject mainGO = Instantiate(m_DummyThumbnailPrefab);
        mainGO.name = data.modelName;
        DummyThumbnailHandler dummyThumbnailHandler = mainGO.GetComponent<DummyThumbnailHandler>();
        dummyThumbnailHandler.m_FileImportSaveData = data;
        RepositionGameObjectOnGrid(mainGO, dummyThumbnailHandler.m_FileImportSaveData.bounds,
            dummyThumbnailHandler.m_FileImportSaveData.gridIndex, false, out var tuple,
            out var positionOnGrid, out var scaleFactor);
        tuple.prefabData = null;
        tuple.externalHandler = null;
        tuple.m_DummyThumbnailHandler = dummyThumbnailHandler;

        if (GridViewCameraScreenshotHandler.DoesTextureExist(data.modelName))
        {
            var mat = dummyThumbnailHandler.thumbnailQuadRenderer.materials[0];
            var tex = GridViewCameraScreenshotHandler.LoadTexture(data.modelName);
            mat.SetTexture("_BaseMap", tex);
            mat.SetTexture("_EmissionMap", tex);
            mat.mainTexture = tex;
        }

        ProceedWithNextThumbnailLoad = true;
        ContentManager.RegisterGridDataDelegate?.Invoke(tuple);
    }


    /// <summary>
    /// Replaces the sample prefabs. Prefab records are erased from the serializer, and the options
    /// menu removes the shown prefab entries by grid index. All configured prefabs are then spawned
    /// again and the grid is sorted; player input returns two seconds later. Prefabs hidden by a
    /// filter are not in elements, so their grid indices are not collected.
    /// </summary>
    internal void ReImportSampleAssets()
    {
        m_ReImportingSampleAssets = true;

        OnReImportSampleAssets?.Invoke();

        Singleton<MenuController>.Instance.GoToExploreMenu();

        Singleton<FileImportDataSerializer>.Instance.ErasePrefabsFromDataBlob();


        var prefabsList = elements.FindAll(x => x.isPrefab).Select(x => x.gridIndex).ToList();
        Singleton<MenuController>.Instance.m_OptionsMenuOperations.RemovePrefabUsingGridIndex(prefabsList);

        SpawnIntitalModels();

        ContentManager.SortByImportSamples(elements);

        Singleton<LayoutHandler>.Instance.UpdateHighlightPosition(0, 5);
        OnGridIndicesUpdated?.Invoke();

        StartCoroutine(EnableInputAfterDelay());
    }

    /// <summary>
    /// Runs two seconds after re-import; clearing m_ReImportingSampleAssets lets later rebuilds
    /// raise OnGridIndicesUpdated again.
    /// </summary>
    IEnumerator EnableInputAfterDelay()
    {
        yield return new WaitForSeconds(2f);
        m_ReImportingSampleAssets = false;
        Singleton<DemoModeSerializer>.Instance.PopulateSavedJson();
        Singleton<Controls>.Instance.EnablePlayerInputs();
    }

    /// <summary>
    /// Creates the entry for a newly spawned GameObject: it takes the next slot from LayoutHandler,
    /// adds the new tuple to both lists and parents the object under this component. index is
    /// stored as gridIndex as given, even when it differs from the entry's position in elements.
    /// </summary>
    private void RepositionGameObjectOnGrid(GameObject mainGO, Bounds bounds, int index, bool enableAutoScale,
        out LayoutDataTuple tuple, out Vector3 positionOnGrid, out float scaleFactor)
    {
        positionOnGrid = mainGO.transform.position = Singleton<LayoutHandler>.Instance.GetPositionForNextSlot();

        if (enableAutoScale)
        {
            float[] floatArray = {bounds.size.x, bounds.size.y, bounds.size.z};
            Array.Sort(floatArray);
            // Only the largest dimension sets the scale: bounds (2,0.5,1) sort to [0.5,1,2],
            // giving 0.03/2 = 0.015, so the longest side becomes 0.03.
            scaleFactor = 0.03f / floatArray[2];
            mainGO.transform.localScale = Vector3.one * scaleFactor;
        }
        else
        {
            scaleFactor = 1f;
        }

        tuple = elements.AddAndGet(originalSnapshot.AddAndGet(new LayoutDataTuple
        {
            gameObject = mainGO,
            gridIndex = index
        }));

        // SetParent keeps the world position just assigned.
        mainGO.transform.SetParent(transform);

        // While a model is being added, the highlight is not moved back to the first cell.
        if (!Singleton<MenuController>.Instance.flag_AddModel)
        {
            Singleton<LayoutHandler>.Instance.UpdateHighlightPosition(0, 5);
        }
    }

    /// <summary>
    /// Returns the first shown prefab entry with the given model name, or null.
    /// </summary>
    private LayoutDataTuple GetLayoutDataTupleFromName(string name)
    {
        foreach (var item in elements)
        {
            if (item.isPrefab && item.prefabData.ModelName == name)
                return item;
        }

        return null;
    }

    void OnApplicationQuit()
    {
        Singleton<MenuController>.Instance.flag_HideDiroramaThumb = false;
        ContentManager.SortByImportSamples(elements);
    }


    /// <summary>
    /// Rebuilds the shown grid from gridList. It clears the slot positions, deactivates every entry
    /// ever created and empties elements, then places and reactivates each listed entry in list
    /// order. Entries not in the list stay in originalSnapshot but inactive. For example, a filter
    /// that leaves three descriptors gives them gridIndex 0, 1 and 2, whatever they held before.
    /// </summary>
    private void RearrangeGrid(List<ContentHandleDescriptor> gridList)
    {
        Singleton<LayoutHandler>.Instance.ErasePositions();
        originalSnapshot.ForEach(x => { x.gameObject.SetActive(false); });
        elements.Clear();
        for (int i = 0; i < gridList.Count; i++)
        {
            RepositionGameObjectOnGrid(gridList[i].dataTuple, i, out var position);
        }

        if (!m_ReImportingSampleAssets)
        {
            OnGridIndicesUpdated?.Invoke();
        }

        if (elements.Count > 0)
        {
            Singleton<LayoutHandler>.Instance.Highlight.gameObject.SetActive(true);
        }
        else
        {
            Singleton<LayoutHandler>.Instance.Highlight.gameObject.SetActive(false);
        }

        OnGridRearrangeEvent?.Invoke((int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex);

        Singleton<LayoutHandler>.Instance.ResetGridScroll();
    }

    /// <summary>
    /// Same rebuild as RearrangeGrid, used when hiding a prefab, but it does not raise
    /// OnGridIndicesUpdated and raises OnGridRearrangeEvent before updating the highlight.
    /// </summary>
    private void RearrangeGridWithoutUpdatingGridIndexForFileBrowser(List<ContentHandleDescriptor> gridList)
    {
        Singleton<LayoutHandler>.Instance.ErasePositions();
        originalSnapshot.ForEach(x => { x.gameObject.SetActive(false); });
        elements.Clear();

        // Store original grid indices before rearrangement
        var originalIndices = new Dictionary<int, int>();
        for (int i = 0; i < gridList.Count; i++)
        {
            // The old index is read before RepositionGameObjectOnGrid overwrites gridIndex; each
            // key keeps the first new index recorded for it.
            int oldGridIndex = gridList[i].dataTuple.gridIndex;
            RepositionGameObjectOnGrid(gridList[i].dataTuple, i, out var position);
            // Store mapping of old index to new index if needed
            int newGridIndex = gridList[i].dataTuple.gridIndex;
            if (!originalIndices.ContainsKey(oldGridIndex))
            {
                originalIndices.Add(oldGridIndex, newGridIndex);
            }
        }

        OnGridRearrangeEvent?.Invoke((int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex);

        if (elements.Count > 0)
        {
            Singleton<LayoutHandler>.Instance.Highlight.gameObject.SetActive(true);
        }
        else
        {
            Singleton<LayoutHandler>.Instance.Highlight.gameObject.SetActive(false);
        }

        Singleton<LayoutHandler>.Instance.ResetGridScroll();
    }

    /// <summary>
    /// Removes the entry from the demo set, destroys it and drops it from both lists, then rebuilds
    /// from gridList, which must no longer contain the removed entry.
    /// </summary>
    private void RemoveElement(List<ContentHandleDescriptor> gridList, ContentHandleDescriptor removedElement)
    {
        Singleton<DemoModeSerializer>.Instance.DeleteModelFromDemoSet(removedElement.dataTuple);
        RemoveElementFromGrid(removedElement.dataTuple);
        RearrangeGrid(gridList);
    }

    /// <summary>
    /// Drops the given prefab entries without raising removal events, so no thumbnail cleanup runs,
    /// then rebuilds.
    /// </summary>
    private void RemoveElementToImportSampleAssets(List<ContentHandleDescriptor> gridList,
        List<ContentHandleDescriptor> removedElements)
    {
        var prefabTuples = removedElements.Select(x => x.dataTuple).ToList();
        RemovePrefabForImportSampleAssets(prefabTuples);
        RearrangeGrid(gridList);
    }

    /// <summary>
    /// Hiding destroys the prefab entry like removal does, but raises no removal event and uses the
    /// rebuild that skips OnGridIndicesUpdated.
    /// </summary>
    private void HidePrefabElement(List<ContentHandleDescriptor> gridList, ContentHandleDescriptor removedElement)
    {
        HidePrefabElementFromGrid(removedElement.dataTuple);
        RearrangeGridWithoutUpdatingGridIndexForFileBrowser(gridList);
    }

    /// <summary>
    /// Places an existing entry during a rebuild. Because elements has just been cleared and
    /// indices arrive in ascending order, Insert at index appends. Loaded external models, meaning
    /// non-prefab entries without a DummyThumbnailHandler, are fitted to the cell again each time.
    /// </summary>
    private void RepositionGameObjectOnGrid(LayoutDataTuple tuple, int index, out Vector3 positionOnGrid)
    {
        positionOnGrid = tuple.gameObject.transform.position = Singleton<LayoutHandler>.Instance.GetPositionForNextSlot();
        tuple.gridIndex = index;
        elements.Insert(index, tuple);

        if (!tuple.isPrefab && !tuple.gameObject.GetComponent<DummyThumbnailHandler>())
        {
            RePositioningAndScaling(tuple.gameObject, new Vector3(0.04f, 0.03f, 0.04f), true);
        }

        tuple.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so handlers of the removal events
    /// raised below can still read the tuple's components, as DeleteThumbnailDataOnModelDeletion
    /// does.
    /// </summary>
    private void RemoveElementFromGrid(LayoutDataTuple tuple)
    {
        Destroy(tuple.gameObject);
        elements.Remove(tuple);
        originalSnapshot.Remove(tuple);

        if (tuple.isPrefab)
        {
            OnPrefabRemoved?.Invoke(tuple);
        }
        else
        {
            OnExternalModelRemoved?.Invoke(tuple);
        }
    }


    /// <summary>
    /// Removes the listed entries from the scene and both lists without raising events.
    /// </summary>
    private void RemovePrefabForImportSampleAssets(List<LayoutDataTuple> prefabTuples)
    {
        foreach (var tuple in prefabTuples)
        {
            Destroy(tuple.gameObject);
            elements.Remove(tuple);
            originalSnapshot.Remove(tuple);
        }
    }

    private void HidePrefabElementFromGrid(LayoutDataTuple tuple)
    {
        Destroy(tuple.gameObject);
        elements.Remove(tuple);
        originalSnapshot.Remove(tuple);
    }

    /// <summary>
    /// Spawns a fresh copy of the tuple's prefab at the tuple's grid index.
    /// </summary>
    private void ShowPrefabElementOnGrid(LayoutDataTuple tuple)
    {
        SpawnPrefab(tuple.prefabData, tuple.gridIndex);
        elements.Add(tuple);
        originalSnapshot.Add(tuple);
    }

    /// <summary>
    /// Fires an Update event with the modified category.
    /// </summary>
    /// <param name="category">The updated category value</param>
    public void SetCategoryOfCurrentElement(Category category)
    {
        // During an add-model flow with the diorama agreement set, only the event fires, for the
        // last element, which is the newly added one. Outside the add-model flow, a prefab has its
        // data updated and PrefabDataHandler notified, a non-diorama external model has its
        // registry entry updated, and a diorama only gets the event. With flag_AddModel set but no
        // diorama agreement, nothing changes.
        var tuple = elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex];
        if (Singleton<MenuController>.Instance.flag_AddModel && Singleton<Diorama_UI>.Instance.flag_Agree_CreateDiorama)
        {
            tuple = elements[ElementCount - 1];
            OnCategoryChangedEvent?.Invoke(tuple, category);
        }
        else
        {
            if (!Singleton<MenuController>.Instance.flag_AddModel)
            {
                if (tuple.isPrefab)
                {
                    elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex].prefabData.Category =
                        category;
                    PrefabDataHandler.OnCategoryChangeEvent?.Invoke(tuple.prefabData, category);
                }
                else if (!tuple.isDiorama)
                {
                    var modelReference = elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex]
                        .externalHandler.ModelReference;
                    ModelDataRegistry.modelStateMap[modelReference].category = category;
                }

                OnCategoryChangedEvent?.Invoke(tuple, category);
            }
        }
    }

    /// <summary>
    /// Fires an update event with whether the shader is unlit or lit
    /// </summary>
    /// <param name="isUnlit">true if unlit is selected, false otherwise</param>
    public void SetShaderOfCurrentElement(bool isUnlit)
    {
        // Applies only to non-prefab entries and writes through externalHandler, so the entry must
        // have a loaded external model rather than a placeholder.
        if (!elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex].isPrefab)
        {
            LayoutDataTuple tuple = elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex];
            ModelDataRegistry.modelStateMap[elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex]
                .externalHandler.ModelReference].isUnlit = isUnlit;
            OnUnlitShaderChangedEvent?.Invoke();
        }
    }

    public void LoadHighlightedModel()
    {
        // Prefabs are loaded from their data, and loaded external models from their identifier;
        // placeholders match neither branch, so nothing is loaded and no event fires.
        if (elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex].isPrefab)
        {
            Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex].prefabData);
            OnModelLoadEvent?.Invoke(elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex]);
        }
        else if (elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex].externalHandler)
        {
            Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex].uuid);
            OnModelLoadEvent?.Invoke(elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex]);
        }
    }

    public void LoadModelsOnDiorama(int grid_index)
    {
        // grid_index is a position in elements, not in originalSnapshot.
        if (elements[grid_index].isPrefab)
        {
            Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                elements[grid_index].prefabData);
            OnModelLoadEvent?.Invoke(elements[grid_index]);
        }
        else if (elements[grid_index].externalHandler)
        {
            Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                elements[grid_index].uuid);
            OnModelLoadEvent?.Invoke(elements[grid_index]);
        }
    }

    internal void LoadGenerateGameObject()
    {
        // Loads by identifier with no prefab check; prefab entries carry ModelUUID.Empty from
        // SpawnPrefab.
        Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
            elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex].uuid);
        OnModelLoadEvent?.Invoke(elements[(int) Singleton<LayoutHandler>.Instance.LayoutData.currentCellIndex]);
    }

    public void LoadModelsFromList(LayoutDataTuple layoutDataTuple)
    {
        if (layoutDataTuple.isPrefab)
        {
            Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                layoutDataTuple.prefabData);
            OnModelLoadEvent?.Invoke(layoutDataTuple);
        }
        else if (layoutDataTuple.externalHandler)
        {
            Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                layoutDataTuple.uuid);
            OnModelLoadEvent?.Invoke(layoutDataTuple);
        }
    }

    public void LoadDioramaModelsFromList()
    {
        // Loads each entry listed in MenuController.gridIndex_Model_OnDiorama in list order, using
        // the same prefab and external rules as LoadHighlightedModel.
        for (int i = 0; i < Singleton<MenuController>.Instance.gridIndex_Model_OnDiorama.Count; i++)
        {
            if (elements[Singleton<MenuController>.Instance.gridIndex_Model_OnDiorama[i]].isPrefab)
            {
                Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                    elements[Singleton<MenuController>.Instance.gridIndex_Model_OnDiorama[i]].prefabData);
                OnModelLoadEvent?.Invoke(elements[Singleton<MenuController>.Instance.gridIndex_Model_OnDiorama[i]]);
            }
            else if (elements[Singleton<MenuController>.Instance.gridIndex_Model_OnDiorama[i]].externalHandler)
            {
                Singleton<ViewerDisplayParent>.Instance.LoadAndGenerateGameObject(
                    elements[Singleton<MenuController>.Instance.gridIndex_Model_OnDiorama[i]].uuid);
                OnModelLoadEvent?.Invoke(elements[Singleton<MenuController>.Instance.gridIndex_Model_OnDiorama[i]]);
            }
        }
    }

    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Checks if the grid has any models and returns accordingly
    /// </summary>
    /// <returns>True if there are no models in grid, false if there are models</returns>
    internal bool IsGridEmpty()
    {
        // Counts only shown entries, so a grid whose entries are all filtered out reports empty.
        return elements.Count <= 0;
    }

    /// <summary>
    /// Matches every entry against every saved orientation. Prefabs match by object name when the
    /// record has a name, loaded models by file path, and impostor placeholders by saved path. A
    /// later matching record overrides an earlier one.
    /// </summary>
    public void ApplyRotationValuesToGrid()
    {
        foreach (var element in elements)
        {
            foreach (var saveElement in Singleton<ModelOrientationSerializer>.Instance.DataBlob.DataList)
            {
                try
                {
                    if (element.isPrefab)
                    {
                        if (element.prefabData.name == saveElement.GameObjectName &&
                            saveElement.Name != null)
                        {
                            element.gameObject.transform.rotation = saveElement.RefRotation;
                        }
                    }
                    else if (element.externalHandler &&
                             element.externalHandler.ModelReference.FilePath == saveElement.Filepath)
                    {
                        element.gameObject.transform.rotation = saveElement.RefRotation;
                    }
                    else if (element.m_DummyThumbnailHandler &&
                             element.m_DummyThumbnailHandler.thumbnailType ==
                             DummyThumbnailHandler.ThumbnailType.Impostor &&
                             element.m_DummyThumbnailHandler.m_FileImportSaveData.filepath ==
                             saveElement.Filepath)
                    {
                        element.gameObject.transform.rotation = saveElement.RefRotation;
                        // The impostor is fitted again after rotating, because its temporary cube
                        // takes its rotation from the parent.
                        ImpostorRePositioningAndScaling(element.gameObject.transform.GetChild(0).transform,
                            new Vector3(0.04f, 0.03f, 0.04f));
                    }
                }
                catch (NullReferenceException)
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Called through OnExternalModelRemoved, which this class raises only for non-prefab entries;
    /// the model name comes from the loaded handler, or from the placeholder's saved data when no
    /// handler is loaded.
    /// </summary>
    private void DeleteThumbnailDataOnModelDeletion(LayoutDataTuple tuple)
    {
        if (tuple.externalHandler)
        {
            Singleton<Thumbnail2DHandler>.Instance.DeleteThumbnail(
                tuple.externalHandler.ModelReference.ModelName);
            Singleton<Thumbnail3DHandler>.Instance.DeleteThumbnail(
                tuple.externalHandler.ModelReference.ModelName);
        }
        else
        {
            Singleton<Thumbnail2DHandler>.Instance.DeleteThumbnail(
                tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName);
            Singleton<Thumbnail3DHandler>.Instance.DeleteThumbnail(
                tuple.m_DummyThumbnailHandler.m_FileImportSaveData.modelName);
        }
    }
}
