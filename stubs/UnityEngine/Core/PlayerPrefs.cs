// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): kept in playerprefs.json under Application.persistentDataPath, loaded lazily, written on every change.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static readonly object s_Lock = new object();
        static Store s_Store;
        static string s_Path;

        static Store Current
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (s_Store == null || s_Path != path)
                {
                    s_Path = path;
                    s_Store = null;
                    if (File.Exists(path))
                    {
                        try
                        {
                            s_Store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                        }
                        catch (JsonException e)
                        {
                            Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
                        }
                    }
                    s_Store = s_Store ?? new Store();
                }
                return s_Store;
            }
        }

        internal static void ResetCache()
        {
            lock (s_Lock)
            {
                s_Store = null;
                s_Path = null;
            }
        }

        static void Write()
        {
            File.WriteAllText(s_Path, JsonConvert.SerializeObject(s_Store, Formatting.Indented));
        }

        static void Remove(Store s, string key)
        {
            s.ints.Remove(key);
            s.floats.Remove(key);
            s.strings.Remove(key);
        }

        public static void SetInt(string key, int value)
        {
            lock (s_Lock)
            {
                Store s = Current;
                Remove(s, key);
                s.ints[key] = value;
                Write();
            }
        }

        public static void SetFloat(string key, float value)
        {
            lock (s_Lock)
            {
                Store s = Current;
                Remove(s, key);
                s.floats[key] = value;
                Write();
            }
        }

        public static void SetString(string key, string value)
        {
            lock (s_Lock)
            {
                Store s = Current;
                Remove(s, key);
                s.strings[key] = value ?? "";
                Write();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            lock (s_Lock)
            {
                return Current.ints.TryGetValue(key, out int v) ? v : defaultValue;
            }
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            lock (s_Lock)
            {
                return Current.floats.TryGetValue(key, out float v) ? v : defaultValue;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            lock (s_Lock)
            {
                return Current.strings.TryGetValue(key, out string v) ? v : defaultValue;
            }
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                Store s = Current;
                return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                Remove(Current, key);
                Write();
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Store s = Current;
                s.ints.Clear();
                s.floats.Clear();
                s.strings.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                _ = Current;
                Write();
            }
        }
    }
}
