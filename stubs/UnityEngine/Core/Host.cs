// Stand-in for the Unity engine (the player loop): fixed-step frames calling the MonoBehaviour messages, coroutines, Invoke, Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal enum Stage
        {
            Idle,
            FrameStart,
            Fixed,
            Update,
            AfterUpdate,
            Late,
            EndOfFrame,
            Cleanup
        }

        public const float FrameTime = 1f / 60f;

        public static event Action FrameStart;

        public static Action SceneBuilder;

        public static bool LogToConsole = true;

        public static bool DebugBuild;

        // Project Settings > Script Execution Order: a script listed here starts by its order
        // (lower first); the others at 0, in scene order.
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        public static int FrameCount { get; private set; }

        internal static Stage s_Stage;
        internal static bool s_QuitRequested;
        static int s_Defer;
        static bool s_RuntimeInitDone;
        static GameObject s_PrefabRoot;
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static readonly List<AsyncOperation> s_AsyncOps = new List<AsyncOperation>();
        static string s_PendingScene;
        static AsyncOperation s_PendingSceneOp;

        sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Time;
            public float Rate;
            public int Frame;
            public bool Removed;
        }

        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationQuit;
            static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();

            public static Messages For(Type type)
            {
                if (!s_Cache.TryGetValue(type, out Messages m))
                {
                    m = new Messages
                    {
                        Awake = FindMethod(type, "Awake", 0),
                        OnEnable = FindMethod(type, "OnEnable", 0),
                        Start = FindMethod(type, "Start", 0),
                        Update = FindMethod(type, "Update", 0),
                        LateUpdate = FindMethod(type, "LateUpdate", 0),
                        FixedUpdate = FindMethod(type, "FixedUpdate", 0),
                        OnDisable = FindMethod(type, "OnDisable", 0),
                        OnDestroy = FindMethod(type, "OnDestroy", 0),
                        OnApplicationQuit = FindMethod(type, "OnApplicationQuit", 0)
                    };
                    s_Cache[type] = m;
                }
                return m;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        internal static object Call(Object target, MethodInfo method, params object[] args)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, args != null && args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
            return null;
        }

        static void CallDelegate(MonoBehaviour mb, MethodInfo method, ref Action cache)
        {
            if (cache == null)
            {
                if (method.ReturnType != typeof(void))
                {
                    Call(mb, method);
                    return;
                }
                cache = (Action)method.CreateDelegate(typeof(Action), mb);
            }
            try
            {
                cache();
            }
            catch (Exception e)
            {
                Debug.LogException(e, mb);
            }
        }

        public static Transform PrefabRoot
        {
            get
            {
                if (s_PrefabRoot == null)
                {
                    s_PrefabRoot = new GameObject("[Prefabs]");
                    s_PrefabRoot.m_ActiveSelf = false;
                    s_PrefabRoot.m_IsAssetRoot = true;
                }
                return s_PrefabRoot.transform;
            }
        }

        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            bool rect = false;
            foreach (Type t in components)
            {
                rect |= typeof(RectTransform).IsAssignableFrom(t);
            }
            var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            go.transform.SetParent(PrefabRoot, false);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    go.AddComponent(t);
                }
            }
            return go;
        }

        public static void RegisterResource(string path, Object asset)
        {
            Resources.Register(path, asset);
        }

        public static void BuildScene(Action build)
        {
            SceneBuilder = build;
            BuildScene();
        }

        public static void BuildScene()
        {
            bool first = !s_RuntimeInitDone;
            s_RuntimeInitDone = true;
            if (first)
            {
                RunRuntimeInitializers(false);
            }
            s_Defer++;
            try
            {
                SceneBuilder?.Invoke();
            }
            finally
            {
                s_Defer--;
            }
            if (s_Defer == 0)
            {
                foreach (GameObject root in Roots(true))
                {
                    UpdateActivation(root);
                }
            }
            SceneManager.RaiseSceneLoaded();
            if (first)
            {
                RunRuntimeInitializers(true);
            }
        }

        static void RunRuntimeInitializers(bool afterSceneLoad)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || !Array.Exists(assembly.GetReferencedAssemblies(), n => n.Name == "UnityEngine"))
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type == null)
                    {
                        continue;
                    }
                    foreach (MethodInfo m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        // Every load type other than AfterSceneLoad runs together in the single
                        // pass before the scene is built, in no set order. Unity runs
                        // SubsystemRegistration, AfterAssembliesLoaded, BeforeSplashScreen and
                        // BeforeSceneLoad at separate points during startup.
                        if (attr != null && (attr.loadType == RuntimeInitializeLoadType.AfterSceneLoad) == afterSceneLoad && m.GetParameters().Length == 0)
                        {
                            Call(null, m);
                        }
                    }
                }
            }
        }

        internal static List<GameObject> Roots(bool includePersistent)
        {
            var list = new List<GameObject>();
            foreach (Object o in new List<Object>(Object.s_Live.Values))
            {
                if (o is GameObject go && !go.m_Destroyed && go.transform != null && go.transform.m_Parent == null && !go.m_IsAssetRoot
                    && (includePersistent || !go.m_DontDestroyOnLoad))
                {
                    list.Add(go);
                }
            }
            return list;
        }

        internal static int RootIndex(Transform t)
        {
            return Roots(true).IndexOf(t.m_GameObject);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            mb.m_Messages = Messages.For(mb.GetType());
            s_Behaviours.Add(mb);
        }

        internal static void UpdateActivation(GameObject go)
        {
            if (s_Defer > 0 || go.m_Destroyed || go.transform == null)
            {
                return;
            }
            var all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_GameObject == g)
                    {
                        UpdateBehaviour(mb);
                    }
                }
            }
        }

        static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                CollectTree(child.m_GameObject, all);
            }
        }

        internal static void UpdateBehaviour(MonoBehaviour mb)
        {
            if (s_Defer > 0 || mb.m_Destroyed || mb.m_Destroying)
            {
                return;
            }
            GameObject go = mb.m_GameObject;
            bool live = go.activeInHierarchy;
            if (live && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, mb.m_Messages.Awake);
                live = go.activeInHierarchy && !mb.m_Destroyed && !mb.m_Destroying;
            }
            bool want = live && mb.m_Enabled;
            if (want && !mb.m_Running)
            {
                mb.m_Running = true;
                if (!mb.m_Started)
                {
                    s_PendingStart.Add(mb);
                }
                Call(mb, mb.m_Messages.OnEnable);
            }
            else if (!want && mb.m_Running)
            {
                mb.m_Running = false;
                if (!go.activeInHierarchy)
                {
                    StopCoroutines(mb, c => true);
                }
                Call(mb, mb.m_Messages.OnDisable);
            }
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        public static int Run(int maxFrames = int.MaxValue)
        {
            int n = 0;
            while (!s_QuitRequested && n < maxFrames)
            {
                RunFrame();
                n++;
            }
            Shutdown();
            s_QuitRequested = false;
            return 0;
        }

        static void Shutdown()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Running)
                {
                    Call(mb, mb.m_Messages.OnApplicationQuit);
                }
            }
            DestroyEverything();
        }

        static void DestroyEverything()
        {
            foreach (GameObject root in Roots(true))
            {
                DestroyNow(root);
            }
            if (s_PrefabRoot != null)
            {
                DestroyNow(s_PrefabRoot);
            }
            s_PrefabRoot = null;
            foreach (Object o in new List<Object>(Object.s_Live.Values))
            {
                DestroyNow(o);
            }
        }

        public static void Reset()
        {
            DestroyEverything();
            Object.s_Live.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_AsyncOps.Clear();
            s_PendingScene = null;
            s_PendingSceneOp = null;
            s_QuitRequested = false;
            s_Defer = 0;
            s_RuntimeInitDone = false;
            s_Stage = Stage.Idle;
            FrameCount = 0;
            SceneBuilder = null;
            Time.ResetClock();
            Debug.ResetLogger();
            Random.InitState(0);
            SceneManager.ResetState();
            PlayerPrefs.ResetCache();
            Resources.ResetRegistry();
            GraphicsState.Reset();
            UnityEngine.InputSystem.InputSystem.ResetState();
        }

        static void RunFrame()
        {
            FrameCount++;
            Time.AdvanceFrame();
            s_Stage = Stage.FrameStart;
            try
            {
                FrameStart?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            RunStarts();
            s_Stage = Stage.Fixed;
            Time.s_InFixedStep = true;
            // FixedUpdate runs exactly once per frame in this stub, before Update. Unity instead
            // runs it zero or more times per frame, as many as the fixed timestep fits into the
            // elapsed time.
            int count = s_Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = s_Behaviours[i];
                if (mb.m_Running && mb.m_Started && !mb.m_Destroyed && mb.m_Messages.FixedUpdate != null)
                {
                    CallDelegate(mb, mb.m_Messages.FixedUpdate, ref mb.m_FixedUpdate);
                }
            }
            Time.s_InFixedStep = false;
            RunCoroutines(Stage.Fixed);
            RunStarts();
            s_Stage = Stage.Update;
            // Update here, like FixedUpdate, LateUpdate, Awake and OnEnable, runs in the order the
            // behaviours registered and ignores ExecutionOrder, which only orders Start. Unity
            // orders all of these messages by the script execution order.
            count = s_Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = s_Behaviours[i];
                if (mb.m_Running && mb.m_Started && !mb.m_Destroyed && mb.m_Messages.Update != null)
                {
                    CallDelegate(mb, mb.m_Messages.Update, ref mb.m_Update);
                }
            }
            s_Stage = Stage.AfterUpdate;
            RunInvokes();
            RunCoroutines(Stage.AfterUpdate);
            RaiseCompletedAsyncOps();
            s_Stage = Stage.Late;
            count = s_Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour mb = s_Behaviours[i];
                if (mb.m_Running && mb.m_Started && !mb.m_Destroyed && mb.m_Messages.LateUpdate != null)
                {
                    CallDelegate(mb, mb.m_Messages.LateUpdate, ref mb.m_LateUpdate);
                }
            }
            s_Stage = Stage.EndOfFrame;
            RunCoroutines(Stage.EndOfFrame);
            s_Stage = Stage.Cleanup;
            ProcessDestroys();
            ProcessSceneLoad();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Invokes.RemoveAll(e => e.Removed);
            s_Stage = Stage.Idle;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100 && s_PendingStart.Count > 0; pass++)
            {
                MonoBehaviour[] batch = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OrderBy(s_PendingStart, mb => ExecutionOrder.TryGetValue(mb.GetType(), out int order) ? order : 0));
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.m_Destroyed || !mb.m_Running || mb.m_Started)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    MethodInfo start = mb.m_Messages.Start;
                    if (start == null)
                    {
                        continue;
                    }
                    object result = Call(mb, start);
                    if (result is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine, "Start");
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + Math.Max(0f, t)));
        }

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                var due = new List<Object>();
                s_PendingDestroy.RemoveAll(p =>
                {
                    if (p.Value <= Time.s_Time + 1e-6)
                    {
                        due.Add(p.Key);
                        return true;
                    }
                    return false;
                });
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object o in due)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed || obj.m_Destroying)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.", obj);
            }
            else if (obj is Component c)
            {
                obj.m_Destroying = true;
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_Running)
                    {
                        mb.m_Running = false;
                        Call(mb, mb.m_Messages.OnDisable);
                    }
                    StopCoroutines(mb, co => true);
                    CancelInvoke(mb, null);
                    if (mb.m_Awoken)
                    {
                        Call(mb, mb.m_Messages.OnDestroy);
                    }
                }
                c.m_GameObject?.RemoveComponent(c);
                Finish(c);
            }
            else if (obj is ScriptableObject so)
            {
                obj.m_Destroying = true;
                so.Teardown();
                Finish(obj);
            }
            else
            {
                Finish(obj);
            }
        }

        static void Finish(Object obj)
        {
            obj.m_Destroyed = true;
            obj.m_Destroying = false;
            obj.Unregister();
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            if (go.transform != null)
            {
                CollectTree(go, all);
            }
            else
            {
                all.Add(go);
            }
            foreach (GameObject g in all)
            {
                g.m_Destroying = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroying = true;
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_Running)
                    {
                        mb.m_Running = false;
                        Call(mb, mb.m_Messages.OnDisable);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutines(mb, co => true);
                        CancelInvoke(mb, null);
                        if (mb.m_Awoken)
                        {
                            Call(mb, mb.m_Messages.OnDestroy);
                        }
                    }
                }
            }
            Transform tr = go.transform;
            if (tr != null && tr.m_Parent != null)
            {
                tr.m_Parent.m_Children.Remove(tr);
                tr.m_Parent = null;
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components)
                {
                    Finish(c);
                }
                Finish(g);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!", owner);
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (!co.m_Done && ReferenceEquals(co.m_Owner, owner) && match(co))
                {
                    co.m_Done = true;
                }
            }
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_Owner);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                co.m_ReadyFrame = FrameCount + 1;
                // Coroutines ready in the same frame resume in the order they began to wait.
                s_Coroutines.Remove(co);
                s_Coroutines.Add(co);
                if (y is WaitForSeconds w)
                {
                    co.m_ResumeTime = Time.s_Time + w.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.m_ReadyFrame = s_Stage < Stage.EndOfFrame && s_Stage != Stage.Idle ? FrameCount : FrameCount + 1;
                }
                else if (y is WaitForFixedUpdate)
                {
                    co.m_ReadyFrame = s_Stage < Stage.Fixed && s_Stage != Stage.Idle ? FrameCount : FrameCount + 1;
                }
                else if (y is Coroutine || y is AsyncOperation)
                {
                    co.m_ReadyFrame = FrameCount;
                }
                return;
            }
        }

        static bool Ready(Coroutine co, Stage stage)
        {
            if (FrameCount < co.m_ReadyFrame)
            {
                return false;
            }
            switch (co.m_Wait)
            {
                case WaitForEndOfFrame _:
                    return stage == Stage.EndOfFrame;
                case WaitForFixedUpdate _:
                    return stage == Stage.Fixed;
                case WaitForSeconds _:
                    return stage == Stage.AfterUpdate && Time.s_Time >= co.m_ResumeTime - 1e-6;
                case Coroutine other:
                    return stage == Stage.AfterUpdate && other.m_Done;
                case AsyncOperation op:
                    return stage == Stage.AfterUpdate && op.isDone;
                default:
                    return stage == Stage.AfterUpdate;
            }
        }

        static void RunCoroutines(Stage stage)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (co.m_Owner.m_Destroyed)
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co, stage))
                {
                    Advance(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Name = methodName, Time = Time.s_Time + Math.Max(0f, time), Rate = repeatRate, Frame = FrameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.Owner, owner) && (methodName == null || e.Name == methodName))
                {
                    e.Removed = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (!e.Removed && ReferenceEquals(e.Owner, owner) && (methodName == null || e.Name == methodName))
                {
                    return true;
                }
            }
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Removed)
                {
                    continue;
                }
                if (e.Owner.m_Destroyed)
                {
                    e.Removed = true;
                    continue;
                }
                if (FrameCount <= e.Frame || Time.s_Time < e.Time - 1e-6)
                {
                    continue;
                }
                if (e.Rate > 0f)
                {
                    e.Time += e.Rate;
                }
                else
                {
                    e.Removed = true;
                }
                MethodInfo m = FindMethod(e.Owner.GetType(), e.Name, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.", e.Owner);
                    e.Removed = true;
                    continue;
                }
                Call(e.Owner, m);
            }
        }

        static void RaiseCompletedAsyncOps()
        {
            foreach (AsyncOperation op in s_AsyncOps.ToArray())
            {
                if (op.isDone)
                {
                    s_AsyncOps.Remove(op);
                    op.RaiseCompleted();
                }
            }
        }

        internal static AsyncOperation RequestSceneLoad(string sceneName)
        {
            s_PendingScene = sceneName;
            s_PendingSceneOp = new AsyncOperation();
            // Progress here is 0.9 at once, and the whole load happens in the cleanup stage of the
            // first frame whose allowSceneActivation is true. Unity loads asynchronously over
            // several frames, and its progress climbs toward 0.9.
            s_PendingSceneOp.m_Progress = 0.9f;
            return s_PendingSceneOp;
        }

        static void ProcessSceneLoad()
        {
            if (s_PendingScene == null || (s_PendingSceneOp != null && !s_PendingSceneOp.allowSceneActivation))
            {
                return;
            }
            string sceneName = s_PendingScene;
            AsyncOperation op = s_PendingSceneOp;
            s_PendingScene = null;
            s_PendingSceneOp = null;
            Scene old = SceneManager.GetActiveScene();
            foreach (GameObject root in Roots(false))
            {
                DestroyNow(root);
            }
            SceneManager.SetActiveSceneName(sceneName);
            SceneManager.RaiseSceneUnloaded(old);
            Time.s_LevelLoadTime = Time.s_Time;
            BuildScene();
            op?.SetDone();
        }
    }
}
