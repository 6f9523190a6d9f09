using UnityEngine;

/// <summary>
/// Keeps the render queue of this object's material at a fixed value,
/// used for render queue depth testing on the container.
/// </summary>
public class GeometryMask : MonoBehaviour
{
    public int renderQueue = 3000;

    private MeshRenderer meshRenderer;
    private SkinnedMeshRenderer skinnedMeshRenderer;

    void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
    }

    void Update()
    {
        if (meshRenderer)
        {
            // .material gives this renderer its own material instance, so setting the queue does
            // not affect the shared asset.
            meshRenderer.material.renderQueue = renderQueue;
        }
        else if (skinnedMeshRenderer)
        {
            skinnedMeshRenderer.material.renderQueue = renderQueue;
        }
    }
}
