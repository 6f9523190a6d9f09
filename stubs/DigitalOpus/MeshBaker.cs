// Stand-in for Mesh Baker (DigitalOpus.MB.Core): combines the source objects' meshes into one world-space mesh on a result object.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public class MB3_MeshCombiner
    {
        public GameObject resultSceneObject;
    }

    public class MB3_MeshBaker : MonoBehaviour
    {
        private readonly List<GameObject> objectsToCombine = new List<GameObject>();
        private MB3_MeshCombiner combiner;

        public MB3_MeshCombiner meshCombiner => combiner ?? (combiner = new MB3_MeshCombiner());

        public bool AddDeleteGameObjects(GameObject[] gos, GameObject[] deleteGOs, bool disableRendererInSource)
        {
            if (deleteGOs != null)
            {
                foreach (GameObject go in deleteGOs)
                {
                    objectsToCombine.Remove(go);
                }
            }
            if (gos != null)
            {
                foreach (GameObject go in gos)
                {
                    if (go == null || objectsToCombine.Contains(go))
                    {
                        continue;
                    }
                    objectsToCombine.Add(go);
                    if (disableRendererInSource)
                    {
                        Renderer renderer = go.GetComponent<Renderer>();
                        if (renderer != null)
                        {
                            renderer.enabled = false;
                        }
                    }
                }
            }
            return true;
        }

        public void Apply()
        {
            var vertices = new List<Vector3>();
            var normals = new List<Vector3>();
            var uvs = new List<Vector2>();
            var submeshes = new List<int[]>();
            var materials = new List<Material>();
            bool hasNormals = false;
            bool hasUVs = false;

            foreach (GameObject go in objectsToCombine)
            {
                if (go == null)
                {
                    continue;
                }
                Mesh mesh = null;
                Renderer renderer = null;
                MeshFilter filter = go.GetComponent<MeshFilter>();
                if (filter != null && filter.sharedMesh != null)
                {
                    mesh = filter.sharedMesh;
                    renderer = go.GetComponent<MeshRenderer>();
                }
                else
                {
                    SkinnedMeshRenderer skinned = go.GetComponent<SkinnedMeshRenderer>();
                    if (skinned != null)
                    {
                        mesh = skinned.sharedMesh;
                        renderer = skinned;
                    }
                }
                if (mesh == null)
                {
                    continue;
                }

                Matrix4x4 toWorld = go.transform.localToWorldMatrix;
                int baseIndex = vertices.Count;
                Vector3[] srcVertices = mesh.vertices;
                Vector3[] srcNormals = mesh.normals;
                Vector2[] srcUVs = mesh.uv;
                bool meshHasNormals = srcNormals != null && srcNormals.Length == srcVertices.Length;
                bool meshHasUVs = srcUVs != null && srcUVs.Length == srcVertices.Length;
                hasNormals |= meshHasNormals;
                hasUVs |= meshHasUVs;
                for (int i = 0; i < srcVertices.Length; i++)
                {
                    vertices.Add(toWorld.MultiplyPoint3x4(srcVertices[i]));
                    normals.Add(meshHasNormals ? toWorld.MultiplyVector(srcNormals[i]).normalized : Vector3.zero);
                    uvs.Add(meshHasUVs ? srcUVs[i] : Vector2.zero);
                }

                Material[] srcMaterials = renderer != null ? renderer.sharedMaterials : null;
                int subMeshCount = Mathf.Max(1, mesh.subMeshCount);
                for (int s = 0; s < subMeshCount; s++)
                {
                    int[] srcTriangles = mesh.subMeshCount > 0 ? mesh.GetTriangles(s) : mesh.triangles;
                    var triangles = new int[srcTriangles.Length];
                    for (int t = 0; t < srcTriangles.Length; t++)
                    {
                        triangles[t] = srcTriangles[t] + baseIndex;
                    }
                    submeshes.Add(triangles);
                    materials.Add(srcMaterials != null && srcMaterials.Length > 0 ? srcMaterials[Mathf.Min(s, srcMaterials.Length - 1)] : null);
                }
            }

            var combined = new Mesh();
            combined.name = name + "-mesh";
            if (vertices.Count > 65535)
            {
                combined.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            }
            combined.vertices = vertices.ToArray();
            if (hasNormals)
            {
                combined.normals = normals.ToArray();
            }
            if (hasUVs)
            {
                combined.uv = uvs.ToArray();
            }
            combined.subMeshCount = submeshes.Count;
            for (int s = 0; s < submeshes.Count; s++)
            {
                combined.SetTriangles(submeshes[s], s);
            }
            combined.RecalculateBounds();

            GameObject result = meshCombiner.resultSceneObject;
            if (result == null)
            {
                result = new GameObject(name + "-mesh");
                meshCombiner.resultSceneObject = result;
            }
            MeshFilter resultFilter = result.GetComponent<MeshFilter>();
            if (resultFilter == null)
            {
                resultFilter = result.AddComponent<MeshFilter>();
            }
            resultFilter.sharedMesh = combined;
            MeshRenderer resultRenderer = result.GetComponent<MeshRenderer>();
            if (resultRenderer == null)
            {
                resultRenderer = result.AddComponent<MeshRenderer>();
            }
            resultRenderer.sharedMaterials = materials.ToArray();
        }
    }
}
