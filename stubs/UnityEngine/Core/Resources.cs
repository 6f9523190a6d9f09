// Stand-in for the Unity engine (UnityEngine.Resources): Load returns the assets that the start registered under a path (Host.RegisterResource), null otherwise.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> s_Registry = new Dictionary<string, List<Object>>();

        static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        internal static void Register(string path, Object asset)
        {
            string key = Normalize(path);
            if (!s_Registry.TryGetValue(key, out List<Object> list))
            {
                s_Registry[key] = list = new List<Object>();
            }
            list.Add(asset);
        }

        internal static void ResetRegistry()
        {
            s_Registry.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_Registry.TryGetValue(Normalize(path), out List<Object> list))
            {
                foreach (Object o in list)
                {
                    if (o != null && systemTypeInstance.IsInstanceOfType(o))
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string prefix = Normalize(path);
            var result = new List<T>();
            foreach (KeyValuePair<string, List<Object>> entry in s_Registry)
            {
                if (prefix.Length == 0 || entry.Key == prefix || entry.Key.StartsWith(prefix + "/"))
                {
                    foreach (Object o in entry.Value)
                    {
                        if (o is T t && t != null)
                        {
                            result.Add(t);
                        }
                    }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Empty body, so nothing is released and the asset stays registered for Load; Unity
        /// unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }
    }
}
