// Stand-in for the Unity engine (UnityEngine.Animation, AnimationState, AnimationClip, AnimationCurve, Keyframe): legacy animation with real curve evaluation; playing states advance each frame and pose the transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float m_Time;
        [SerializeField] private float m_Value;
        [SerializeField] private float m_InTangent;
        [SerializeField] private float m_OutTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
        }

        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            if (keys != null)
            {
                m_Keys.AddRange(keys);
                Sort();
            }
        }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        private List<Keyframe> Keys => m_Keys ?? (m_Keys = new List<Keyframe>());

        public Keyframe[] keys
        {
            get => Keys.ToArray();
            set
            {
                Keys.Clear();
                if (value != null)
                {
                    m_Keys.AddRange(value);
                }
                Sort();
            }
        }

        public int length => Keys.Count;

        public Keyframe this[int index] => Keys[index];

        private void Sort() => Keys.Sort((a, b) => a.time.CompareTo(b.time));

        public int AddKey(Keyframe key)
        {
            List<Keyframe> k = Keys;
            for (int i = 0; i < k.Count; i++)
            {
                if (k[i].time == key.time)
                {
                    return -1;
                }
                if (k[i].time > key.time)
                {
                    k.Insert(i, key);
                    return i;
                }
            }
            k.Add(key);
            return k.Count - 1;
        }

        public int AddKey(float time, float value)
        {
            int index = AddKey(new Keyframe(time, value));
            if (index >= 0)
            {
                SmoothTangents(index, 0f);
                if (index > 0)
                {
                    SmoothTangents(index - 1, 0f);
                }
                if (index < Keys.Count - 1)
                {
                    SmoothTangents(index + 1, 0f);
                }
            }
            return index;
        }

        /// <summary>
        /// The weight argument is ignored in this stub, and each tangent simply becomes the slope
        /// to the neighbouring keys, whereas Unity applies weight as the smoothing weight of the
        /// keyframe's tangents.
        /// </summary>
        public void SmoothTangents(int index, float weight)
        {
            List<Keyframe> k = Keys;
            if (index < 0 || index >= k.Count)
            {
                return;
            }
            Keyframe key = k[index];
            float slope;
            if (k.Count < 2)
            {
                slope = 0f;
            }
            else if (index == 0)
            {
                slope = (k[1].value - key.value) / Math.Max(1e-6f, k[1].time - key.time);
            }
            else if (index == k.Count - 1)
            {
                slope = (key.value - k[index - 1].value) / Math.Max(1e-6f, key.time - k[index - 1].time);
            }
            else
            {
                slope = (k[index + 1].value - k[index - 1].value) / Math.Max(1e-6f, k[index + 1].time - k[index - 1].time);
            }
            key.inTangent = slope;
            key.outTangent = slope;
            k[index] = key;
        }

        public float Evaluate(float time)
        {
            List<Keyframe> k = Keys;
            if (k.Count == 0)
            {
                return 0f;
            }
            if (k.Count == 1)
            {
                return k[0].value;
            }
            float start = k[0].time;
            float end = k[k.Count - 1].time;
            float span = end - start;
            if (time < start)
            {
                time = Wrap(time, start, span, preWrapMode);
            }
            else if (time > end)
            {
                time = Wrap(time, start, span, postWrapMode);
            }
            if (time <= start)
            {
                return k[0].value;
            }
            if (time >= end)
            {
                return k[k.Count - 1].value;
            }
            int lo = 0;
            int hi = k.Count - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (k[mid].time <= time)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            return Interpolate(k[lo], k[hi], time);
        }

        private static float Wrap(float time, float start, float span, WrapMode mode)
        {
            if (span <= 0f)
            {
                return start;
            }
            switch (mode)
            {
                case WrapMode.Loop:
                    return start + Mathf.Repeat(time - start, span);
                case WrapMode.PingPong:
                    return start + Mathf.PingPong(time - start, span);
                default:
                    return time;
            }
        }

        private static float Interpolate(Keyframe a, Keyframe b, float time)
        {
            float dt = b.time - a.time;
            if (dt <= 0f)
            {
                return a.value;
            }
            float m0 = a.outTangent;
            float m1 = b.inTangent;
            if (float.IsInfinity(m0) || float.IsInfinity(m1) || float.IsNaN(m0) || float.IsNaN(m1))
            {
                return a.value;
            }
            float s = (time - a.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * a.value + h10 * dt * m0 + h01 * b.value + h11 * dt * m1;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
            {
                return new AnimationCurve(new Keyframe(timeStart, valueStart));
            }
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }

    public sealed class AnimationClip : Object
    {
        internal sealed class Binding
        {
            public string Path;
            public Type Type;
            public string Property;
            public AnimationCurve Curve;
        }

        internal readonly List<Binding> m_Bindings = new List<Binding>();

        public AnimationClip()
        {
            name = "";
        }

        public float frameRate { get; set; } = 60f;
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }

        public float length
        {
            get
            {
                float len = 0f;
                foreach (Binding b in m_Bindings)
                {
                    if (b.Curve.length > 0)
                    {
                        len = Math.Max(len, b.Curve[b.Curve.length - 1].time);
                    }
                }
                return len;
            }
        }

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            m_Bindings.RemoveAll(b => b.Path == (relativePath ?? "") && b.Type == type && b.Property == propertyName);
            if (curve != null)
            {
                m_Bindings.Add(new Binding { Path = relativePath ?? "", Type = type, Property = propertyName, Curve = curve });
            }
        }

        public void ClearCurves()
        {
            m_Bindings.Clear();
        }

        public void EnsureQuaternionContinuity()
        {
            Dictionary<string, AnimationCurve[]> groups = new Dictionary<string, AnimationCurve[]>();
            foreach (Binding b in m_Bindings)
            {
                int dot = b.Property.LastIndexOf('.');
                if (dot < 0 || !b.Property.StartsWith("m_LocalRotation", StringComparison.Ordinal) && !b.Property.StartsWith("localRotation", StringComparison.Ordinal))
                {
                    continue;
                }
                string key = b.Path + "|" + b.Property.Substring(0, dot);
                if (!groups.TryGetValue(key, out AnimationCurve[] q))
                {
                    q = new AnimationCurve[4];
                    groups[key] = q;
                }
                int c = "xyzw".IndexOf(b.Property[dot + 1]);
                if (c >= 0)
                {
                    q[c] = b.Curve;
                }
            }
            foreach (AnimationCurve[] q in groups.Values)
            {
                if (q[0] == null || q[1] == null || q[2] == null || q[3] == null)
                {
                    continue;
                }
                int n = Math.Min(Math.Min(q[0].length, q[1].length), Math.Min(q[2].length, q[3].length));
                Keyframe[][] k = { q[0].keys, q[1].keys, q[2].keys, q[3].keys };
                for (int i = 1; i < n; i++)
                {
                    float dot = 0f;
                    for (int c = 0; c < 4; c++)
                    {
                        dot += k[c][i - 1].value * k[c][i].value;
                    }
                    if (dot < 0f)
                    {
                        for (int c = 0; c < 4; c++)
                        {
                            Keyframe f = k[c][i];
                            f.value = -f.value;
                            f.inTangent = -f.inTangent;
                            f.outTangent = -f.outTangent;
                            k[c][i] = f;
                        }
                    }
                }
                for (int c = 0; c < 4; c++)
                {
                    q[c].keys = k[c];
                }
            }
        }
    }

    public sealed class AnimationState
    {
        internal Animation m_Owner;
        private float m_Speed = 1f;

        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }

        public float speed
        {
            get => m_Speed;
            set => m_Speed = value;
        }

        public float length => clip != null ? clip.length : 0f;

        public float normalizedTime
        {
            get
            {
                float len = length;
                return len > 0f ? time / len : 0f;
            }
            set => time = value * length;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private static readonly HashSet<Animation> s_Active = new HashSet<Animation>();
        private static readonly Action s_Tick = Tick;

        [SerializeField] private List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        private List<AnimationState> States => m_States ?? (m_States = new List<AnimationState>());

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States)
                {
                    if (s.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AnimationState this[string name] => States.Find(s => s.name == name);

        public IEnumerator GetEnumerator() => States.ToArray().GetEnumerator();

        public int GetClipCount() => States.Count;

        public AnimationClip GetClip(string name) => this[name]?.clip;

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                Debug.LogError("AddClip: clip is null");
                return;
            }
            AnimationState state = this[newName];
            if (state == null)
            {
                state = new AnimationState { name = newName, m_Owner = this };
                States.Add(state);
            }
            state.clip = clip;
            state.wrapMode = clip.wrapMode;
            if (this.clip == null)
            {
                this.clip = clip;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public bool Play()
        {
            if (clip == null)
            {
                return false;
            }
            AnimationState state = States.Find(s => s.clip == clip) ?? this[clip.name];
            return state != null && Play(state.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in States)
            {
                if (s != state && s.enabled)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
            state.enabled = true;
            state.weight = 1f;
            s_Active.Add(this);
            Host.FrameStart -= s_Tick;
            Host.FrameStart += s_Tick;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        /// <summary>
        /// Each enabled state is posed at full strength in list order, so a later state overwrites
        /// channels an earlier one set; Unity instead blends enabled states by their weights.
        /// </summary>
        public void Sample()
        {
            Dictionary<string, Transform> cache = new Dictionary<string, Transform>();
            foreach (AnimationState s in States)
            {
                if (s.enabled && s.weight > 0f && s.clip != null)
                {
                    ApplyClip(s.clip, transform, WrappedTime(s), cache);
                }
            }
        }

        private static float WrappedTime(AnimationState s)
        {
            float len = s.length;
            if (len <= 0f)
            {
                return 0f;
            }
            switch (s.wrapMode)
            {
                case WrapMode.Loop:
                    return Mathf.Repeat(s.time, len);
                case WrapMode.PingPong:
                    return Mathf.PingPong(s.time, len);
                default:
                    return Mathf.Clamp(s.time, 0f, len);
            }
        }

        internal static void ResetPlaying()
        {
            s_Active.Clear();
        }

        private static void Tick()
        {
            foreach (Animation a in new List<Animation>(s_Active))
            {
                if (a == null || a.m_Destroyed)
                {
                    s_Active.Remove(a);
                    continue;
                }
                if (!a.isActiveAndEnabled)
                {
                    continue;
                }
                bool any = false;
                foreach (AnimationState s in a.States)
                {
                    if (!s.enabled)
                    {
                        continue;
                    }
                    s.time += Time.deltaTime * s.speed;
                    float len = s.length;
                    if (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default)
                    {
                        if ((s.speed > 0f && s.time >= len) || (s.speed < 0f && s.time <= 0f))
                        {
                            if (s.clip != null)
                            {
                                ApplyClip(s.clip, a.transform, s.speed > 0f ? len : 0f, null);
                            }
                            s.enabled = false;
                            s.time = 0f;
                            continue;
                        }
                    }
                    else if (s.wrapMode == WrapMode.ClampForever)
                    {
                        s.time = Mathf.Clamp(s.time, 0f, len);
                    }
                    any = true;
                }
                if (any)
                {
                    a.Sample();
                }
                else if (!a.isPlaying)
                {
                    s_Active.Remove(a);
                }
            }
        }

        internal static void ApplyClip(AnimationClip clip, Transform root, float time, Dictionary<string, Transform> cache)
        {
            if (root == null)
            {
                return;
            }
            Dictionary<Transform, Vector3?[]> pos = new Dictionary<Transform, Vector3?[]>();
            Dictionary<Transform, float?[]> values = new Dictionary<Transform, float?[]>();
            foreach (AnimationClip.Binding b in clip.m_Bindings)
            {
                // Only Transform position, rotation and scale curves take effect in this stub;
                // bindings to any other component type are skipped, while Unity animates those
                // properties as well.
                if (b.Type != typeof(Transform))
                {
                    continue;
                }
                Transform target;
                if (cache == null || !cache.TryGetValue(b.Path, out target))
                {
                    target = b.Path.Length == 0 ? root : root.Find(b.Path);
                    if (cache != null)
                    {
                        cache[b.Path] = target;
                    }
                }
                if (target == null)
                {
                    continue;
                }
                int slot = Slot(b.Property);
                if (slot < 0)
                {
                    continue;
                }
                if (!values.TryGetValue(target, out float?[] v))
                {
                    v = new float?[10];
                    values[target] = v;
                }
                v[slot] = b.Curve.Evaluate(time);
            }
            foreach (KeyValuePair<Transform, float?[]> e in values)
            {
                Transform t = e.Key;
                float?[] v = e.Value;
                if (v[0].HasValue || v[1].HasValue || v[2].HasValue)
                {
                    Vector3 p = t.localPosition;
                    t.localPosition = new Vector3(v[0] ?? p.x, v[1] ?? p.y, v[2] ?? p.z);
                }
                if (v[3].HasValue || v[4].HasValue || v[5].HasValue || v[6].HasValue)
                {
                    Quaternion r = t.localRotation;
                    t.localRotation = Quaternion.Normalize(new Quaternion(v[3] ?? r.x, v[4] ?? r.y, v[5] ?? r.z, v[6] ?? r.w));
                }
                if (v[7].HasValue || v[8].HasValue || v[9].HasValue)
                {
                    Vector3 s = t.localScale;
                    t.localScale = new Vector3(v[7] ?? s.x, v[8] ?? s.y, v[9] ?? s.z);
                }
            }
        }

        private static int Slot(string property)
        {
            switch (property)
            {
                case "m_LocalPosition.x": case "localPosition.x": return 0;
                case "m_LocalPosition.y": case "localPosition.y": return 1;
                case "m_LocalPosition.z": case "localPosition.z": return 2;
                case "m_LocalRotation.x": case "localRotation.x": return 3;
                case "m_LocalRotation.y": case "localRotation.y": return 4;
                case "m_LocalRotation.z": case "localRotation.z": return 5;
                case "m_LocalRotation.w": case "localRotation.w": return 6;
                case "m_LocalScale.x": case "localScale.x": return 7;
                case "m_LocalScale.y": case "localScale.y": return 8;
                case "m_LocalScale.z": case "localScale.z": return 9;
                default: return -1;
            }
        }
    }
}
