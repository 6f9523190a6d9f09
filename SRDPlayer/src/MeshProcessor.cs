/*
 * Converts Assimp meshes into render descriptors attached to the nodes that reference them.
 * Process walks the node list NodeProcessor built for the model, so it must run after it. It gives
 * each node a new descriptor list and builds one descriptor per mesh index, so a mesh shared by
 * two nodes is converted twice. Each descriptor copies vertex data, indices and bind poses.
 * Skinned meshes also get bounds, merged into the model state, and a list of their bone nodes.
 */
using Assimp.Managed;
using System.Collections.Generic;
using System.Linq;
using Assimp;

public static class MeshProcessor
{
    public static void Process(ModelUUID uuid, Assimp.Managed.Mesh[] meshes, Assimp.Managed.Material[] materials)
    {
        foreach (Node node in ModelDataRegistry.modelNodeMap[uuid])
        {
            ModelDataRegistry.modelNodeRenderDescriptorMap[node] = new List<ModelRenderDescriptor>();
            foreach (uint meshIndex in node.meshIndices)
            {
                // The mesh index picks directly from the meshes array passed in.
                AddRenderDescriptorForNode(uuid, node, meshes[meshIndex]);
            }
        }
    }


    private static void AddRenderDescriptorForNode(ModelUUID uuid, Node node, Assimp.Managed.Mesh assimpMesh)
    {
        int posVertexCount = assimpMesh.vertices.Length;
        int positionIndiceCount = assimpMesh.indices.Length;
        int boneCount = assimpMesh.meshBones.Length;
        // These hold the running minimum and maximum per axis; starting at the infinities lets the
        // first vertex set both.
        float posMinX = float.PositiveInfinity, posMaxX = float.NegativeInfinity, posMinY = float.PositiveInfinity, posMaxY = float.NegativeInfinity, posMinZ = float.PositiveInfinity, posMaxZ = float.NegativeInfinity;

        ModelRenderDescriptor descriptor = new ModelRenderDescriptor
        {
            name = assimpMesh.name,
            positions = new UnityEngine.Vector3[posVertexCount],
            indices = new int[positionIndiceCount],
            uvs = new UnityEngine.Vector2[posVertexCount],
            normals = new UnityEngine.Vector3[posVertexCount],
            colors = new UnityEngine.Color[posVertexCount],
            boneweights = new UnityEngine.BoneWeight[posVertexCount],
            bindposes = new UnityEngine.Matrix4x4[boneCount],
            hasBones = assimpMesh.meshBones.Length != 0,
            materialIndex = (int)assimpMesh.materialIndex
        };

        // Every per-vertex array stays index-aligned with positions, so one index addresses all of
        // them alike.
        for (int i = 0; i < posVertexCount; i++)
        {
            Assimp.Managed.Vertex vertex = assimpMesh.vertices[i];
            // Up to four bone influences per vertex; bone ids arrive as floats and are truncated
            // to ints.
            UnityEngine.BoneWeight unityBoneWeight = new()
            {
                boneIndex0 = (int)vertex.boneIds.x,
                boneIndex1 = (int)vertex.boneIds.y,
                boneIndex2 = (int)vertex.boneIds.z,
                boneIndex3 = (int)vertex.boneIds.w,
                weight0 = vertex.boneWeights.x,
                weight1 = vertex.boneWeights.y,
                weight2 = vertex.boneWeights.z,
                weight3 = vertex.boneWeights.w,
            };

            descriptor.positions[i] = vertex.Position.ToUnityVector();
            descriptor.uvs[i] = vertex.TextureCoordinate.ToUnityVector();
            descriptor.normals[i] = vertex.Normal.ToUnityVector();
            descriptor.colors[i] = vertex.color.ToColor();
            descriptor.boneweights[i] = unityBoneWeight;

            posMinX = vertex.Position.x < posMinX ? vertex.Position.x : posMinX;
            posMaxX = vertex.Position.x > posMaxX ? vertex.Position.x : posMaxX;
            posMinY = vertex.Position.y < posMinY ? vertex.Position.y : posMinY;
            posMaxY = vertex.Position.y > posMaxY ? vertex.Position.y : posMaxY;
            posMinZ = vertex.Position.z < posMinZ ? vertex.Position.z : posMinZ;
            posMaxZ = vertex.Position.z > posMaxZ ? vertex.Position.z : posMaxZ;
        }

        for (int i = 0; i < positionIndiceCount; i++)
        {
            descriptor.indices[i] = (int)assimpMesh.indices[i];
        }

        for (int i = 0; i < boneCount; i++)
        {
            // Bind poses are kept in meshBones order.
            descriptor.bindposes[i] = assimpMesh.meshBones[i].mOffsetMatrix.ToUnityMatrix();
        }



        // Bounds are computed only for skinned meshes; other descriptors get no bounds here.
        if (descriptor.hasBones)
        {
            // The center is the midpoint on each axis, e.g. x from -1 to 3 gives center 1 and size
            // 4.
            UnityEngine.Vector3 center = new UnityEngine.Vector3((posMinX + posMaxX) / 2, (posMinY + posMaxY) / 2, (posMinZ + posMaxZ) / 2);

            if (uuid.Hip)
            {
                UnityEngine.Vector3 hipAdjust = uuid.Hip.localTransform.GetPosition();
                // Each axis moves down by the absolute hip offset: a hip y of 0.9 or -0.9 both
                // shift center.y by -0.9.
                center.x += (hipAdjust.x < 0 ? hipAdjust.x : -hipAdjust.x);
                center.y += (hipAdjust.y < 0 ? hipAdjust.y : -hipAdjust.y);
                center.z += (hipAdjust.z < 0 ? hipAdjust.z : -hipAdjust.z);
            }

            descriptor.bounds = new UnityEngine.Bounds
            {
                center = center,
                size = new UnityEngine.Vector3(posMaxX - posMinX, posMaxY - posMinY, posMaxZ - posMinZ)
            };

            // The model bounds start as a zero-size Bounds at the origin in StateProcessor, so the
            // encapsulated result also contains the origin.
            ModelDataRegistry.modelStateMap[uuid].bounds.Encapsulate(descriptor.bounds);
        }

        if (descriptor.hasBones)
        {
            // Matches bones to nodes by name, keeping the bone order. A bone with no node of that
            // name is dropped and a name shared by two nodes yields two entries, so the list lines
            // up with bindposes only when names match one to one.
            ModelDataRegistry.modelRenderDescriptorBoneMap[descriptor] = assimpMesh.meshBones.Join(ModelDataRegistry.modelNodeMap[uuid],
                i1 => i1.mName,
                i2 => i2.nodeName,
                (i1, i2) => i2).ToList();
        }

        ModelDataRegistry.modelNodeRenderDescriptorMap[node].Add(descriptor);
        // Fires only after the descriptor is in the node's list.
        GlobalModelLoaderEvents.OnRenderDescriptorCreatedEvent?.Invoke(uuid, descriptor, node, assimpMesh);
    }
}
