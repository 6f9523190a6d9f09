using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

//  Tree structure that defines a 3D model's hierarchy
public class Node
{
    public string nodeName = string.Empty;
    public string relativePath = string.Empty;
    public Node parent;
    public List<Node> children;
    public uint[] meshIndices;      // Mesh indices in Node which a skeleton is attached to. Multiple indices are required as each node can be a part of multiple meshes
    public bool isBone;
    public Matrix4x4 localTransform;

    /// <summary>
    /// Lets a Node be used directly in an if test. It is false for a null reference, and also for
    /// an object whose Equals(null) reports true.
    /// </summary>
    public static implicit operator bool(Node node)
    {
        // Node does not overload ==, so this comparison is by reference and cannot recurse into
        // this operator.
        if (node == null || node.Equals(null))
            return false;
        return true;
    }
}

//  Contains parameters  to load a 3D model
public class ModelLoadDataPacket
{
    public string Path;
    public Category Category;
    public bool isUnlit;
}

//  Global registry to store all meta information of loaded models
public static class ModelDataRegistry
{
    /// <summary>
    /// ModelUUID overloads == but not Equals or GetHashCode, so these dictionary lookups go by the
    /// key instance. Use the same ModelUUID object that was stored.
    /// </summary>
    public static List<ModelUUID> modelList = new List<ModelUUID>();     // All available models
    public static Dictionary<ModelUUID, List<Node>> modelNodeMap = new Dictionary<ModelUUID, List<Node>>(); // Nodes(Parent for renederers and child bones) present in models
    public static Dictionary<ModelUUID, List<Material>> modelMaterialMap = new Dictionary<ModelUUID, List<Material>>(); // Materials in each model
    /// <summary>
    /// Keyed by the Node reference itself. Two nodes with equal names or paths are still different
    /// keys.
    /// </summary>
    public static Dictionary<Node, List<ModelRenderDescriptor>> modelNodeRenderDescriptorMap = new Dictionary<Node, List<ModelRenderDescriptor>>();  // Renderers in eac node of a model
    public static Dictionary<ModelRenderDescriptor, List<Node>> modelRenderDescriptorBoneMap = new Dictionary<ModelRenderDescriptor, List<Node>>();  // Bones in eac node of a model
    public static Dictionary<ModelUUID, ModelStateDescriptor> modelStateMap = new Dictionary<ModelUUID, ModelStateDescriptor>();  // Model transform and other custom parameters
    public static Dictionary<ModelUUID, List<AnimationClip>> modelAnimationMap = new Dictionary<ModelUUID, List<AnimationClip>>();  // Embedded animations in a model
}

//model rendering data is decoupled from unity nodes and mapped here to avoid deep hierarchies in unity scene
public class ModelRenderDescriptor
{
    public string name = string.Empty;
    public Vector3[] positions;
    public Vector2[] uvs;
    public Vector3[] normals;
    public Color[] colors;
    public int[] indices;
    /// <summary>
    /// UInt32 by default so meshes with more than 65535 vertices can still be indexed.
    /// </summary>
    public IndexFormat indexFormat = IndexFormat.UInt32;
    public BoneWeight[] boneweights;
    public Matrix4x4[] bindposes;
    public bool hasBones;
    public Bounds bounds;
    public int materialIndex;
}
