// Stand-in for the Unity engine (UnityEngine.Object): names, instance ids, destroyed-is-null, Destroy, Instantiate, the registry behind FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal static readonly SortedDictionary<int, Object> s_Live = new SortedDictionary<int, Object>();

        int m_InstanceID;
        string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_Destroying;

        public Object()
        {
            // Ids in this stub are always positive and count up from 1 for every object, while
            // Unity gives objects created at runtime negative instance IDs.
            m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
        }

        public string name
        {
            get
            {
                if (this is Component c)
                {
                    return c.m_GameObject != null ? c.m_GameObject.name : m_Name;
                }
                return m_Name;
            }
            set
            {
                if (this is Component c && c.m_GameObject != null)
                {
                    c.m_GameObject.name = value;
                    return;
                }
                m_Name = value ?? "";
            }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        internal void AssignNewId()
        {
            m_InstanceID = System.Threading.Interlocked.Increment(ref s_NextId);
            m_Destroyed = false;
            m_Destroying = false;
        }

        internal void Register()
        {
            s_Live[m_InstanceID] = this;
        }

        internal void Unregister()
        {
            s_Live.Remove(m_InstanceID);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return m_Destroyed;
            }
            if (other is Object o)
            {
                return this == o;
            }
            return false;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj))
            {
                return;
            }
            // allowDestroyingAssets is ignored here, so assets are destroyed like scene objects,
            // while Unity refuses to destroy an asset with DestroyImmediate unless this argument
            // is true.
            Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go))
            {
                return;
            }
            go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return ObjectCloner.Clone(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return ObjectCloner.Clone(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return ObjectCloner.Clone(original, parent, instantiateInWorldSpace, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return ObjectCloner.Clone(original, null, true, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return ObjectCloner.Clone(original, parent, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Instantiate((Object)original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation, parent);
        }

        internal static bool IsFindable(Object o, bool includeInactive)
        {
            if (o.m_Destroyed)
            {
                return false;
            }
            GameObject go = o as GameObject ?? (o as Component)?.m_GameObject;
            if (ReferenceEquals(go, null))
            {
                return true;
            }
            if (go.m_Destroyed || go.IsAsset)
            {
                return false;
            }
            return includeInactive || go.activeInHierarchy;
        }

        internal static List<Object> FindAll(Type type, bool includeInactive, bool firstOnly)
        {
            var result = new List<Object>();
            foreach (Object o in s_Live.Values)
            {
                if (type.IsInstanceOfType(o) && IsFindable(o, includeInactive))
                {
                    result.Add(o);
                    if (firstOnly)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectOfType(type, false);
        }

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            List<Object> all = FindAll(type, includeInactive, true);
            return all.Count > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T), false);
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
        {
            return (T)FindObjectOfType(typeof(T), includeInactive);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return FindObjectsOfType(type, false);
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            return FindAll(type, includeInactive, false).ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>(false);
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<Object> all = FindAll(typeof(T), includeInactive, false);
            var result = new T[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                result[i] = (T)all[i];
            }
            return result;
        }
    }

    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }
}
