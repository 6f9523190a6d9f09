// Stand-in for the Unity engine (UnityEngine.Mesh, BoneWeight, CombineInstance): mesh data with real bounds, normals, tangents and combining.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    [Serializable]
    public struct BoneWeight
    {
        [SerializeField] private float m_Weight0;
        [SerializeField] private float m_Weight1;
        [SerializeField] private float m_Weight2;
        [SerializeField] private float m_Weight3;
        [SerializeField] private int m_BoneIndex0;
        [SerializeField] private int m_BoneIndex1;
        [SerializeField] private int m_BoneIndex2;
        [SerializeField] private int m_BoneIndex3;

        public float weight0 { get => m_Weight0; set => m_Weight0 = value; }
        public float weight1 { get => m_Weight1; set => m_Weight1 = value; }
        public float weight2 { get => m_Weight2; set => m_Weight2 = value; }
        public float weight3 { get => m_Weight3; set => m_Weight3 = value; }
        public int boneIndex0 { get => m_BoneIndex0; set => m_BoneIndex0 = value; }
        public int boneIndex1 { get => m_BoneIndex1; set => m_BoneIndex1 = value; }
        public int boneIndex2 { get => m_BoneIndex2; set => m_BoneIndex2 = value; }
        public int boneIndex3 { get => m_BoneIndex3; set => m_BoneIndex3 = value; }
    }

    /// <summary>
    /// Unity's CombineInstance also has lightmapScaleOffset and realtimeLightmapScaleOffset. This
    /// stub has only the mesh, the submesh index and the transform, so no lightmap offset is ever
    /// set or applied when meshes are combined here.
    /// </summary>
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Color[] m_Colors = new Color[0];
        private readonly Vector4[][] m_UVs = new Vector4[8][];
        private BoneWeight[] m_BoneWeights = new BoneWeight[0];
        private Matrix4x4[] m_Bindposes = new Matrix4x4[0];
        private readonly List<int[]> m_SubMeshes = new List<int[]>();
        private readonly List<MeshTopology> m_Topologies = new List<MeshTopology>();
        private Bounds m_Bounds;

        public Mesh()
        {
            name = "";
            for (int i = 0; i < 8; i++)
            {
                m_UVs[i] = new Vector4[0];
            }
        }

        public IndexFormat indexFormat { get; set; } = IndexFormat.UInt16;
        public int vertexCount => m_Vertices.Length;

        public Bounds bounds
        {
            get => m_Bounds;
            set => m_Bounds = value;
        }

        public int subMeshCount
        {
            get => m_SubMeshes.Count;
            set
            {
                while (m_SubMeshes.Count < value)
                {
                    m_SubMeshes.Add(new int[0]);
                    m_Topologies.Add(MeshTopology.Triangles);
                }
                if (value < m_SubMeshes.Count)
                {
                    m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value);
                    m_Topologies.RemoveRange(value, m_Topologies.Count - value);
                }
            }
        }

        public Vector3[] vertices
        {
            get => (Vector3[])m_Vertices.Clone();
            set
            {
                m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
                TrimChannels();
                RecalculateBounds();
            }
        }

        public Vector3[] normals
        {
            get => (Vector3[])m_Normals.Clone();
            set => m_Normals = Channel(value, "normals");
        }

        public Vector4[] tangents
        {
            get => (Vector4[])m_Tangents.Clone();
            set => m_Tangents = Channel(value, "tangents");
        }

        public Color[] colors
        {
            get => (Color[])m_Colors.Clone();
            set => m_Colors = Channel(value, "colors");
        }

        public Vector2[] uv { get => GetUV2(0); set => SetUV2(0, value); }
        public Vector2[] uv2 { get => GetUV2(1); set => SetUV2(1, value); }
        public Vector2[] uv3 { get => GetUV2(2); set => SetUV2(2, value); }
        public Vector2[] uv4 { get => GetUV2(3); set => SetUV2(3, value); }
        public Vector2[] uv5 { get => GetUV2(4); set => SetUV2(4, value); }
        public Vector2[] uv6 { get => GetUV2(5); set => SetUV2(5, value); }
        public Vector2[] uv7 { get => GetUV2(6); set => SetUV2(6, value); }
        public Vector2[] uv8 { get => GetUV2(7); set => SetUV2(7, value); }

        public BoneWeight[] boneWeights
        {
            get => (BoneWeight[])m_BoneWeights.Clone();
            set => m_BoneWeights = Channel(value, "boneWeights");
        }

        public Matrix4x4[] bindposes
        {
            get => (Matrix4x4[])m_Bindposes.Clone();
            set => m_Bindposes = value != null ? (Matrix4x4[])value.Clone() : new Matrix4x4[0];
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                for (int i = 0; i < m_SubMeshes.Count; i++)
                {
                    if (m_Topologies[i] == MeshTopology.Triangles)
                    {
                        all.AddRange(m_SubMeshes[i]);
                    }
                }
                return all.ToArray();
            }
            set
            {
                int[] indices = value ?? new int[0];
                if (!CheckIndices(indices, 3))
                {
                    return;
                }
                m_SubMeshes.Clear();
                m_Topologies.Clear();
                m_SubMeshes.Add((int[])indices.Clone());
                m_Topologies.Add(MeshTopology.Triangles);
                RecalculateBounds();
            }
        }

        private T[] Channel<T>(T[] value, string channel)
        {
            if (value == null || value.Length == 0)
            {
                return new T[0];
            }
            if (value.Length != m_Vertices.Length)
            {
                Debug.LogError("Mesh." + channel + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return ChannelOf<T>(channel);
            }
            return (T[])value.Clone();
        }

        private T[] ChannelOf<T>(string channel)
        {
            switch (channel)
            {
                case "normals": return (T[])(object)m_Normals;
                case "tangents": return (T[])(object)m_Tangents;
                case "colors": return (T[])(object)m_Colors;
                case "boneWeights": return (T[])(object)m_BoneWeights;
                default: return new T[0];
            }
        }

        private void TrimChannels()
        {
            int n = m_Vertices.Length;
            if (m_Normals.Length != 0 && m_Normals.Length != n)
            {
                Array.Resize(ref m_Normals, n);
            }
            if (m_Tangents.Length != 0 && m_Tangents.Length != n)
            {
                Array.Resize(ref m_Tangents, n);
            }
            if (m_Colors.Length != 0 && m_Colors.Length != n)
            {
                Array.Resize(ref m_Colors, n);
            }
            if (m_BoneWeights.Length != 0 && m_BoneWeights.Length != n)
            {
                Array.Resize(ref m_BoneWeights, n);
            }
            for (int i = 0; i < 8; i++)
            {
                if (m_UVs[i].Length != 0 && m_UVs[i].Length != n)
                {
                    Array.Resize(ref m_UVs[i], n);
                }
            }
        }

        private bool CheckIndices(IList<int> indices, int multiple)
        {
            if (multiple > 1 && indices.Count % multiple != 0)
            {
                Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of " + multiple + ".");
                return false;
            }
            foreach (int i in indices)
            {
                if (i < 0 || i >= m_Vertices.Length)
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + indices.Count + ", VertexCount: " + m_Vertices.Length);
                    return false;
                }
            }
            return true;
        }

        private Vector2[] GetUV2(int channel)
        {
            Vector4[] src = m_UVs[channel];
            Vector2[] result = new Vector2[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                result[i] = new Vector2(src[i].x, src[i].y);
            }
            return result;
        }

        private void SetUV2(int channel, Vector2[] value)
        {
            Vector4[] v = null;
            if (value != null)
            {
                v = new Vector4[value.Length];
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] = value[i];
                }
            }
            SetUVChannel(channel, v);
        }

        private void SetUVChannel(int channel, Vector4[] value)
        {
            if (channel < 0 || channel > 7)
            {
                Debug.LogError("The uv index is invalid. Must be in the range 0 to 7.");
                return;
            }
            if (value == null || value.Length == 0)
            {
                m_UVs[channel] = new Vector4[0];
                return;
            }
            if (value.Length != m_Vertices.Length)
            {
                Debug.LogError("Mesh.uv is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return;
            }
            m_UVs[channel] = value;
        }

        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices?.ToArray();
        public void SetNormals(List<Vector3> inNormals) => normals = inNormals?.ToArray();
        public void SetTangents(List<Vector4> inTangents) => tangents = inTangents?.ToArray();
        public void SetColors(List<Color> inColors) => colors = inColors?.ToArray();

        public void SetUVs(int channel, List<Vector2> uvs) => SetUV2(channel, uvs?.ToArray());

        public void SetTriangles(int[] triangles, int submesh) => SetTriangles(triangles, submesh, true);

        public void SetTriangles(int[] triangles, int submesh, bool calculateBounds) => SetIndices(triangles, MeshTopology.Triangles, submesh, calculateBounds);

        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => SetIndices(indices, topology, submesh, true);

        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                if (submesh >= 0 && m_SubMeshes.Count == 0 && submesh == 0)
                {
                    subMeshCount = 1;
                }
                else
                {
                    Debug.LogError("Failed setting triangles. Submesh index is out of bounds.");
                    return;
                }
            }
            indices = indices ?? new int[0];
            int multiple = topology == MeshTopology.Triangles ? 3 : topology == MeshTopology.Quads ? 4 : topology == MeshTopology.Lines ? 2 : 1;
            if (!CheckIndices(indices, multiple))
            {
                return;
            }
            m_SubMeshes[submesh] = (int[])indices.Clone();
            m_Topologies[submesh] = topology;
            if (calculateBounds)
            {
                RecalculateBounds();
            }
        }

        public int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("Failed getting triangles. Submesh index is out of bounds.");
                return new int[0];
            }
            return m_Topologies[submesh] == MeshTopology.Triangles ? (int[])m_SubMeshes[submesh].Clone() : new int[0];
        }

        public int[] GetIndices(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
            {
                Debug.LogError("Failed getting indices. Submesh index is out of bounds.");
                return new int[0];
            }
            return (int[])m_SubMeshes[submesh].Clone();
        }

        public MeshTopology GetTopology(int submesh) => m_Topologies[submesh];

        public void Clear() => Clear(true);

        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            m_Colors = new Color[0];
            m_BoneWeights = new BoneWeight[0];
            for (int i = 0; i < 8; i++)
            {
                m_UVs[i] = new Vector4[0];
            }
            m_SubMeshes.Clear();
            m_Topologies.Clear();
            m_Bounds = new Bounds();
        }

        internal Mesh Copy(string newName)
        {
            Mesh copy = new Mesh { name = newName, indexFormat = indexFormat };
            copy.m_Vertices = (Vector3[])m_Vertices.Clone();
            copy.m_Normals = (Vector3[])m_Normals.Clone();
            copy.m_Tangents = (Vector4[])m_Tangents.Clone();
            copy.m_Colors = (Color[])m_Colors.Clone();
            for (int i = 0; i < 8; i++)
            {
                copy.m_UVs[i] = (Vector4[])m_UVs[i].Clone();
            }
            copy.m_BoneWeights = (BoneWeight[])m_BoneWeights.Clone();
            copy.m_Bindposes = (Matrix4x4[])m_Bindposes.Clone();
            foreach (int[] sub in m_SubMeshes)
            {
                copy.m_SubMeshes.Add((int[])sub.Clone());
            }
            copy.m_Topologies.AddRange(m_Topologies);
            copy.m_Bounds = m_Bounds;
            return copy;
        }

        public void MarkDynamic()
        {
        }

        /// <summary>
        /// In this stub the call does nothing and ignores markNoLongerReadable, so the mesh stays
        /// readable. In Unity, passing true frees the CPU-side copy of the data, and script access
        /// to vertices and the other channels then fails.
        /// </summary>
        public void UploadMeshData(bool markNoLongerReadable)
        {
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds();
                return;
            }
            Vector3 mn = m_Vertices[0];
            Vector3 mx = m_Vertices[0];
            for (int i = 1; i < m_Vertices.Length; i++)
            {
                mn = Vector3.Min(mn, m_Vertices[i]);
                mx = Vector3.Max(mx, m_Vertices[i]);
            }
            Bounds b = new Bounds();
            b.SetMinMax(mn, mx);
            m_Bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int s = 0; s < m_SubMeshes.Count; s++)
            {
                if (m_Topologies[s] != MeshTopology.Triangles)
                {
                    continue;
                }
                int[] t = m_SubMeshes[s];
                for (int i = 0; i + 2 < t.Length; i += 3)
                {
                    Vector3 a = m_Vertices[t[i]];
                    Vector3 b = m_Vertices[t[i + 1]];
                    Vector3 c = m_Vertices[t[i + 2]];
                    Vector3 face = Vector3.Cross(b - a, c - a);
                    n[t[i]] += face;
                    n[t[i + 1]] += face;
                    n[t[i + 2]] += face;
                }
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            m_Normals = n;
        }

        public void RecalculateTangents()
        {
            int count = m_Vertices.Length;
            Vector4[] uv0 = m_UVs[0];
            Vector3[] tan = new Vector3[count];
            Vector3[] bitan = new Vector3[count];
            if (uv0.Length == count)
            {
                for (int s = 0; s < m_SubMeshes.Count; s++)
                {
                    if (m_Topologies[s] != MeshTopology.Triangles)
                    {
                        continue;
                    }
                    int[] t = m_SubMeshes[s];
                    for (int i = 0; i + 2 < t.Length; i += 3)
                    {
                        int i0 = t[i], i1 = t[i + 1], i2 = t[i + 2];
                        Vector3 e1 = m_Vertices[i1] - m_Vertices[i0];
                        Vector3 e2 = m_Vertices[i2] - m_Vertices[i0];
                        float du1 = uv0[i1].x - uv0[i0].x, dv1 = uv0[i1].y - uv0[i0].y;
                        float du2 = uv0[i2].x - uv0[i0].x, dv2 = uv0[i2].y - uv0[i0].y;
                        float det = du1 * dv2 - du2 * dv1;
                        if (Math.Abs(det) < 1e-12f)
                        {
                            continue;
                        }
                        float r = 1f / det;
                        Vector3 sdir = (e1 * dv2 - e2 * dv1) * r;
                        Vector3 tdir = (e2 * du1 - e1 * du2) * r;
                        tan[i0] += sdir;
                        tan[i1] += sdir;
                        tan[i2] += sdir;
                        bitan[i0] += tdir;
                        bitan[i1] += tdir;
                        bitan[i2] += tdir;
                    }
                }
            }
            Vector4[] result = new Vector4[count];
            for (int i = 0; i < count; i++)
            {
                Vector3 n = m_Normals.Length == count ? m_Normals[i] : Vector3.up;
                Vector3 t = tan[i] - n * Vector3.Dot(n, tan[i]);
                if (t.sqrMagnitude < 1e-12f)
                {
                    t = Vector3.Cross(n, Math.Abs(n.x) < 0.9f ? Vector3.right : Vector3.up);
                }
                t.Normalize();
                float w = Vector3.Dot(Vector3.Cross(n, t), bitan[i]) < 0f ? -1f : 1f;
                result[i] = new Vector4(t.x, t.y, t.z, w);
            }
            m_Tangents = result;
        }

        public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true, true);

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) => CombineMeshes(combine, mergeSubMeshes, true);

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector4> tans = new List<Vector4>();
            List<Color> cols = new List<Color>();
            List<Vector4>[] uvs = new List<Vector4>[8];
            for (int i = 0; i < 8; i++)
            {
                uvs[i] = new List<Vector4>();
            }
            bool anyNormals = false, anyTangents = false, anyColors = false;
            bool[] anyUV = new bool[8];
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null)
                {
                    continue;
                }
                anyNormals |= ci.mesh.m_Normals.Length > 0;
                anyTangents |= ci.mesh.m_Tangents.Length > 0;
                anyColors |= ci.mesh.m_Colors.Length > 0;
                for (int i = 0; i < 8; i++)
                {
                    anyUV[i] |= ci.mesh.m_UVs[i].Length > 0;
                }
            }
            List<int> merged = new List<int>();
            List<int[]> subs = new List<int[]>();
            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                if (m == null)
                {
                    continue;
                }
                int baseIndex = verts.Count;
                Matrix4x4 mat = useMatrices ? ci.transform : Matrix4x4.identity;
                Matrix4x4 normalMat = mat.inverse.transpose;
                int n = m.m_Vertices.Length;
                for (int i = 0; i < n; i++)
                {
                    verts.Add(mat.MultiplyPoint3x4(m.m_Vertices[i]));
                    if (anyNormals)
                    {
                        norms.Add(m.m_Normals.Length == n ? normalMat.MultiplyVector(m.m_Normals[i]).normalized : Vector3.zero);
                    }
                    if (anyTangents)
                    {
                        if (m.m_Tangents.Length == n)
                        {
                            Vector3 t = mat.MultiplyVector(m.m_Tangents[i]).normalized;
                            tans.Add(new Vector4(t.x, t.y, t.z, m.m_Tangents[i].w));
                        }
                        else
                        {
                            tans.Add(Vector4.zero);
                        }
                    }
                    if (anyColors)
                    {
                        cols.Add(m.m_Colors.Length == n ? m.m_Colors[i] : Color.white);
                    }
                    for (int c = 0; c < 8; c++)
                    {
                        if (anyUV[c])
                        {
                            uvs[c].Add(m.m_UVs[c].Length == n ? m.m_UVs[c][i] : Vector4.zero);
                        }
                    }
                }
                int sub = ci.subMeshIndex;
                if (sub < 0 || sub >= m.m_SubMeshes.Count)
                {
                    continue;
                }
                int[] src = m.m_SubMeshes[sub];
                int[] shifted = new int[src.Length];
                for (int i = 0; i < src.Length; i++)
                {
                    shifted[i] = src[i] + baseIndex;
                }
                if (mergeSubMeshes)
                {
                    merged.AddRange(shifted);
                }
                else
                {
                    subs.Add(shifted);
                }
            }
            Clear();
            if (verts.Count > 65535)
            {
                indexFormat = IndexFormat.UInt32;
            }
            m_Vertices = verts.ToArray();
            m_Normals = norms.ToArray();
            m_Tangents = tans.ToArray();
            m_Colors = cols.ToArray();
            for (int c = 0; c < 8; c++)
            {
                m_UVs[c] = uvs[c].ToArray();
            }
            if (mergeSubMeshes)
            {
                m_SubMeshes.Add(merged.ToArray());
                m_Topologies.Add(MeshTopology.Triangles);
            }
            else
            {
                foreach (int[] s in subs)
                {
                    m_SubMeshes.Add(s);
                    m_Topologies.Add(MeshTopology.Triangles);
                }
            }
            RecalculateBounds();
        }
    }
}
