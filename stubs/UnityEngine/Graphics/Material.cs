// Stand-in for the Unity engine (UnityEngine.Material, Shader, MaterialPropertyBlock, ComputeShader): data holders that keep property values by name; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

        internal void SetFloat(string name, float value) => this[name] = value;

        internal void SetVector(string name, Vector4 value) => this[name] = value;

        internal void SetTexture(string name, Texture value) => this[name] = value;

        internal Vector4 GetVector(string name) => name != null && TryGetValue(name, out object v) && v is Vector4 vec ? vec : Vector4.zero;

        internal Texture GetTexture(string name) => name != null && TryGetValue(name, out object v) ? v as Texture : null;
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        private static readonly List<string> s_IdNames = new List<string>();

        // Properties that HDRP's Lit and Unlit shaders declare (HasProperty answers from them), with their defaults.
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
        private readonly Dictionary<string, Color> m_DefaultColors = new Dictionary<string, Color>();

        private Shader(string shaderName)
        {
            name = shaderName;
            string lower = shaderName.ToLowerInvariant();
            bool lit = lower.EndsWith("/lit") || lower.EndsWith("layeredlit") || lower == "standard";
            bool unlit = lower.EndsWith("/unlit");
            if (lit || unlit)
            {
                m_Properties.UnionWith(s_Common);
                m_DefaultColors["_Color"] = Color.white;
                m_DefaultColors["_EmissiveColor"] = Color.black;
                m_DefaultColors["_EmissionColor"] = Color.black;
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
                m_DefaultColors["_BaseColor"] = Color.white;
                m_DefaultColors["_SpecularColor"] = Color.white;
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
                m_DefaultColors["_UnlitColor"] = Color.white;
            }
        }

        internal string mainColorProperty { get; } = "_Color";
        internal string mainTextureProperty { get; } = "_MainTex";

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
            foreach (KeyValuePair<string, Color> p in m_DefaultColors)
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
                // Any non-empty name yields a shader, created on first request and then cached, so
                // this stub never returns null for an unknown shader name as Unity does.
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

        public int renderQueue
        {
            // An unset queue reads as 2000 whatever the shader is, whereas Unity reports the
            // shader's own render queue until one is set on the material.
            get => m_RenderQueue >= 0 ? m_RenderQueue : 2000;
            set => m_RenderQueue = value;
        }

        public bool HasProperty(string name) => (m_Shader != null && m_Shader.Declares(name)) || m_Props.Has(name);
        public bool HasProperty(int nameID) => HasProperty(Shader.IdToName(nameID));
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
        public Vector4 GetVector(string name) => m_Props.GetVector(name);
        public void SetTexture(string name, Texture value) => m_Props.SetTexture(name, value);
        public Texture GetTexture(string name) => m_Props.GetTexture(name);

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

        /// <summary>
        /// Only tags set through SetOverrideTag are seen here; searchFallbacks is ignored and the
        /// shader's own tags are never consulted, unlike Unity.
        /// </summary>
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

        public void SetFloat(string name, float value) => m_Props.SetFloat(name, value);
        public void SetFloat(int nameID, float value) => SetFloat(Shader.IdToName(nameID), value);
        public float GetFloat(string name) => m_Props.GetFloat(name);
        public float GetFloat(int nameID) => GetFloat(Shader.IdToName(nameID));
        public void SetColor(string name, Color value) => m_Props.SetVector(name, value);
        public void SetColor(int nameID, Color value) => SetColor(Shader.IdToName(nameID), value);
        public Color GetColor(string name) => m_Props.GetVector(name);
        public Color GetColor(int nameID) => GetColor(Shader.IdToName(nameID));
        public void SetVector(string name, Vector4 value) => m_Props.SetVector(name, value);
        public Vector4 GetVector(string name) => m_Props.GetVector(name);
        public void SetTexture(string name, Texture value) => m_Props.SetTexture(name, value);
        public Texture GetTexture(string name) => m_Props.GetTexture(name);
    }

    public sealed class ComputeShader : Object
    {
        private readonly List<string> m_Kernels = new List<string>();
        private readonly PropertyStore m_Props = new PropertyStore();

        public int FindKernel(string name)
        {
            // An unknown kernel name is added and given the next free index, whereas Unity throws
            // when the compute shader has no kernel of that name.
            int index = m_Kernels.IndexOf(name);
            if (index < 0)
            {
                m_Kernels.Add(name);
                index = m_Kernels.Count - 1;
            }
            return index;
        }

        public void SetTexture(int kernelIndex, string name, Texture texture) => m_Props.SetTexture(kernelIndex + ":" + name, texture);

        public void SetBool(string name, bool val) => m_Props.SetFloat(name, val ? 1f : 0f);

        // Compute kernels are GPU code: the stand-in keeps the bound values and runs nothing.
        public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
        {
        }
    }
}
