/*
 * Copies the skinning data of every SkinnedMeshRenderer under this object, in edit mode as well as
 * play mode, into serializable BoneProperty records. Setting fetch to true makes the next Update
 * rebuild the whole list once, then fetch turns itself off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class BoneProperty
{
    public SkinnedMeshRenderer skinnedMeshRenderer;
    public GameObject affectedGo;
    public Mesh sharedMesh;
    public List<Transform> bones = new List<Transform>();
    public BoneWeight[] boneWeights = new BoneWeight[0];
    public List<BindPoseTransform> bindPoseTransforms = new List<BindPoseTransform>();
}

[System.Serializable]
public class BindPoseTransform
{
    public string boneName;
    /// <summary>
    /// Holds the mesh's bindpose matrix for that bone, stored as read.
    /// </summary>
    public Matrix4x4 bindPoseInverseMatrix;
}

[ExecuteInEditMode]
public class BoneInfo : MonoBehaviour
{
    [SerializeField] public List<BoneProperty> boneProperties = new List<BoneProperty>();

    public bool fetch;

    void Update()
    {
        if (fetch)
        {
            var skinnedMeshRenderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
            // Clearing first makes each fetch replace the list rather than append duplicates.
            boneProperties.Clear();
            foreach (var tempSkinnedMeshRenderer in skinnedMeshRenderers)
            {
                var tempBoneProperty = new BoneProperty
                {
                    skinnedMeshRenderer = tempSkinnedMeshRenderer,
                    affectedGo = tempSkinnedMeshRenderer.gameObject,
                    bones = tempSkinnedMeshRenderer.bones.ToList(),
                    sharedMesh = tempSkinnedMeshRenderer.sharedMesh,
                    boneWeights = tempSkinnedMeshRenderer.sharedMesh.boneWeights
                };

                var poses = tempSkinnedMeshRenderer.sharedMesh.bindposes;
                uint index = 0;
                foreach (var tempMatrix in poses)
                {
                    var tempTransform = new BindPoseTransform();
                    // Bindposes are paired with bones by position, so entry i goes with bones[i];
                    // this assumes the renderer has at least as many bones as the mesh has
                    // bindposes.
                    tempTransform.boneName = tempSkinnedMeshRenderer.bones[index].name;
                    tempTransform.bindPoseInverseMatrix = tempMatrix;
                    tempBoneProperty.bindPoseTransforms.Add(tempTransform);

                    ++index;
                }

                boneProperties.Add(tempBoneProperty);
            }

            // Resetting the flag limits the scan to one run per request instead of every frame.
            fetch = false;
        }
    }
}
