// Stand-in for the Unity engine (UnityEngine.SceneManagement): one scene rebuilt in code by Host.SceneBuilder; LoadScene destroys the scene's objects and calls it again.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal static readonly Scene DontDestroyOnLoadScene = new Scene("DontDestroyOnLoad", -1, -1);

        readonly int m_Handle;

        internal Scene(string name, int buildIndex, int handle)
        {
            this.name = name;
            this.buildIndex = buildIndex;
            m_Handle = handle;
        }

        public string name { get; }

        public int buildIndex { get; }

        public int handle => m_Handle;

        public string path => "Assets/Scenes/" + name + ".unity";

        public bool isLoaded => m_Handle != 0;

        public bool IsValid()
        {
            return m_Handle != 0;
        }

        public int rootCount => GetRootGameObjects().Length;

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Host.Roots(true))
            {
                if (go.scene == this)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;

        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;

        public override bool Equals(object other) => other is Scene s && s == this;

        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        const string DefaultSceneName = "Main";
        static Scene s_Active = new Scene(DefaultSceneName, 0, 1);
        static int s_NextHandle = 2;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Fixed at 1 because this stub holds a single scene, where Unity counts the scenes
        /// currently loaded.
        /// </summary>
        public static int sceneCount => 1;

        public static int sceneCountInBuildSettings => 1;

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        public static void LoadScene(string sceneName)
        {
            Host.RequestSceneLoad(sceneName);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The mode is ignored, so Additive also replaces the scene; Unity keeps the already
            // loaded scenes in Additive mode.
            Host.RequestSceneLoad(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            // Index 0 loads Main and any other index reloads the active scene by name, where Unity
            // loads the scene at that build index.
            Host.RequestSceneLoad(sceneBuildIndex == 0 ? DefaultSceneName : s_Active.name);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Host.RequestSceneLoad(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Host.RequestSceneLoad(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Host.RequestSceneLoad(sceneBuildIndex == 0 ? DefaultSceneName : s_Active.name);
        }

        internal static void SetActiveSceneName(string name)
        {
            Scene old = s_Active;
            s_Active = new Scene(name, 0, s_NextHandle++);
            activeSceneChanged?.Invoke(old, s_Active);
        }

        internal static void RaiseSceneLoaded()
        {
            sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
        }

        internal static void RaiseSceneUnloaded(Scene scene)
        {
            sceneUnloaded?.Invoke(scene);
        }

        internal static void ResetState()
        {
            s_Active = new Scene(DefaultSceneName, 0, 1);
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }
    }
}
