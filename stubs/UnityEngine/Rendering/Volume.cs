// Stand-in for the Unity engine (UnityEngine.Rendering volume framework): Volume, VolumeProfile, VolumeComponent and parameters keep their values; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace UnityEngine.Rendering
{
    public abstract class VolumeParameter
    {
        [SerializeField] protected bool m_OverrideState;

        public virtual bool overrideState
        {
            get => m_OverrideState;
            set => m_OverrideState = value;
        }

        internal abstract object BoxedValue { get; set; }

        internal VolumeParameter Copy() => (VolumeParameter)MemberwiseClone();

        public virtual void SetValue(VolumeParameter parameter)
        {
            BoxedValue = parameter.BoxedValue;
        }
    }

    [Serializable]
    public class VolumeParameter<T> : VolumeParameter, IEquatable<VolumeParameter<T>>
    {
        [SerializeField] protected T m_Value;

        public VolumeParameter()
        {
        }

        protected VolumeParameter(T value, bool overrideState)
        {
            m_Value = value;
            m_OverrideState = overrideState;
        }

        public virtual T value
        {
            get => m_Value;
            set => m_Value = value;
        }

        internal override object BoxedValue
        {
            get => m_Value;
            set => this.value = (T)value;
        }

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }

        public virtual void Interp(T from, T to, float t)
        {
            m_Value = t > 0f ? to : from;
        }

        public bool Equals(VolumeParameter<T> other) => other != null && EqualityComparer<T>.Default.Equals(m_Value, other.m_Value);

        public override string ToString() => value + " (" + overrideState + ")";

        public static explicit operator T(VolumeParameter<T> prop) => prop.m_Value;
    }

    [Serializable]
    public class BoolParameter : VolumeParameter<bool>
    {
        public BoolParameter(bool value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public class IntParameter : VolumeParameter<int>
    {
        public IntParameter(int value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public class ClampedIntParameter : IntParameter
    {
        public int min;
        public int max;

        public ClampedIntParameter(int value, int min, int max, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.max = max;
        }

        public override int value
        {
            get => m_Value;
            set => m_Value = Mathf.Clamp(value, min, max);
        }
    }

    [Serializable]
    public class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float value, bool overrideState = false) : base(value, overrideState)
        {
        }

        public override void Interp(float from, float to, float t)
        {
            m_Value = from + (to - from) * t;
        }
    }

    [Serializable]
    public class MinFloatParameter : FloatParameter
    {
        public float min;

        public MinFloatParameter(float value, float min, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
        }

        public override float value
        {
            get => m_Value;
            set => m_Value = Mathf.Max(value, min);
        }
    }

    [Serializable]
    public class ClampedFloatParameter : FloatParameter
    {
        public float min;
        public float max;

        public ClampedFloatParameter(float value, float min, float max, bool overrideState = false) : base(value, overrideState)
        {
            this.min = min;
            this.max = max;
        }

        public override float value
        {
            get => m_Value;
            set => m_Value = Mathf.Clamp(value, min, max);
        }
    }

    [Serializable]
    public class ColorParameter : VolumeParameter<Color>
    {
        public bool hdr;
        public bool showAlpha = true;

        public ColorParameter(Color value, bool overrideState = false) : base(value, overrideState)
        {
        }

        public ColorParameter(Color value, bool hdr, bool showAlpha, bool showEyeDropper, bool overrideState = false) : base(value, overrideState)
        {
            this.hdr = hdr;
            this.showAlpha = showAlpha;
        }

        public override void Interp(Color from, Color to, float t)
        {
            m_Value = Color.LerpUnclamped(from, to, t);
        }
    }

    [Serializable]
    public class Vector2Parameter : VolumeParameter<Vector2>
    {
        public Vector2Parameter(Vector2 value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public class Vector3Parameter : VolumeParameter<Vector3>
    {
        public Vector3Parameter(Vector3 value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public class TextureParameter : VolumeParameter<Texture>
    {
        public TextureParameter(Texture value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public class CubemapParameter : VolumeParameter<Texture>
    {
        public CubemapParameter(Texture value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    public class VolumeComponent : ScriptableObject
    {
        private ReadOnlyCollection<VolumeParameter> m_Parameters;

        public bool active = true;

        public string displayName { get; protected set; } = "";

        public ReadOnlyCollection<VolumeParameter> parameters => m_Parameters ?? (m_Parameters = CollectParameters());

        private ReadOnlyCollection<VolumeParameter> CollectParameters()
        {
            List<VolumeParameter> list = new List<VolumeParameter>();
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (typeof(VolumeParameter).IsAssignableFrom(f.FieldType) && f.GetValue(this) is VolumeParameter p)
                {
                    list.Add(p);
                }
            }
            return list.AsReadOnly();
        }

        public virtual void SetAllOverridesTo(bool state)
        {
            foreach (VolumeParameter p in parameters)
            {
                p.overrideState = state;
            }
        }

        internal VolumeComponent CopyComponent()
        {
            VolumeComponent copy = (VolumeComponent)CreateInstance(GetType());
            copy.name = name;
            copy.active = active;
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (typeof(VolumeParameter).IsAssignableFrom(f.FieldType) && f.GetValue(this) is VolumeParameter p)
                {
                    f.SetValue(copy, p.Copy());
                }
            }
            copy.m_Parameters = null;
            return copy;
        }
    }

    public sealed class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public bool isDirty;

        public T Add<T>(bool overrides = false) where T : VolumeComponent => (T)Add(typeof(T), overrides);

        public VolumeComponent Add(Type type, bool overrides = false)
        {
            if (Has(type))
            {
                throw new InvalidOperationException("Component already exists in the volume");
            }
            VolumeComponent component = (VolumeComponent)CreateInstance(type);
            component.name = type.Name;
            component.SetAllOverridesTo(overrides);
            components.Add(component);
            isDirty = true;
            return component;
        }

        public void Remove<T>() where T : VolumeComponent => Remove(typeof(T));

        public void Remove(Type type)
        {
            int index = components.FindIndex(c => c != null && c.GetType() == type);
            if (index >= 0)
            {
                components.RemoveAt(index);
                isDirty = true;
            }
        }

        public bool Has<T>() where T : VolumeComponent => Has(typeof(T));

        public bool Has(Type type) => components.Exists(c => c != null && c.GetType() == type);

        public bool HasSubclassOf(Type type) => components.Exists(c => c != null && type.IsAssignableFrom(c.GetType()));

        public bool TryGet<T>(out T component) where T : VolumeComponent => TryGet(typeof(T), out component);

        public bool TryGet<T>(Type type, out T component) where T : VolumeComponent
        {
            foreach (VolumeComponent c in components)
            {
                if (c != null && c.GetType() == type)
                {
                    component = (T)c;
                    return true;
                }
            }
            component = null;
            return false;
        }

        public bool TryGetSubclassOf<T>(Type type, out T component) where T : VolumeComponent
        {
            foreach (VolumeComponent c in components)
            {
                if (c != null && type.IsAssignableFrom(c.GetType()))
                {
                    component = (T)c;
                    return true;
                }
            }
            component = null;
            return false;
        }

        public void Reset()
        {
            isDirty = true;
        }

        internal VolumeProfile CopyProfile()
        {
            VolumeProfile copy = CreateInstance<VolumeProfile>();
            copy.name = name + "(Clone)";
            foreach (VolumeComponent c in components)
            {
                if (c != null)
                {
                    copy.components.Add(c.CopyComponent());
                }
            }
            return copy;
        }
    }

    public class Volume : MonoBehaviour
    {
        private VolumeProfile m_InternalProfile;

        public bool isGlobal = true;
        public float priority;
        public float blendDistance;
        [Range(0f, 1f)] public float weight = 1f;
        public VolumeProfile sharedProfile;

        public bool HasInstantiatedProfile() => m_InternalProfile != null;

        public VolumeProfile profile
        {
            get
            {
                if (m_InternalProfile == null)
                {
                    m_InternalProfile = sharedProfile != null ? sharedProfile.CopyProfile() : CreateInstance();
                }
                return m_InternalProfile;
            }
            set => m_InternalProfile = value;
        }

        private static VolumeProfile CreateInstance() => ScriptableObject.CreateInstance<VolumeProfile>();
    }
}
