// Stand-in for ProjectDawn Impostors (ProjectDawn.Impostor): the graph bake gives a billboard quad fitted to the source's bounds and a material holding blank atlas textures (nothing is rendered).
using System.Collections.Generic;
using UnityEngine;

namespace ProjectDawn.Impostor
{
    public class ImpostorGraph : ScriptableObject
    {
    }

    public class ImpostorBuildResult
    {
        public Mesh Mesh;
        public Material Material;
    }

    public class ImpostorBuilder : ScriptableObject
    {
        public ImpostorGraph Graph;

        private readonly Dictionary<string, GameObject> gameObjects = new Dictionary<string, GameObject>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetGameObject(string name, GameObject value)
        {
            gameObjects[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        private int GetInteger(string name, int fallback)
        {
            return integers.TryGetValue(name, out int value) ? value : fallback;
        }

        public ImpostorBuildResult Build()
        {
            gameObjects.TryGetValue("Source", out GameObject source);
            Bounds bounds = SourceBounds(source);
            Vector3 origin = source != null ? source.transform.position : Vector3.zero;
            Vector3 offset = bounds.center - origin;
            Vector3 size3 = bounds.size;
            float size = Mathf.Max(size3.x, Mathf.Max(size3.y, size3.z));
            float half = size * 0.5f;

            var mesh = new Mesh();
            mesh.name = (source != null ? source.name : "Impostor") + "_Impostor";
            mesh.vertices = new[]
            {
                new Vector3(offset.x - half, offset.y - half, offset.z),
                new Vector3(offset.x + half, offset.y - half, offset.z),
                new Vector3(offset.x - half, offset.y + half, offset.z),
                new Vector3(offset.x + half, offset.y + half, offset.z)
            };
            mesh.normals = new[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back };
            mesh.uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
            mesh.triangles = new[] { 0, 2, 1, 2, 3, 1 };
            mesh.RecalculateBounds();

            int frames = GetInteger("Frames", 12);
            int resolution = Mathf.Max(1, GetInteger("Resolution", 1024));
            int resolution2 = Mathf.Max(1, GetInteger("Resolution2", resolution));
            var material = new Material(Shader.Find("ProjectDawn/Impostor"));
            material.name = mesh.name;
            material.SetTexture("BaseAlpha", new Texture2D(resolution, resolution, TextureFormat.RGBA32, false));
            material.SetTexture("NormalDepth", new Texture2D(resolution2, resolution2, TextureFormat.RGBA32, false, true));
            material.SetFloat("_ImpostorSize", size);
            material.SetVector("_ImpostorOffset", new Vector4(offset.x, offset.y, offset.z, 0f));
            material.SetFloat("_ImpostorFrames", frames);
            material.SetFloat("_Smoothness", 0.5f);
            material.SetFloat("_Metallic", 0f);
            material.SetFloat("_Alpha_Clip_Treshold", 0.5f);
            return new ImpostorBuildResult { Mesh = mesh, Material = material };
        }

        private static Bounds SourceBounds(GameObject source)
        {
            var bounds = new Bounds();
            bool any = false;
            if (source == null)
            {
                return bounds;
            }
            foreach (MeshFilter filter in source.GetComponentsInChildren<MeshFilter>())
            {
                Encapsulate(ref bounds, ref any, filter.sharedMesh, filter.transform);
            }
            foreach (SkinnedMeshRenderer skinned in source.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                Encapsulate(ref bounds, ref any, skinned.sharedMesh, skinned.transform);
            }
            if (!any)
            {
                bounds.center = source.transform.position;
            }
            return bounds;
        }

        private static void Encapsulate(ref Bounds bounds, ref bool any, Mesh mesh, Transform transform)
        {
            if (mesh == null)
            {
                return;
            }
            Matrix4x4 toWorld = transform.localToWorldMatrix;
            foreach (Vector3 vertex in mesh.vertices)
            {
                Vector3 world = toWorld.MultiplyPoint3x4(vertex);
                if (any)
                {
                    bounds.Encapsulate(world);
                }
                else
                {
                    bounds = new Bounds(world, Vector3.zero);
                    any = true;
                }
            }
        }
    }
}
