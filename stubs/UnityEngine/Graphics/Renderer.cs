// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, LineRenderer, SpriteRenderer, TextMesh, Skybox): data holders with Unity's material instancing and bounds from mesh and transform; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        private MaterialPropertyBlock m_PropertyBlock;
        private bool m_Enabled = true;
        private Bounds m_LocalBoundsOverride;
        private bool m_HasLocalBounds;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;

        internal Material[] MaterialSlots => m_Materials ?? (m_Materials = new Material[0]);

        public Material sharedMaterial
        {
            get => MaterialSlots.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (MaterialSlots.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])MaterialSlots.Clone();
            set => m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
        }

        public Material material
        {
            get
            {
                if (MaterialSlots.Length == 0)
                {
                    return null;
                }
                m_Materials[0] = Instance(m_Materials[0]);
                return m_Materials[0];
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                Material[] slots = MaterialSlots;
                for (int i = 0; i < slots.Length; i++)
                {
                    slots[i] = Instance(slots[i]);
                }
                return (Material[])slots.Clone();
            }
            set => sharedMaterials = value;
        }

        private Material Instance(Material shared)
        {
            if (shared == null || shared.m_OwnerRenderer == this)
            {
                return shared;
            }
            Material copy = new Material(shared) { name = shared.name + " (Instance)" };
            copy.m_OwnerRenderer = this;
            return copy;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
            {
                m_PropertyBlock = null;
                return;
            }
            m_PropertyBlock = new MaterialPropertyBlock();
            m_PropertyBlock.CopyFrom(properties);
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.Clear();
            if (m_PropertyBlock != null)
            {
                dest.CopyFrom(m_PropertyBlock);
            }
        }

        internal virtual Bounds MeshBounds => new Bounds();

        internal virtual Transform BoundsTransform => transform;

        public Bounds localBounds
        {
            get => m_HasLocalBounds ? m_LocalBoundsOverride : MeshBounds;
            set
            {
                m_LocalBoundsOverride = value;
                m_HasLocalBounds = true;
            }
        }

        public Bounds bounds
        {
            get
            {
                Transform t = BoundsTransform;
                Bounds local = localBounds;
                return t != null ? TransformBounds(local, t.localToWorldMatrix) : local;
            }
            set
            {
                Transform t = BoundsTransform;
                localBounds = t != null ? TransformBounds(value, t.worldToLocalMatrix) : value;
            }
        }

        internal static Bounds TransformBounds(Bounds b, Matrix4x4 m)
        {
            Vector3 center = m.MultiplyPoint3x4(b.center);
            Vector3 e = b.extents;
            Vector3 ext = new Vector3(
                Math.Abs(m.m00) * e.x + Math.Abs(m.m01) * e.y + Math.Abs(m.m02) * e.z,
                Math.Abs(m.m10) * e.x + Math.Abs(m.m11) * e.y + Math.Abs(m.m12) * e.z,
                Math.Abs(m.m20) * e.x + Math.Abs(m.m21) * e.y + Math.Abs(m.m22) * e.z);
            return new Bounds(center, ext * 2f);
        }
    }

    public class MeshRenderer : Renderer
    {
        internal override Bounds MeshBounds
        {
            get
            {
                MeshFilter filter = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
                return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds();
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] private Transform[] m_Bones = new Transform[0];

        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }

        public Transform[] bones
        {
            get => (Transform[])(m_Bones ?? new Transform[0]).Clone();
            set => m_Bones = value != null ? (Transform[])value.Clone() : new Transform[0];
        }

        internal override Bounds MeshBounds => sharedMesh != null ? sharedMesh.bounds : new Bounds();

        internal override Transform BoundsTransform => rootBone != null ? rootBone : transform;

        public void BakeMesh(Mesh mesh) => BakeMesh(mesh, false);

        /// <summary>
        /// Only bone skinning is applied in this stub's bake and blend shape weights play no part,
        /// unlike Unity, whose baked mesh includes them.
        /// </summary>
        public void BakeMesh(Mesh mesh, bool useScale)
        {
            if (mesh == null || sharedMesh == null)
            {
                return;
            }
            Mesh src = sharedMesh;
            Vector3[] v = src.vertices;
            Vector3[] n = src.normals;
            BoneWeight[] w = src.boneWeights;
            Matrix4x4[] bp = src.bindposes;
            Transform[] b = m_Bones ?? new Transform[0];
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            if (!useScale)
            {
                Vector3 s = transform.lossyScale;
                toLocal = Matrix4x4.Scale(s) * toLocal;
            }
            if (w.Length == v.Length && bp.Length > 0 && b.Length > 0)
            {
                Matrix4x4[] skin = new Matrix4x4[bp.Length];
                for (int i = 0; i < bp.Length; i++)
                {
                    Transform bone = i < b.Length ? b[i] : null;
                    skin[i] = bone != null ? toLocal * bone.localToWorldMatrix * bp[i] : Matrix4x4.identity;
                }
                for (int i = 0; i < v.Length; i++)
                {
                    BoneWeight bw = w[i];
                    Vector3 p = Vector3.zero;
                    Vector3 nn = Vector3.zero;
                    float total = 0f;
                    AddSkin(skin, bw.boneIndex0, bw.weight0, v[i], n.Length == v.Length ? n[i] : Vector3.zero, ref p, ref nn, ref total);
                    AddSkin(skin, bw.boneIndex1, bw.weight1, v[i], n.Length == v.Length ? n[i] : Vector3.zero, ref p, ref nn, ref total);
                    AddSkin(skin, bw.boneIndex2, bw.weight2, v[i], n.Length == v.Length ? n[i] : Vector3.zero, ref p, ref nn, ref total);
                    AddSkin(skin, bw.boneIndex3, bw.weight3, v[i], n.Length == v.Length ? n[i] : Vector3.zero, ref p, ref nn, ref total);
                    if (total > 0f)
                    {
                        v[i] = p / total;
                        if (n.Length == v.Length)
                        {
                            n[i] = nn.normalized;
                        }
                    }
                }
            }
            mesh.Clear();
            mesh.vertices = v;
            mesh.normals = n;
            mesh.tangents = src.tangents;
            mesh.colors = src.colors;
            mesh.uv = src.uv;
            mesh.uv2 = src.uv2;
            mesh.subMeshCount = src.subMeshCount;
            for (int s = 0; s < src.subMeshCount; s++)
            {
                mesh.SetIndices(src.GetIndices(s), src.GetTopology(s), s);
            }
            mesh.RecalculateBounds();
        }

        private static void AddSkin(Matrix4x4[] skin, int index, float weight, Vector3 v, Vector3 n, ref Vector3 p, ref Vector3 nn, ref float total)
        {
            if (weight <= 0f || index < 0 || index >= skin.Length)
            {
                return;
            }
            p += skin[index].MultiplyPoint3x4(v) * weight;
            nn += skin[index].MultiplyVector(n) * weight;
            total += weight;
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private bool m_Instanced;

        public Mesh sharedMesh
        {
            get => m_Mesh;
            set
            {
                m_Mesh = value;
                m_Instanced = false;
            }
        }

        public Mesh mesh
        {
            get
            {
                if (m_Mesh != null && !m_Instanced)
                {
                    m_Mesh = m_Mesh.Copy(m_Mesh.name + " Instance");
                    m_Instanced = true;
                }
                else if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    m_Instanced = true;
                }
                return m_Mesh;
            }
            set => sharedMesh = value;
        }
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get => m_Positions.Length;
            set => Array.Resize(ref m_Positions, Math.Max(0, value));
        }

        /// <summary>
        /// An index outside the position array is ignored silently in this stub, whereas Unity logs
        /// an error.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_Positions.Length)
            {
                m_Positions[index] = position;
            }
        }

        public Vector3 GetPosition(int index) => index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero;

        public void SetPositions(Vector3[] positions)
        {
            if (positions == null)
            {
                return;
            }
            int n = Math.Min(positions.Length, m_Positions.Length);
            Array.Copy(positions, m_Positions, n);
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, m_Positions.Length);
            Array.Copy(m_Positions, positions, n);
            return n;
        }

        /// <summary>
        /// The box covers the points alone, with no allowance for line width, unlike Unity, whose
        /// line bounds take the width in.
        /// </summary>
        internal override Bounds MeshBounds
        {
            get
            {
                if (m_Positions.Length == 0)
                {
                    return new Bounds();
                }
                Bounds b = new Bounds(m_Positions[0], Vector3.zero);
                foreach (Vector3 p in m_Positions)
                {
                    b.Encapsulate(p);
                }
                return b;
            }
        }

        internal override Transform BoundsTransform => useWorldSpace ? null : transform;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        internal override Bounds MeshBounds => sprite != null ? sprite.bounds : new Bounds();
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public Font font { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
    }

    public sealed class Skybox : Behaviour
    {
        public Material material { get; set; }
    }
}
