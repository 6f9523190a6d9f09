/*
 * Loads a model file through Assimp on two background threads, one for geometry and one for
 * animations, then builds Unity GameObjects, meshes and renderers from the processed data on the
 * main thread. Load starts both threads, and each thread sets its own completion flag when its
 * native call returns. Update polls both flags every frame. Once both are set, it either discards
 * a cancelled load, builds the scene (AfterModelLoaded, then AfterAnimationsLoaded) or shows the
 * unsupported-model UI. Progress from the native callbacks and from the main-thread steps feeds
 * one menu progress bar, and events fire at each stage. The second Load overload rebuilds objects
 * from data already registered, without reading a file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Assimp;
using Assimp.Managed;
using UnityEngine;
using Mesh = UnityEngine.Mesh;
using Vector3 = UnityEngine.Vector3;

public abstract class ModelSceneHandler : MonoBehaviour
{
    //should use this as parameter for postprocessing
    public const aiPostProcessSteps PFLAGS = (aiPostProcessSteps)0x100080C;

    /// <summary>
    /// Each stage has a pair of events: a protected instance event for subclasses and a static
    /// event for listeners of every handler. The static event also passes the handler itself.
    /// </summary>
    protected Action OnModelLoadingProcessStartedEvent;
    public static Action<ModelSceneHandler> OnAnyModelLoadingProcessStartedEvent;

    public static Action<ModelUUID, ModelSceneHandler> OnAssimpModelDataProcessedEvent;
    public static Action<ModelUUID, ModelSceneHandler> OnAssimpAnimationDataProcessedEvent;

    protected Action<ModelUUID, Node, GameObject> OnNodeObjectCreatedEvent;
    public static Action<ModelUUID, ModelSceneHandler, Node, GameObject> OnAnyNodeObjectCreatedEvent;

    protected Action<ModelUUID> OnSceneHierarchyCreatedEvent;
    public static Action<ModelUUID, ModelSceneHandler> OnAnySceneHierarchyCreatedEvent;

    protected Action<ModelUUID, Node, Transform, ModelRenderDescriptor, Mesh, Renderer> OnMeshCreatedEvent;

    public static Action<ModelUUID, ModelSceneHandler, Node, Transform, ModelRenderDescriptor, Mesh, Renderer>
            OnAnyMeshCreatedEvent;

    protected Action<ModelUUID> OnAllMeshesCreatedEvent;
    public static Action<ModelUUID, ModelSceneHandler> OnAnyAllMeshesCreatedEvent;

    protected Action<ModelUUID, Bounds> OnRepositionAndRescaleEvent;
    public static Action<ModelUUID, ModelSceneHandler, Bounds> OnAnyRepositionAndRescaleEvent;

    protected Action<ModelUUID> OnModelLoadingProcessDoneEvent;
    public static Action<ModelUUID, ModelSceneHandler> OnAnyModelLoadingProcessDoneEvent;

    [SerializeField] protected float ScalingFactor = 10f;
    public ModelUUID ModelReference;
    public FileImportSaveData SaveDataTuple;
    protected Transform rootNode;
    protected Bounds localEncapsulatedBounds;
    /// <summary>
    /// Filled by GenerateSceneHierarchy and read to parent child nodes, to place mesh objects and
    /// to resolve bones. It is never cleared, so entries from an earlier build on the same handler
    /// remain.
    /// </summary>
    protected Dictionary<Node, Transform> nodeTransformMap = new Dictionary<Node, Transform>();


    private ModelLoadDataPacket mPacket;
    private Assimp.Model mAssimpModel;
    private Animations mAssimpAnimations;

    private bool mEnableNativeLogging = false;

    private Thread mModelLoadingThread;
    private Thread mAnimationLoadingThread;

    /// <summary>
    /// Written by the loading threads and read by Update on the main thread. Each flag is a plain
    /// bool with no locking.
    /// </summary>
    private bool mModelLoadingCompleted = false;
    private bool mIsInvalidModel = false;
    bool mIsLoadingCancelled = false;

    private bool mAnimationsLoadingCompleted = false;

    /// <summary>
    /// Created only when isFileBrowserLoading is set as LoadModel runs. It times the load from just
    /// before the native load until the animation data has been processed.
    /// </summary>
    private Stopwatch loadingStopwatch;
    public static bool isFileBrowserLoading = false;
    public static float loadingTimeThreshold = 10f;

    public static bool CancelLoadingProcedure = false;

    #region Load Model Data

    /// <summary>
    /// Called from the native loader on the model thread while loading, and again from
    /// AfterModelLoaded on the main thread with values from 3 to 4.
    /// </summary>
    private void ReceiveModelProgress(float _progress)
    {
        modelProgress = _progress;
        UpdateProgress();
    }

    private void ReceiveAnimationProgress(float _progress)
    {
        animationProgress = _progress;
        UpdateProgress();
    }

    private void UpdateProgress()
    {
        // A cancelled load's threads run on (Thread.Abort is not supported on .NET) and report no
        // more, as an aborted thread would not.
        if (mIsLoadingCancelled) return;

        // Both parts end at 4 once post-processing is done, giving (4 + 4) / 8 = 1, a full bar.
        float totalProgress = (modelProgress + animationProgress) / 8;
        Singleton<MenuController>.Instance.progressBar.progress = totalProgress;
    }

    /// <summary>
    /// The delegates are kept in fields and pinned with GCHandle, so the garbage collector does not
    /// collect them while native code holds the callback. Each handle is freed once its blocking
    /// native call has returned.
    /// </summary>
    ProgressDelegate modelProgressCallback;
    ProgressDelegate animationProgressCallback;
    GCHandle modelGch, animationGch;
    float modelProgress = 0;
    float animationProgress = 0;

    #endregion

    protected virtual void Awake()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Start()
    {
    }

    #region Wrestling Method

    /// <summary>
    /// Raises the started events before anything else, so listeners hear of blacklisted models too.
    /// </summary>
    public virtual void Load(ModelLoadDataPacket packet, ActiveScene importMenuScene, int lastSingleViewModelIndex)
    {
        OnAnyModelLoadingProcessStartedEvent?.Invoke(this);
        OnModelLoadingProcessStartedEvent?.Invoke();

        mPacket = packet;
        // A cancel pressed while no load was running does not carry over to this one.
        CancelLoadingProcedure = false;

        Singleton<MenuController>.Instance.ShowModelProgressBar();

        mEnableNativeLogging = GameController.Instance.m_EnableNativeLogging;

        // The match is on the exact file name only, directory ignored and case-sensitive. A
        // blacklisted file sets all three flags without starting any thread, so the next Update
        // goes straight to the unsupported-model branch.
        foreach (string blackListedModel in m_BlackListedModelNames)
        {
            if (Path.GetFileName(packet.Path) == blackListedModel)
            {
                mModelLoadingCompleted = true;
                mAnimationsLoadingCompleted = true;
                mIsInvalidModel = true;
                return;
            }
        }

        // Both threads read mPacket.Path and run at the same time. The finishing order does not
        // matter, because Update waits for both flags.
        mModelLoadingThread = new Thread(LoadModel);
        mModelLoadingThread.Start();

        mAnimationLoadingThread = new Thread(LoadAnimation);
        mAnimationLoadingThread.Start();
    }

    #endregion

    private void LoadModel()
    {
        // Cleared at thread start so Update cannot act on a flag left over from an earlier load.
        mModelLoadingCompleted = false;

        mAssimpModel = new Assimp.Model();

        if (mEnableNativeLogging)
        {
            mAssimpModel.EnableNativeLogging();
        }

        //register progress callback
        modelProgressCallback = new ProgressDelegate(ReceiveModelProgress);
        // Passed to the loader below along with the delegate; released in this method once
        // LoadModel returns.
        modelGch = GCHandle.Alloc(modelProgressCallback);
        mAssimpModel.SetModelLoaderParams(mPacket.Path, modelProgressCallback, false, PFLAGS);

        if (isFileBrowserLoading)
        {
            loadingStopwatch = new Stopwatch();
            loadingStopwatch.Start();
        }

        int returnCode = mAssimpModel.LoadModel();

        modelGch.Free();
        // Any return code other than success marks the model invalid. The completion flag is set
        // on both paths, so Update never waits forever on a failed load.
        if (returnCode == (int)EnumReturnCode.ASSIMP_RETURN_SUCCESS)
        {
            mIsInvalidModel = false;
            mModelLoadingCompleted = true;
            return;
        }

        mIsInvalidModel = true;
        mModelLoadingCompleted = true;
    }

    private void LoadAnimation()
    {
        mAnimationsLoadingCompleted = false;

        UnityEngine.Debug.LogWarning("LoadingAnimation function called");
        mAssimpAnimations = new Animations();

        //register progress callback
        animationProgressCallback = new ProgressDelegate(ReceiveAnimationProgress);
        animationGch = GCHandle.Alloc(animationProgressCallback);
        mAssimpAnimations.SetLoadAnimationParams(mPacket.Path, animationProgressCallback, false, PFLAGS);

        // The result of LoadAnimations is not inspected, and the completion flag is set whatever
        // it returns. An animation failure alone therefore never marks the model invalid.
        mAssimpAnimations.LoadAnimations();

        animationGch.Free();

        mAnimationsLoadingCompleted = true;
    }

    private void Update()
    {
        // The flag is static and shared by all handlers. The first one whose Update sees it while
        // its own threads are running lets them run out, drops their result and clears it.
        if (CancelLoadingProcedure && mModelLoadingThread != null)
        {
            // Together these block the main thread for about 200 ms. Then the load is marked
            // finished and cancelled, so the check below takes the cancel branch in this same
            // frame.
            Thread.Sleep(100);
            Thread.Sleep(100);
            mModelLoadingCompleted = true;
            mAnimationsLoadingCompleted = true;
            mIsLoadingCancelled = true;
            CancelLoadingProcedure = false;
        }

        if (mModelLoadingCompleted && mAnimationsLoadingCompleted)
        {
            // A cancelled load is dropped entirely: the progress bar is hidden, a toast is shown
            // and this handler's GameObject is destroyed.
            if (mIsLoadingCancelled)
            {
                mModelLoadingCompleted = false;
                mAnimationsLoadingCompleted = false;
                mIsInvalidModel = false;
                mModelLoadingThread = null;
                mAnimationLoadingThread = null;
                Singleton<MenuController>.Instance.HideModelProgressBar(1f);
                Singleton<MenuController>.Instance.ShowLoadingCancelledToast();
                Destroy(gameObject);
                return;
            }

            // The flags are cleared before the scene is built so the next frame does not build it
            // again. The model must be built first, because AfterModelLoaded assigns the
            // ModelReference that AfterAnimationsLoaded passes on.
            if (!mIsInvalidModel)
            {
                mModelLoadingCompleted = false;
                mAnimationsLoadingCompleted = false;
                mModelLoadingThread = null;
                mAnimationLoadingThread = null;
                AfterModelLoaded();
                AfterAnimationsLoaded();
                Singleton<DemoPlay>.Instance.done = true;
            }
            else
            {
                // The flags are reset so the handler can be used for another Load after an
                // unsupported model.
                mModelLoadingCompleted = false;
                mAnimationsLoadingCompleted = false;
                mIsInvalidModel = false;
                mModelLoadingThread = null;
                mAnimationLoadingThread = null;
                UnityEngine.Debug.LogError("Attempted to load invalid model!");
                Singleton<MenuController>.Instance.HideModelProgressBar(1f);
                Singleton<MenuController>.Instance.ShowUnsupportedModelUI();
            }
        }
    }

    /// <summary>
    /// Main-thread steps move model progress from 3 to 4 in thirds. Steps 1 and 2 report 3 + 1/3 ≈
    /// 3.33 and 3 + 2/3 ≈ 3.67, and the last reports 4. InitiateModelDataProcessing must come
    /// first, because it sets ModelReference and fills the registry that the next two steps read.
    /// </summary>
    private void AfterModelLoaded()
    {
        int baseProgressCount = 3;
        float totalProgressCount = 3.0f;
        float progressBarUnit = 1.0f / totalProgressCount;


        InitiateModelDataProcessing(mAssimpModel, mPacket);
        GlobalModelLoaderEvents.OnAnyAssimpModelDataProcessedEvent?.Invoke(ModelReference);
        OnAssimpModelDataProcessedEvent?.Invoke(ModelReference, this);
        ReceiveModelProgress(baseProgressCount + progressBarUnit);

        GenerateSceneHierarchy();
        ReceiveModelProgress(baseProgressCount + progressBarUnit * 2);

        GenerateMeshObjects();
        ReceiveModelProgress(baseProgressCount + 1);

        OnAnyModelLoadingProcessDoneEvent?.Invoke(ModelReference, this);
        OnModelLoadingProcessDoneEvent?.Invoke(ModelReference);
    }

    private void AfterAnimationsLoaded()
    {
        // Runs after AfterModelLoaded, so ModelReference already refers to the processed model.
        AnimationsProcessor.Process(ModelReference, mAssimpAnimations);
        GlobalModelLoaderEvents.OnAnyAssimpAnimationDataProcessedEvent?.Invoke(ModelReference);
        ReceiveAnimationProgress(4);
        OnAssimpAnimationDataProcessedEvent?.Invoke(ModelReference, this);

        // In a file-browser load, the elapsed time is compared with loadingTimeThreshold. For
        // example, 12 s against the default 10 s logs "Over Threshold" and passes true to
        // LayoutDataHandler. Otherwise the next step depends on the active menu and on DemoPlay
        // state.
        if (isFileBrowserLoading)
        {
            loadingStopwatch.Stop();

            TimeSpan ts = loadingStopwatch.Elapsed;

            UnityEngine.Debug.LogError($"<color=red>Loading Time : {ts.Hours:00}:{ts.Minutes:00}:{ts.Seconds:00}</color>");
            string overTimeMessage = ts > TimeSpan.FromSeconds(loadingTimeThreshold) ?
                "<color=red>Over Threshold</color>" : "Under Threshold";
            UnityEngine.Debug.LogError($"{overTimeMessage}");

            Singleton<LayoutDataHandler>.Instance.AfterModelLoaded(ts > TimeSpan.FromSeconds(loadingTimeThreshold));
        }
        else
        {
            // In the explore menu, the diorama variant is chosen only when a diorama prefab is
            // selected and no model is being added.
            if (Singleton<MenuController>.Instance.ActiveMenuCategory == MenuCategory.EXPLORE)
            {
                if (Singleton<MenuController>.Instance.flag_SelectDioramaPrefab &&
                    Singleton<MenuController>.Instance.flag_AddModel == false)
                {
                    Singleton<LayoutDataHandler>.Instance.AfterThumbnailConversionForDiorama(SaveDataTuple);
                }
                else
                {
                    Singleton<LayoutDataHandler>.Instance.AfterThumbnailConversion(SaveDataTuple);
                }
            }
            else
            {
                if (Singleton<DemoPlay>.Instance.demoListHaveDiorama && Singleton<DemoPlay>.Instance.loadModelDioramaExecutionStopped)
                {
                    Singleton<LayoutDataHandler>.Instance.AfterThumbnailConversionForDiorama(SaveDataTuple);
                }
                else
                {
                    // When DemoPlay has no current data tuple, no follow-up call is made at all.
                    if (Singleton<DemoPlay>.Instance.currentDataTuple != null)
                        Singleton<LayoutDataHandler>.Instance.AfterThumbnailConversion(Singleton<DemoPlay>.Instance
                            .currentDataTuple);
                }
            }
        }
    }


    #region Runtime Method

    /// <summary>
    /// Rebuilds objects for a model whose data is already in ModelDataRegistry. It runs
    /// synchronously within the calling frame. It skips the threads, the progress bar, the
    /// data-processing events and animation processing.
    /// </summary>
    public virtual void Load(ModelUUID previouslySpawned)
    {
        OnAnyModelLoadingProcessStartedEvent?.Invoke(this);
        OnModelLoadingProcessStartedEvent?.Invoke();

        ModelReference = previouslySpawned;

        GenerateSceneHierarchy();

        GenerateMeshObjects();

        OnAnyModelLoadingProcessDoneEvent?.Invoke(ModelReference, this);
        OnModelLoadingProcessDoneEvent?.Invoke(ModelReference);
    }

    #endregion

    #region Generate Scene Data

    /// <summary>
    /// StateProcessor.Create yields the ModelReference that the other three processors receive.
    /// TextureProcessor.ProcessBatches takes no model and runs last.
    /// </summary>
    private void InitiateModelDataProcessing(Assimp.Model model, ModelLoadDataPacket packet)
    {
        ModelReference = StateProcessor.Create(model, packet);
        MaterialProcessor.Process(ModelReference, model);
        NodeProcessor.Process(ModelReference, model.rootNode);
        MeshProcessor.Process(ModelReference, model.meshes, model.materials);
        TextureProcessor.ProcessBatches();
    }

    #endregion

    #region Generate Scene Object

    /// <summary>
    /// Nodes are taken in registry order, and each non-root node looks up its parent's Transform in
    /// nodeTransformMap. A parent must therefore come before its children, or the lookup throws
    /// KeyNotFoundException. The root hangs under this handler's transform at zero local position,
    /// and its rotation and scale stay at their defaults.
    /// </summary>
    private void GenerateSceneHierarchy()
    {
        rootNode = null;

        foreach (Node node in ModelDataRegistry.modelNodeMap[ModelReference])
        {
            GameObject newNodeObject = new GameObject(node.nodeName);

            if (node == ModelReference.RootNode)
            {
                rootNode = newNodeObject.transform;
                rootNode.SetParent(transform);
                rootNode.localPosition = Vector3.zero;
            }
            else
            {
                newNodeObject.transform.SetParent(nodeTransformMap[node.parent]);
                newNodeObject.transform.localPosition = node.localTransform.GetPosition();
                newNodeObject.transform.localRotation = node.localTransform.GetRotation();
                newNodeObject.transform.localScale = node.localTransform.GetScale();
            }

            // When the node is already mapped, the earlier Transform is kept. The object just
            // created is still parented, but later steps do not use it.
            nodeTransformMap[node] = !nodeTransformMap.ContainsKey(node) ? newNodeObject.transform :
                nodeTransformMap[node];
            OnAnyNodeObjectCreatedEvent?.Invoke(ModelReference, this, node, newNodeObject);
            OnNodeObjectCreatedEvent?.Invoke(ModelReference, node, newNodeObject);
        }

        OnAnySceneHierarchyCreatedEvent?.Invoke(ModelReference, this);
        OnSceneHierarchyCreatedEvent?.Invoke(ModelReference);
    }

    /// <summary>
    /// Must run after GenerateSceneHierarchy, because every node's Transform is read from
    /// nodeTransformMap.
    /// </summary>
    private void GenerateMeshObjects()
    {
        foreach (Node node in ModelDataRegistry.modelNodeMap[ModelReference])
        {
            GenerateMeshObjectsForEachNode(node, nodeTransformMap[node]);
        }

        OnAnyAllMeshesCreatedEvent?.Invoke(ModelReference, this);
        OnAllMeshesCreatedEvent?.Invoke(ModelReference);
    }

    /// <summary>
    /// Creates one child GameObject per render descriptor of the node, each with its own Mesh and
    /// either a skinned or a plain renderer.
    /// </summary>
    private void GenerateMeshObjectsForEachNode(Node node, Transform nodeObject)
    {
        foreach (ModelRenderDescriptor descriptor in ModelDataRegistry.modelNodeRenderDescriptorMap[node])
        {
            GameObject meshObject = new GameObject(descriptor.name);
            meshObject.transform.SetParent(nodeObject);
            meshObject.transform.LocalReset();

            // Order matters in this initializer. Unity checks triangle indices against the current
            // vertex count and index format, so vertices and indexFormat are assigned before
            // triangles.
            Mesh meshData = new Mesh
            {
                name = descriptor.name,
                indexFormat = descriptor.indexFormat,
                vertices = descriptor.positions,
                triangles = descriptor.indices,
                normals = descriptor.normals,
                uv = descriptor.uvs,
                bindposes = descriptor.bindposes,
                boneWeights = descriptor.boneweights,
                colors = descriptor.colors
            };

            // Normals that are all zero, or an empty array, are replaced with normals computed
            // from the triangles.
            if (CorruptedNormals(descriptor.normals))
            {
                meshData.RecalculateNormals();
            }

            Renderer renderer;
            // For a skinned mesh, the stored descriptor bounds are used and kept while off screen,
            // and it is not added to the model's bounds. Only plain meshes below enlarge
            // modelStateMap bounds, through their world-space renderer bounds.
            if (descriptor.hasBones)
            {
                var skRenderer = meshObject.AddComponent<SkinnedMeshRenderer>();
                renderer = skRenderer;
                skRenderer.sharedMesh = meshData;
                skRenderer.sharedMaterial = ModelReference.Materials[descriptor.materialIndex];
                skRenderer.updateWhenOffscreen = true;
                skRenderer.localBounds = descriptor.bounds;
                SearchAndAssignBoneNodes(descriptor, skRenderer);
            }
            else
            {
                var mshRenderer = meshObject.AddComponent<MeshRenderer>();
                renderer = mshRenderer;
                mshRenderer.sharedMaterial = ModelReference.Materials[descriptor.materialIndex];
                var meshFilter = meshObject.AddComponent<MeshFilter>();
                meshFilter.sharedMesh = meshData;

                ModelDataRegistry.modelStateMap[ModelReference].bounds.Encapsulate(mshRenderer.bounds);
            }

            OnAnyMeshCreatedEvent?.Invoke(ModelReference, this, node, nodeObject, descriptor, meshData, renderer);

            OnMeshCreatedEvent?.Invoke(ModelReference, node, nodeObject, descriptor, meshData, renderer);
        }
    }

    /// <summary>
    /// Returns false at the first non-zero normal. An empty array never enters the loop and returns
    /// true.
    /// </summary>
    private bool CorruptedNormals(Vector3[] normals)
    {
        foreach (Vector3 normal in normals)
        {
            if (normal != Vector3.zero)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds the bone array in the same order as the registry's bone list. A bone with no
    /// Transform in nodeTransformMap leaves a null slot.
    /// </summary>
    private void SearchAndAssignBoneNodes(ModelRenderDescriptor descriptor, SkinnedMeshRenderer renderer)
    {
        List<Node> bones = ModelDataRegistry.modelRenderDescriptorBoneMap[descriptor];
        int boneCount = bones.Count;
        Transform[] assignableBones = new Transform[boneCount];

        for (int i = 0; i < boneCount; i++)
        {
            if (nodeTransformMap.ContainsKey(bones[i]))
            {
                assignableBones[i] = nodeTransformMap[bones[i]];
            }
        }

        // The bones are assigned only when their count equals the bind-pose count. With 3 bones
        // and 3 bind poses they are set; with 3 bones and 2 bind poses the renderer keeps no bones
        // and no root bone.
        if (assignableBones.Length.Equals(descriptor.bindposes.Length))
        {
            renderer.bones = assignableBones;

            renderer.rootBone = ModelReference.Hip != null ? nodeTransformMap[ModelReference.Hip] : null;
        }
    }

    #endregion




    #region BLACK LIST MODELS

    /// <summary>
    /// Compared with Path.GetFileName of the packet path in Load, so each entry must be a bare file
    /// name with its extension, in the same letter case.
    /// </summary>
    static List<string> m_BlackListedModelNames = new List<string>()
    {
        "Generic_EV_high.fbx",
    };

    #endregion
    
}
