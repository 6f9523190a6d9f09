// Stand-in for the Unity engine (Object.Instantiate): clones a GameObject hierarchy with its components, serialized field values copied and inner references remapped to the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> s_CloneFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> s_HasReferences = new Dictionary<Type, bool>();
        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return CloneGameObject(go, parent, worldSpace, position, rotation, out _);
            }
            if (original is Component c)
            {
                CloneGameObject(c.gameObject, parent, worldSpace, position, rotation, out Dictionary<object, object> map);
                return (Object)map[c];
            }
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)SerializationRules.CreateInstance(so.GetType());
                CopyFields(so, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = so.name + "(Clone)";
                copy.Register();
                copy.Init();
                return copy;
            }
            return CloneAsset(original);
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)s_MemberwiseClone.Invoke(original, null);
            copy.AssignNewId();
            for (Type t = copy.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v is Array array)
                    {
                        f.SetValue(copy, array.Clone());
                    }
                    else if (v != null && (v is IList || v is IDictionary || IsHashSet(v.GetType())))
                    {
                        ConstructorInfo ctor = FindCopyConstructor(v.GetType());
                        if (ctor != null)
                        {
                            f.SetValue(copy, ctor.Invoke(new[] { v }));
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static bool IsHashSet(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>);
        }

        static ConstructorInfo FindCopyConstructor(Type t)
        {
            foreach (ConstructorInfo ctor in t.GetConstructors())
            {
                ParameterInfo[] ps = ctor.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType.IsGenericType && ps[0].ParameterType.IsAssignableFrom(t)
                    && (ps[0].ParameterType.GetGenericTypeDefinition() == typeof(IEnumerable<>) || ps[0].ParameterType.GetGenericTypeDefinition() == typeof(IDictionary<,>)))
                {
                    return ctor;
                }
            }
            return null;
        }

        static GameObject CloneGameObject(GameObject original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = Build(original, null, map, pairs);
            clone.m_Building = true;
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                if (pair.Key is Behaviour b)
                {
                    ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
                }
                CopyFields(pair.Key, pair.Value, map);
            }
            Transform src = original.transform;
            Transform tr = clone.transform;
            if (parent != null)
            {
                tr.m_Parent = parent;
                parent.m_Children.Add(tr);
            }
            if (position.HasValue)
            {
                tr.rotation = rotation ?? Quaternion.identity;
                tr.position = position.Value;
            }
            else if (parent == null || worldSpace)
            {
                tr.rotation = src.rotation;
                tr.position = src.position;
            }
            clone.m_Building = false;
            Host.UpdateActivation(clone);
            return clone;
        }

        static GameObject Build(GameObject original, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(original.name, parent == null);
            go.m_ActiveSelf = original.m_ActiveSelf;
            go.layer = original.layer;
            go.tag = original.tag;
            go.isStatic = original.isStatic;
            go.hideFlags = original.hideFlags;
            Transform srcTransform = original.transform;
            Transform tr = go.ReplaceTransform(srcTransform.GetType());
            if (parent != null)
            {
                tr.m_Parent = parent;
                parent.m_Children.Add(tr);
            }
            tr.CopyLocalFrom(srcTransform);
            map[original] = go;
            map[srcTransform] = tr;
            foreach (Component c in original.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = go.AddComponentInternal(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in srcTransform.m_Children.ToArray())
            {
                Build(child.m_GameObject, tr, map, pairs);
            }
            return go;
        }

        static bool IsStopType(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
        }

        static FieldInfo[] CloneFields(Type type)
        {
            lock (s_CloneFields)
            {
                if (s_CloneFields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
                var list = new List<FieldInfo>();
                for (Type t = type; !IsStopType(t); t = t.BaseType)
                {
                    bool engine = SerializationRules.IsEngineType(t);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !SerializationRules.IsSerializableType(f.FieldType))
                        {
                            continue;
                        }
                        if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        {
                            list.Add(f);
                        }
                    }
                }
                cached = list.ToArray();
                s_CloneFields[type] = cached;
                return cached;
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in CloneFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field stays null in the clone here, while Unity's serializer gives the clone
            // a new default instance for a null field of a serializable class, and an empty array
            // or list for a null array or list.
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || depth > MaxDepth)
            {
                return v;
            }
            if (v is UnityEventBase e)
            {
                return e.CloneWith(x => x != null && map.TryGetValue(x, out object m) ? m : x);
            }
            // Here a plain serializable object reached from several fields is copied once and
            // shared by all of them in the clone, and cycles are closed through the map. Unity's
            // serializer, without SerializeReference, gives each field its own separate copy and
            // stops at its depth limit instead.
            if (!t.IsValueType && map.TryGetValue(v, out object done))
            {
                return done;
            }
            if (v is Array array)
            {
                Type et = t.GetElementType();
                if (et.IsPrimitive || et.IsEnum || (et.IsValueType && SerializationRules.IsEngineType(et) && !HasReferenceFields(et)))
                {
                    return map[v] = array.Clone();
                }
                var copy = Array.CreateInstance(et, array.Length);
                map[v] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (SerializationRules.IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (object item in (IList)v)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            if (t.IsValueType && SerializationRules.IsEngineType(t) && !HasReferenceFields(t))
            {
                return v;
            }
            object result = SerializationRules.CreateInstance(t);
            if (!t.IsValueType)
            {
                map[v] = result;
            }
            CopyFields(v, result, map, depth + 1);
            return result;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in CloneFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        static bool HasReferenceFields(Type t)
        {
            lock (s_HasReferences)
            {
                if (!s_HasReferences.TryGetValue(t, out bool result))
                {
                    result = ComputeHasReferenceFields(t);
                    s_HasReferences[t] = result;
                }
                return result;
            }
        }

        static bool ComputeHasReferenceFields(Type t)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || HasReferenceFields(f.FieldType)))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
