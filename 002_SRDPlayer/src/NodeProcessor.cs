using System.Collections.Generic;
using UnityEngine;
using Assimp.Managed;
using Assimp;
using Node = Assimp.Managed.Node;

/// <summary>
/// Flattens the imported node tree into modelNodeMap in depth-first pre-order, linking parents and
/// children as it goes.
/// </summary>
public static class NodeProcessor
{
    public static void Process(ModelUUID uuid, Assimp.Managed.Node rootNode)
    {
        ModelDataRegistry.modelNodeMap[uuid] = new List<seldebex.Node>();
        // The root is written straight into the model state, which must already exist (see
        // StateProcessor.Create).
        AddNodesForModel(uuid, rootNode, null, out ModelDataRegistry.modelStateMap[uuid].rootNode);
    }

    private static void AddNodesForModel(ModelUUID uuid, Node assimpNode, seldebex.Node parent, out seldebex.Node generatedNode)
    {
        seldebex.Node node = new seldebex.Node
        {
            nodeName = assimpNode.name,
            parent = parent,
            children = new List<seldebex.Node>(),
            meshIndices = assimpNode.meshIndices,
            isBone = assimpNode.isBone,
            relativePath = assimpNode.relativePath,
            localTransform = assimpNode.localTransform.ToUnityMatrix()
        };

        if(parent != null)
        {
            parent.children.Add(node);
        }

        // Any node whose name contains "Hip" replaces the previous one, so the last match in
        // traversal order is kept.
        if(node.nodeName.Contains("Hip"))
        {
            ModelDataRegistry.modelStateMap[uuid].hip = node;
        }

        ModelDataRegistry.modelNodeMap[uuid].Add(node);

        foreach (Node child in assimpNode.children)
        {
            AddNodesForModel(uuid, child, node, out seldebex.Node childNode);
        }

        // The node is returned only after all descendants are built, so the node-created event
        // fires for children before parents.
        generatedNode = node;
        GlobalModelLoaderEvents.OnNodeCreatedEvent?.Invoke(uuid, node, assimpNode);
    }
}
