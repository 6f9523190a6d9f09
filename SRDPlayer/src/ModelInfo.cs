/*
 * Holds per-model settings on a MonoBehaviour: file location, category, transform offsets for the
 * main menu and model viewer, and material override descriptions. For non-dynamic models,
 * modelPath is built under the streaming assets folder once Awake's coroutine resumes.
 * UpdateModelBounds fills the cached mModelBounds that ResetPivot and CalculateScaleForSlot read,
 * so it has to run first. CalculateScaleForSlot in turn sets the factor that ScaleModelForSlot
 * applies to dynamic models, while static models and the model viewer scale through DOTween
 * tweens.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModelInfo : MonoBehaviour, System.IDisposable
{

    public string m_TileString; //Provide reference to Localization 
    public string m_DescriptionString; //Provide reference to Localization

    [SerializeField]
    public string directory = "";
    public string subDirectory = "";
    public string modelName = "";
    public string modelPath = "";
    [Header("Category")]
    public Category category;

    [Header("ModelTransformsOffset")]
    public ModelTransformOffset mainMenuModelTransformOffset = new ModelTransformOffset();
    public ModelTransformOffset modelViewerModelTransformOffset = new ModelTransformOffset();

    [System.Serializable]
    public class ModelTransformOffset
    {
        public Vector3 posOffset = new Vector3();
        public float yawOffset = 0.0f;
        public float scale = 1.0f;
    }

    public int modelID;

    [Header("Material Overrrides")]
    public bool overrideMaterialProperties;
    [System.Serializable]
    public class OverrideTexture
    {
        public Assimp.Managed.TextureType textureMapType;
        public string name;
        public Texture2D texture;
    }
    [System.Serializable]
    public class Override
    {
        public string materialName;
        public System.Type type;

        public bool metallicWorkflow;
        public bool specularWorkflow;

        [Space(10)]
        public OverrideTexture[] overrideTextures;

        [Space(10)]
        public bool overrideBaseColor;
        public Color baseColor = Color.white;

        public bool overrideEmissionColor;
        public Color emissionColor = Color.white;

        public bool overrideEmmisionIntensity;
        public float emissionIntensity;


        [Space(10)]
        public bool overrideSmoothness;
        [Range(0, 1)]
        public float smoothness;


        public bool shaderGraphOverride;

        public bool autoDeskShaderOverride;
        public bool autoDeskShaderOverrideTransparent;
    }

    
    public Override[] overrides;
    private Map<string, Material> overriddenMats = new Map<string, Material>();

    public bool m_Dynamic;

    Bounds mModelBounds;
     float mSlotScaleVal;

    MeshRenderer[] mMeshRenderers;
    SkinnedMeshRenderer[] mSkinnedMeshRenderers;

    [SerializeField]
    internal Transform mRootNode;
    [SerializeField]
    internal Transform mHip;
    public ModelGridSceneHandler handler;

    //Stats
    public uint storePolygonCount;
    public float storeLoadingTime;

    private void Awake()
    {
        // The path build is deferred to a coroutine so that fields assigned after the component is
        // added, such as m_Dynamic, are read before the path is built.
        StartCoroutine(CreateModelPaths());
    }

    IEnumerator CreateModelPaths()
    {
        yield return new WaitForSeconds(0f);
        if (!m_Dynamic)
        {
            CombineModelPath();
        }
    }

    internal void CombineModelPath()
    {
        // Path.Combine skips empty segments, so directory "Models" and modelName "a.fbx" give
        // streamingAssets/Models/a.fbx, and an empty directory gives streamingAssets/a.fbx.
        modelPath = System.IO.Path.Combine(Application.streamingAssetsPath, directory, modelName);
    }

    internal void CopyModelBounds(ModelInfo modelInfo)
    {
        mModelBounds = modelInfo.mModelBounds;
    }

    internal void SendToModelViewer()
    {

    }

    public void Dispose()
    {
        overriddenMats.Clear();
    }
    /// <summary>
    /// Builds an axis-aligned box from the per-axis minimum and maximum of the vertices in mesh
    /// space; for example, vertices (0,0,0) and (2,4,-2) give center (1,2,-1) and size (2,4,2).
    /// </summary>
    Bounds GetMeshBounds(Vector3[] vertices)
    {
        float min_x = float.PositiveInfinity, max_x = float.NegativeInfinity;
        float min_y = float.PositiveInfinity, max_y = float.NegativeInfinity;
        float min_z = float.PositiveInfinity, max_z = float.NegativeInfinity;

        foreach (Vector3 vertex in vertices)
        {
            if (vertex.x < min_x) min_x = vertex.x;
            if (vertex.x > max_x) max_x = vertex.x;
            if (vertex.y < min_y) min_y = vertex.y;
            if (vertex.y > max_y) max_y = vertex.y;
            if (vertex.z < min_z) min_z = vertex.z;
            if (vertex.z > max_z) max_z = vertex.z;
        }

        Vector3 center = new Vector3((min_x + max_x) / 2, (min_y + max_y) / 2, (min_z + max_z) / 2);
        Bounds bounds = new Bounds();
        bounds.center = center;
        bounds.size = new Vector3((max_x - min_x), (max_y - min_y), (max_z - min_z));

        return bounds;
    }
    /// <summary>
    /// Mesh renderers supply world-space bounds; skinned renderers are used only when there are no
    /// mesh renderers, and their bounds come from the shared mesh vertices in mesh space.
    /// </summary>
    internal void UpdateModelBounds()
    {
        mMeshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
        mSkinnedMeshRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        // The first renderer's bounds seed the result so the world origin is not included unless
        // a renderer covers it.
        mModelBounds = new Bounds();
        bool hasBounds = false;

        if (mMeshRenderers.Length > 0)
        {
            foreach (MeshRenderer renderer in mMeshRenderers)
            {
                if (!hasBounds) { mModelBounds = renderer.bounds; hasBounds = true; }
                else mModelBounds.Encapsulate(renderer.bounds);
            }
        }
        else if (mSkinnedMeshRenderers.Length > 0)
        {
            foreach (SkinnedMeshRenderer skinnedMeshRenderer in mSkinnedMeshRenderers)
            {
                Bounds meshBounds = GetMeshBounds(skinnedMeshRenderer.sharedMesh.vertices);
                if (!hasBounds) { mModelBounds = meshBounds; hasBounds = true; }
                else mModelBounds.Encapsulate(meshBounds);
            }
        }
        // The renderer arrays serve only this call, so they are released before garbage is
        // cleared.
        mMeshRenderers = null;
        mSkinnedMeshRenderers = null;

        Helper.ClearGarbage();
    }

    /// <summary>
    /// Creates an inactive sibling placed at the bottom-center of the cached bounds, copies the
    /// settings onto a new ModelInfo, moves all children under it, registers it with the container
    /// and destroys this object. For example, bounds center (0,1,0) with extents.y 1 puts the new
    /// root at (0,0,0).
    /// </summary>
    internal GameObject ResetPivot(DynamicModelContainer dynamicModelContainer)
    {
        var newRoot = new GameObject(gameObject.name);
        newRoot.SetActive(false);
        newRoot.transform.SetParent(transform.parent);
        newRoot.transform.position = mModelBounds.center + Vector3.down * mModelBounds.extents.y;
        var newMI = newRoot.AddComponent<ModelInfo>();
        newMI.modelName = modelName;
        newMI.modelPath = modelPath;
        newMI.category = category;
        newMI.mainMenuModelTransformOffset = mainMenuModelTransformOffset;
        newMI.modelViewerModelTransformOffset = modelViewerModelTransformOffset;
        newMI.m_Dynamic = m_Dynamic;
        newMI.mModelBounds = mModelBounds;
        newMI.mRootNode = newMI.transform;
        newMI.mHip = mHip;

        // Child 0 is taken each time because reparenting removes it from this transform's child
        // list.
        while (transform.childCount > 0)
        {
            transform.GetChild(0).SetParent(newRoot.transform);
        }
        // The name is rebuilt from the copied path, so "C:/m/robot.fbx" becomes "robot".
        newMI.modelName = System.IO.Path.GetFileNameWithoutExtension(newMI.modelPath);
        dynamicModelContainer.AddModelInfo(newMI);
        // Unity destroys the object at the end of the frame; the returned root is still inactive.
        Destroy(gameObject);
        return newRoot;
    }

    /// <summary>
    /// Divides refScale by the largest bounds dimension so the model's longest side fits the slot;
    /// for example, size (2,5,1) with refScale 1 gives 0.2.
    /// </summary>
    internal void CalculateScaleForSlot(float refScale, int slotIndex)
    {
        var boundsSizeArray = new float[] { mModelBounds.size.x, mModelBounds.size.y, mModelBounds.size.z };
        System.Array.Sort(boundsSizeArray);
        var scaleVal = refScale / boundsSizeArray[2];
        mSlotScaleVal = scaleVal;
    }

    internal void ScaleModelForSlot()
    {
        // Dynamic models take the computed factor at once, and their skinned renderers' local
        // bounds are refit from mesh vertices; static models instead tween to the configured
        // main-menu scale over 0.5 seconds.
        if (m_Dynamic)
        {
            transform.localScale = Vector3.one * mSlotScaleVal;
            mSkinnedMeshRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer skinnedMeshRenderer in mSkinnedMeshRenderers)
            {
                Bounds meshBounds = GetMeshBounds(skinnedMeshRenderer.sharedMesh.vertices);
                skinnedMeshRenderer.localBounds = meshBounds;
            }
            mSkinnedMeshRenderers = null;
        }
        else
        {
            transform.DOScale(mainMenuModelTransformOffset.scale, 0.5f).OnComplete(() =>
             {               
             });
            
        }
    }

    internal void ScaleModelForModelViewer(float scale)
    {
        // The uniform scale is tweened over 2 seconds.
        transform.DOScale(scale, 2.0f).OnComplete(() =>
        {
        });
    }
}
