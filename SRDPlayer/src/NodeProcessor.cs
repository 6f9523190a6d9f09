/*
 * Mirrors the Assimp node hierarchy as Node objects, adds each to the model's flat node list in
 * pre-order, and stores the root in the model state, which must already exist. Node-created events
 * fire for children before their parent.
 */
using System.Collections.Generic;
using UnityEngine;
using Assimp.Managed;
using Assimp;

public static class NodeProcessor
{
    public static void Process(ModelUUID uuid, Assimp.Managed.Node rootNode)
    {
        ModelDataRegistry.modelNodeMap[uuid] = new List<Node>();
        AddNodesForModel(uuid, rootNode, null, out ModelDataRegistry.modelStateMap[uuid].rootNode);
    }

    private static void AddNodesForModel(ModelUUID uuid, Assimp.Managed.Node assimpNode, Node parent, out Node generatedNode)
    {
        Node node = new Node
        {
            nodeName = assimpNode.name,
            parent = parent,
            children = new List<Node>(),
            meshIndices = assimpNode.meshIndices,
            isBone = assimpNode.isBone,
            relativePath = assimpNode.relativePath,
            localTransform = assimpNode.localTransform.ToUnityMatrix()
        };

        if(parent != null)
        {
            parent.children.Add(node);
        }

        // Case-sensitive substring match. Each match overwrites the previous one, so the last
        // matching node in pre-order becomes the hip.
        if(node.nodeName.Contains("Hip"))
        {
            ModelDataRegistry.modelStateMap[uuid].hip = node;
        }

        ModelDataRegistry.modelNodeMap[uuid].Add(node);

        foreach (Assimp.Managed.Node child in assimpNode.children)
        {
            AddNodesForModel(uuid, child, node, out Node childNode);
        }

        generatedNode = node;
        GlobalModelLoaderEvents.OnNodeCreatedEvent?.Invoke(uuid, node, assimpNode);
    }
}
