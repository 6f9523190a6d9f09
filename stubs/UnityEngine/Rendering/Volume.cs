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

        internal VolumeParameter Copy() => (VolumeParameter)MemberwiseClone();
    }

    [Serializable]
    public class VolumeParameter<T> : VolumeParameter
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

        public void Override(T x)
        {
            overrideState = true;
            value = x;
        }

        public override string ToString() => value + " (" + overrideState + ")";
    }

    [Serializable]
    public class BoolParameter : VolumeParameter<bool>
    {
        public BoolParameter(bool value, bool overrideState = false) : base(value, overrideState)
        {
        }
    }

    [Serializable]
    public class FloatParameter : VolumeParameter<float>
    {
        public FloatParameter(float value, bool overrideState = false) : base(value, overrideState)
        {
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
        public ColorParameter(Color value, bool overrideState = false) : base(value, overrideState)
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

        /// <summary>
        /// Only name, active and the VolumeParameter fields reach the copy, and other fields of a
        /// derived component keep their defaults, whereas Unity's Volume.profile copies each
        /// component with Object.Instantiate, which copies every serialized field.
        /// </summary>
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

        public T Add<T>(bool overrides = false) where T : VolumeComponent
        {
            if (Has<T>())
            {
                throw new InvalidOperationException("Component already exists in the volume");
            }
            T component = CreateInstance<T>();
            component.name = typeof(T).Name;
            component.SetAllOverridesTo(overrides);
            components.Add(component);
            return component;
        }

        public void Remove<T>() where T : VolumeComponent
        {
            int index = components.FindIndex(c => c != null && c.GetType() == typeof(T));
            if (index >= 0)
            {
                components.RemoveAt(index);
            }
        }

        public bool Has<T>() where T : VolumeComponent => components.Exists(c => c != null && c.GetType() == typeof(T));

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (VolumeComponent c in components)
            {
                if (c != null && c.GetType() == typeof(T))
                {
                    component = (T)c;
                    return true;
                }
            }
            component = null;
            return false;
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

    /// <summary>
    /// Unlike Unity, this Volume never registers with a volume manager, so isGlobal, priority and
    /// weight affect nothing.
    /// </summary>
    public class Volume : MonoBehaviour
    {
        private VolumeProfile m_InternalProfile;

        public bool isGlobal = true;
        public float priority;
        [Range(0f, 1f)] public float weight = 1f;
        public VolumeProfile sharedProfile;

        public VolumeProfile profile
        {
            get
            {
                if (m_InternalProfile == null)
                {
                    m_InternalProfile = sharedProfile != null ? sharedProfile.CopyProfile() : ScriptableObject.CreateInstance<VolumeProfile>();
                }
                return m_InternalProfile;
            }
            set => m_InternalProfile = value;
        }
    }
}
