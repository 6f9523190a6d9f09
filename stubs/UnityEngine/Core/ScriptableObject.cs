// Stand-in for the Unity engine (UnityEngine.ScriptableObject): CreateInstance with serialized fields made non-null, Awake and OnEnable called.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal bool m_Enabled;

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created.");
                return null;
            }
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            SerializationRules.FillNulls(so);
            so.Register();
            so.Init();
            return so;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(className);
                if (t != null)
                {
                    return CreateInstance(t);
                }
            }
            Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
            return null;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        internal void Init()
        {
            Host.Messages m = Host.Messages.For(GetType());
            Host.Call(this, m.Awake);
            m_Enabled = true;
            Host.Call(this, m.OnEnable);
        }

        internal void Teardown()
        {
            Host.Messages m = Host.Messages.For(GetType());
            if (m_Enabled)
            {
                m_Enabled = false;
                Host.Call(this, m.OnDisable);
            }
            Host.Call(this, m.OnDestroy);
        }
    }
}
