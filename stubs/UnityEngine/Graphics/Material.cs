// Stand-in for the Unity engine (UnityEngine.Material, Shader, MaterialPropertyBlock, ComputeShader): data holders that keep property values by name; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum MaterialGlobalIlluminationFlags
    {
        None = 0,
        RealtimeEmissive = 1,
        BakedEmissive = 2,
        EmissiveIsBlack = 4,
        AnyEmissive = 3
    }

    internal sealed class PropertyStore : Dictionary<string, object>
    {
        public PropertyStore()
        {
        }

        public PropertyStore(IDictionary<string, object> other) : base(other)
        {
        }

        internal bool IsEmpty => Count == 0;

        internal bool Has(string name) => name != null && ContainsKey(name);

        internal void CopyFrom(PropertyStore other)
        {
            Clear();
            foreach (KeyValuePair<string, object> p in other)
            {
                this[p.Key] = p.Value;
            }
        }

        internal float GetFloat(string name)
        {
            if (name != null && TryGetValue(name, out object v))
            {
                if (v is float f)
                {
                    return f;
                }
                if (v is int i)
                {
                    return i;
                }
            }
            return 0f;
        }

        internal int GetInt(string name)
        {
            if (name != null && TryGetValue(name, out object v))
            {
                if (v is int i)
                {
                    return i;
                }
                if (v is float f)
                {
                    return (int)f;
                }
            }
            return 0;
        }

        internal void SetFloat(string name, float value) => this[name] = value;

        internal void SetInt(string name, int value) => this[name] = value;

        internal void SetVector(string name, Vector4 value) => this[name] = value;

        internal void SetTexture(string name, Texture value) => this[name] = value;

        internal void SetMatrix(string name, Matrix4x4 value) => this[name] = value;

        internal Vector4 GetVector(string name) => name != null && TryGetValue(name, out object v) && v is Vector4 vec ? vec : Vector4.zero;

        internal Texture GetTexture(string name) => name != null && TryGetValue(name, out object v) ? v as Texture : null;

        internal bool TryGetMatrix(string name, out Matrix4x4 m)
        {
            if (name != null && TryGetValue(name, out object v) && v is Matrix4x4 mm)
            {
                m = mm;
                return true;
            }
            m = Matrix4x4.identity;
            return false;
        }

        internal IEnumerable<string> TextureNames
        {
            get
            {
                foreach (KeyValuePair<string, object> p in this)
                {
                    if (p.Value is Texture)
                    {
                        yield return p.Key;
                    }
                }
            }
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        private static readonly List<string> s_IdNames = new List<string>();
        private static readonly HashSet<string> s_GlobalKeywords = new HashSet<string>();
        private static readonly PropertyStore s_Globals = new PropertyStore();

        private static readonly string[] s_Common =
        {
            "_Color", "_MainTex", "_EmissionColor", "_SurfaceType", "_BlendMode", "_AlphaCutoff", "_AlphaCutoffEnable",
            "_DoubleSidedEnable", "_ZWrite", "_SrcBlend", "_DstBlend", "_AlphaSrcBlend", "_AlphaDstBlend", "_CullMode",
            "_CullModeForward", "_ZTestTransparent", "_TransparentSortPriority", "_EmissiveColor", "_EmissiveColorMap",
            "_UseEmissiveIntensity", "_EmissiveIntensity", "_EmissiveExposureWeight", "_AlphaToMask"
        };

        private static readonly string[] s_Lit =
        {
            "_BaseColor", "_BaseColorMap", "_Metallic", "_Smoothness", "_MaskMap", "_NormalMap", "_NormalScale",
            "_NormalMapOS", "_BentNormalMap", "_HeightMap", "_DisplacementMode", "_HeightAmplitude", "_HeightCenter",
            "_SpecularColor", "_SpecularColorMap", "_SpecularOcclusionMode", "_AORemapMin", "_AORemapMax",
            "_SmoothnessRemapMin", "_SmoothnessRemapMax", "_MetallicRemapMin", "_MetallicRemapMax", "_MaterialID",
            "_DetailMap", "_Anisotropy", "_AnisotropyMap", "_CoatMask", "_CoatMaskMap", "_EnergyConservingSpecularColor",
            "_TransmissionEnable", "_ReceivesSSR", "_EnableGeometricSpecularAA", "_UVBase", "_TexWorldScale"
        };

        private static readonly string[] s_Unlit = { "_UnlitColor", "_UnlitColorMap" };

        private readonly HashSet<string> m_Properties = new HashSet<string>();
        private readonly Dictionary<string, float> m_DefaultFloats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector4> m_DefaultVectors = new Dictionary<string, Vector4>();

        private Shader(string shaderName)
        {
            name = shaderName;
            string lower = shaderName.ToLowerInvariant();
            bool lit = lower.EndsWith("/lit") || lower == "standard" || lower.EndsWith("layeredlit") || lower.EndsWith("/simple lit");
            bool unlit = lower.EndsWith("/unlit");
            if (lit || unlit)
            {
                m_Properties.UnionWith(s_Common);
                m_DefaultVectors["_Color"] = Color.white;
                m_DefaultVectors["_EmissiveColor"] = Color.black;
                m_DefaultVectors["_EmissionColor"] = Color.black;
                m_DefaultFloats["_ZWrite"] = 1f;
                m_DefaultFloats["_SrcBlend"] = 1f;
                m_DefaultFloats["_CullMode"] = 2f;
                m_DefaultFloats["_CullModeForward"] = 2f;
                m_DefaultFloats["_AlphaCutoff"] = 0.5f;
                m_DefaultFloats["_EmissiveIntensity"] = 1f;
            }
            if (lit)
            {
                m_Properties.UnionWith(s_Lit);
                mainColorProperty = "_BaseColor";
                mainTextureProperty = "_BaseColorMap";
                m_DefaultVectors["_BaseColor"] = Color.white;
                m_DefaultVectors["_SpecularColor"] = Color.white;
                m_DefaultFloats["_Smoothness"] = 0.5f;
                m_DefaultFloats["_NormalScale"] = 1f;
                m_DefaultFloats["_MaterialID"] = 1f;
                m_DefaultFloats["_AORemapMax"] = 1f;
                m_DefaultFloats["_SmoothnessRemapMax"] = 1f;
                m_DefaultFloats["_MetallicRemapMax"] = 1f;
                m_DefaultFloats["_TexWorldScale"] = 1f;
                m_DefaultFloats["_ReceivesSSR"] = 1f;
            }
            else if (unlit)
            {
                m_Properties.UnionWith(s_Unlit);
                mainColorProperty = "_UnlitColor";
                mainTextureProperty = "_UnlitColorMap";
                m_DefaultVectors["_UnlitColor"] = Color.white;
            }
        }

        internal string mainColorProperty { get; } = "_Color";
        internal string mainTextureProperty { get; } = "_MainTex";

        public bool isSupported => true;
        public int renderQueue => 2000;
        public int maximumLOD { get; set; } = -1;
        public static int globalMaximumLOD { get; set; } = int.MaxValue;

        internal bool Declares(string propertyName) => propertyName != null && m_Properties.Contains(propertyName);

        internal void ApplyDefaults(PropertyStore store)
        {
            foreach (KeyValuePair<string, float> p in m_DefaultFloats)
            {
                if (!store.Has(p.Key))
                {
                    store.SetFloat(p.Key, p.Value);
                }
            }
            foreach (KeyValuePair<string, Vector4> p in m_DefaultVectors)
            {
                if (!store.Has(p.Key))
                {
                    store.SetVector(p.Key, p.Value);
                }
            }
        }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            lock (s_Shaders)
            {
                if (!s_Shaders.TryGetValue(name, out Shader shader) || shader == null)
                {
                    shader = new Shader(name);
                    s_Shaders[name] = shader;
                }
                return shader;
            }
        }

        public static int PropertyToID(string name)
        {
            lock (s_Ids)
            {
                if (!s_Ids.TryGetValue(name ?? "", out int id))
                {
                    id = s_IdNames.Count + 1;
                    s_Ids[name ?? ""] = id;
                    s_IdNames.Add(name ?? "");
                }
                return id;
            }
        }

        internal static string IdToName(int id)
        {
            lock (s_Ids)
            {
                return id >= 1 && id <= s_IdNames.Count ? s_IdNames[id - 1] : "";
            }
        }

        public static void EnableKeyword(string keyword) => s_GlobalKeywords.Add(keyword);
        public static void DisableKeyword(string keyword) => s_GlobalKeywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => s_GlobalKeywords.Contains(keyword);
        public static void SetGlobalFloat(string name, float value) => s_Globals.SetFloat(name, value);
        public static void SetGlobalFloat(int nameID, float value) => s_Globals.SetFloat(IdToName(nameID), value);
        public static void SetGlobalInt(string name, int value) => s_Globals.SetInt(name, value);
        public static void SetGlobalColor(string name, Color value) => s_Globals.SetVector(name, value);
        public static void SetGlobalColor(int nameID, Color value) => s_Globals.SetVector(IdToName(nameID), value);
        public static void SetGlobalVector(string name, Vector4 value) => s_Globals.SetVector(name, value);
        public static void SetGlobalVector(int nameID, Vector4 value) => s_Globals.SetVector(IdToName(nameID), value);
        public static void SetGlobalTexture(string name, Texture value) => s_Globals.SetTexture(name, value);
        public static void SetGlobalTexture(int nameID, Texture value) => s_Globals.SetTexture(IdToName(nameID), value);
        public static float GetGlobalFloat(string name) => s_Globals.GetFloat(name);
        public static int GetGlobalInt(string name) => s_Globals.GetInt(name);
        public static Color GetGlobalColor(string name) => s_Globals.GetVector(name);
        public static Vector4 GetGlobalVector(string name) => s_Globals.GetVector(name);
        public static Texture GetGlobalTexture(string name) => s_Globals.GetTexture(name);
    }

    public class Material : Object
    {
        private readonly PropertyStore m_Props = new PropertyStore();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();
        private readonly Dictionary<string, string> m_Tags = new Dictionary<string, string>();
        private readonly HashSet<string> m_DisabledPasses = new HashSet<string>();
        private Shader m_Shader;
        private int m_RenderQueue = -1;
        internal Renderer m_OwnerRenderer;

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = "";
            shader?.ApplyDefaults(m_Props);
        }

        public Material(Material source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            name = source.name;
            m_Shader = source.m_Shader;
            m_RenderQueue = source.m_RenderQueue;
            m_Props.CopyFrom(source.m_Props);
            m_Keywords.UnionWith(source.m_Keywords);
            foreach (KeyValuePair<string, string> t in source.m_Tags)
            {
                m_Tags[t.Key] = t.Value;
            }
            m_DisabledPasses.UnionWith(source.m_DisabledPasses);
            enableInstancing = source.enableInstancing;
            globalIlluminationFlags = source.globalIlluminationFlags;
            doubleSidedGI = source.doubleSidedGI;
        }

        public Shader shader
        {
            get => m_Shader;
            set
            {
                m_Shader = value;
                value?.ApplyDefaults(m_Props);
            }
        }

        private string ColorName => m_Shader != null ? m_Shader.mainColorProperty : "_Color";
        private string TextureName => m_Shader != null ? m_Shader.mainTextureProperty : "_MainTex";

        public Color color
        {
            get => GetColor(ColorName);
            set => SetColor(ColorName, value);
        }

        public Texture mainTexture
        {
            get => GetTexture(TextureName);
            set => SetTexture(TextureName, value);
        }

        public Vector2 mainTextureOffset
        {
            get => GetTextureOffset(TextureName);
            set => SetTextureOffset(TextureName, value);
        }

        public Vector2 mainTextureScale
        {
            get => GetTextureScale(TextureName);
            set => SetTextureScale(TextureName, value);
        }

        public int renderQueue
        {
            get => m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : 2000);
            set => m_RenderQueue = value;
        }

        public bool enableInstancing { get; set; }
        public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; } = MaterialGlobalIlluminationFlags.EmissiveIsBlack;
        public bool doubleSidedGI { get; set; }
        public int passCount => 1;

        public string[] shaderKeywords
        {
            get => new List<string>(m_Keywords).ToArray();
            set
            {
                m_Keywords.Clear();
                if (value != null)
                {
                    foreach (string k in value)
                    {
                        if (!string.IsNullOrEmpty(k))
                        {
                            m_Keywords.Add(k);
                        }
                    }
                }
            }
        }

        public bool HasProperty(string name) => (m_Shader != null && m_Shader.Declares(name)) || (name != null && m_Props.Has(name));
        public bool HasProperty(int nameID) => HasProperty(Shader.IdToName(nameID));
        public bool HasFloat(string name) => HasProperty(name);
        public bool HasColor(string name) => HasProperty(name);
        public bool HasTexture(string name) => HasProperty(name);
        public bool HasVector(string name) => HasProperty(name);
        public bool HasInt(string name) => HasProperty(name);

        public void SetFloat(string name, float value) => m_Props.SetFloat(name, value);
        public void SetFloat(int nameID, float value) => SetFloat(Shader.IdToName(nameID), value);
        public float GetFloat(string name) => m_Props.GetFloat(name);
        public float GetFloat(int nameID) => GetFloat(Shader.IdToName(nameID));
        public void SetInt(string name, int value) => m_Props.SetFloat(name, value);
        public void SetInt(int nameID, int value) => SetInt(Shader.IdToName(nameID), value);
        public int GetInt(string name) => (int)m_Props.GetFloat(name);
        public int GetInt(int nameID) => GetInt(Shader.IdToName(nameID));
        public void SetInteger(string name, int value) => m_Props.SetInt(name, value);
        public void SetInteger(int nameID, int value) => SetInteger(Shader.IdToName(nameID), value);
        public int GetInteger(string name) => m_Props.GetInt(name);
        public int GetInteger(int nameID) => GetInteger(Shader.IdToName(nameID));
        public void SetColor(string name, Color value) => m_Props.SetVector(name, value);
        public void SetColor(int nameID, Color value) => SetColor(Shader.IdToName(nameID), value);
        public Color GetColor(string name) => m_Props.GetVector(name);
        public Color GetColor(int nameID) => GetColor(Shader.IdToName(nameID));
        public void SetVector(string name, Vector4 value) => m_Props.SetVector(name, value);
        public void SetVector(int nameID, Vector4 value) => SetVector(Shader.IdToName(nameID), value);
        public Vector4 GetVector(string name) => m_Props.GetVector(name);
        public Vector4 GetVector(int nameID) => GetVector(Shader.IdToName(nameID));
        public void SetMatrix(string name, Matrix4x4 value) => m_Props.SetMatrix(name, value);
        public Matrix4x4 GetMatrix(string name) => m_Props.TryGetMatrix(name, out Matrix4x4 m) ? m : Matrix4x4.identity;
        public void SetTexture(string name, Texture value) => m_Props.SetTexture(name, value);
        public void SetTexture(int nameID, Texture value) => SetTexture(Shader.IdToName(nameID), value);
        public Texture GetTexture(string name) => m_Props.GetTexture(name);
        public Texture GetTexture(int nameID) => GetTexture(Shader.IdToName(nameID));

        public void SetTextureOffset(string name, Vector2 value)
        {
            Vector4 st = GetST(name);
            m_Props.SetVector(name + "_ST", new Vector4(st.x, st.y, value.x, value.y));
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            Vector4 st = GetST(name);
            m_Props.SetVector(name + "_ST", new Vector4(value.x, value.y, st.z, st.w));
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector4 st = GetST(name);
            return new Vector2(st.z, st.w);
        }

        public Vector2 GetTextureScale(string name)
        {
            Vector4 st = GetST(name);
            return new Vector2(st.x, st.y);
        }

        private Vector4 GetST(string name) => m_Props.Has(name + "_ST") ? m_Props.GetVector(name + "_ST") : new Vector4(1f, 1f, 0f, 0f);

        public string[] GetTexturePropertyNames() => new List<string>(m_Props.TextureNames).ToArray();

        public void EnableKeyword(string keyword)
        {
            if (!string.IsNullOrEmpty(keyword))
            {
                m_Keywords.Add(keyword);
            }
        }

        public void DisableKeyword(string keyword)
        {
            if (keyword != null)
            {
                m_Keywords.Remove(keyword);
            }
        }

        public bool IsKeywordEnabled(string keyword) => keyword != null && m_Keywords.Contains(keyword);

        public void SetOverrideTag(string tag, string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                m_Tags.Remove(tag);
            }
            else
            {
                m_Tags[tag] = val;
            }
        }

        public string GetTag(string tag, bool searchFallbacks) => GetTag(tag, searchFallbacks, "");

        public string GetTag(string tag, bool searchFallbacks, string defaultValue) => m_Tags.TryGetValue(tag, out string v) ? v : defaultValue;

        public void SetShaderPassEnabled(string passName, bool enabled)
        {
            if (enabled)
            {
                m_DisabledPasses.Remove(passName);
            }
            else
            {
                m_DisabledPasses.Add(passName);
            }
        }

        public bool GetShaderPassEnabled(string passName) => !m_DisabledPasses.Contains(passName);

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null)
            {
                return;
            }
            m_Props.CopyFrom(mat.m_Props);
            m_Keywords.Clear();
            m_Keywords.UnionWith(mat.m_Keywords);
        }
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly PropertyStore m_Props = new PropertyStore();

        public bool isEmpty => m_Props.IsEmpty;

        public void Clear() => m_Props.Clear();

        internal void CopyFrom(MaterialPropertyBlock other) => m_Props.CopyFrom(other.m_Props);

        public bool HasProperty(string name) => m_Props.Has(name);
        public void SetFloat(string name, float value) => m_Props.SetFloat(name, value);
        public void SetFloat(int nameID, float value) => SetFloat(Shader.IdToName(nameID), value);
        public float GetFloat(string name) => m_Props.GetFloat(name);
        public float GetFloat(int nameID) => GetFloat(Shader.IdToName(nameID));
        public void SetInt(string name, int value) => m_Props.SetFloat(name, value);
        public int GetInt(string name) => (int)m_Props.GetFloat(name);
        public void SetColor(string name, Color value) => m_Props.SetVector(name, value);
        public void SetColor(int nameID, Color value) => SetColor(Shader.IdToName(nameID), value);
        public Color GetColor(string name) => m_Props.GetVector(name);
        public Color GetColor(int nameID) => GetColor(Shader.IdToName(nameID));
        public void SetVector(string name, Vector4 value) => m_Props.SetVector(name, value);
        public void SetVector(int nameID, Vector4 value) => SetVector(Shader.IdToName(nameID), value);
        public Vector4 GetVector(string name) => m_Props.GetVector(name);
        public Vector4 GetVector(int nameID) => GetVector(Shader.IdToName(nameID));
        public void SetTexture(string name, Texture value) => m_Props.SetTexture(name, value);
        public void SetTexture(int nameID, Texture value) => SetTexture(Shader.IdToName(nameID), value);
        public Texture GetTexture(string name) => m_Props.GetTexture(name);
        public Texture GetTexture(int nameID) => GetTexture(Shader.IdToName(nameID));
    }

    public sealed class ComputeShader : Object
    {
        private readonly List<string> m_Kernels = new List<string>();
        private readonly PropertyStore m_Props = new PropertyStore();
        private readonly Dictionary<string, Texture> m_KernelTextures = new Dictionary<string, Texture>();

        public int FindKernel(string name)
        {
            int index = m_Kernels.IndexOf(name);
            if (index < 0)
            {
                m_Kernels.Add(name);
                index = m_Kernels.Count - 1;
            }
            return index;
        }

        public bool HasKernel(string name) => m_Kernels.Contains(name);

        public void SetTexture(int kernelIndex, string name, Texture texture) => m_KernelTextures[kernelIndex + ":" + name] = texture;
        public void SetBool(string name, bool val) => m_Props.SetInt(name, val ? 1 : 0);
        public void SetInt(string name, int val) => m_Props.SetInt(name, val);
        public void SetFloat(string name, float val) => m_Props.SetFloat(name, val);
        public void SetVector(string name, Vector4 val) => m_Props.SetVector(name, val);

        public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
        {
        }
    }
}
