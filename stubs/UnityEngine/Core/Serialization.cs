// Stand-in for the Unity engine (serialization rules): which fields Unity serializes, and the non-null values a loaded scene leaves in them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class SerializationRules
    {
        /// <summary>
        /// Filling stops seven levels deep here, where Unity's serializer allows nesting up to ten
        /// levels before it stops.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> s_Serializable = new Dictionary<Type, bool>();

        internal static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static Type ElementType(Type t)
        {
            return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
        }

        internal static bool IsSerializableType(Type t)
        {
            lock (s_Serializable)
            {
                if (s_Serializable.TryGetValue(t, out bool known))
                {
                    return known;
                }
                s_Serializable[t] = false;
                bool result = ComputeSerializable(t);
                s_Serializable[t] = result;
                return result;
            }
        }

        static bool ComputeSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return t != typeof(IntPtr) && t != typeof(UIntPtr);
            }
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray || IsList(t))
            {
                Type e = ElementType(t);
                return (!t.IsArray || t.GetArrayRank() == 1) && !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            if (t.IsInterface || t.IsAbstract || t.IsPointer || t.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.Assembly == typeof(object).Assembly || (t.Namespace ?? "").StartsWith("System"))
            {
                return false;
            }
            if (IsEngineType(t))
            {
                return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsStopType(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(ValueType);
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] cached))
                {
                    return cached;
                }
                var chain = new List<Type>();
                for (Type t = type; !IsStopType(t); t = t.BaseType)
                {
                    chain.Insert(0, t);
                }
                var names = new HashSet<string>();
                var list = new List<FieldInfo>();
                bool engineStruct = type.IsValueType && IsEngineType(type);
                for (int i = chain.Count - 1; i >= 0; i--)
                {
                    foreach (FieldInfo f in chain[i].GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || !names.Add(f.Name))
                        {
                            continue;
                        }
                        if ((engineStruct || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType))
                        {
                            list.Add(f);
                        }
                    }
                }
                list.Sort((a, b) => Depth(a.DeclaringType).CompareTo(Depth(b.DeclaringType)));
                cached = list.ToArray();
                s_Fields[type] = cached;
                return cached;
            }
        }

        static int Depth(Type t)
        {
            int d = 0;
            for (; t != null; t = t.BaseType)
            {
                d++;
            }
            return d;
        }

        internal static object CreateInstance(Type t)
        {
            if (t.IsValueType)
            {
                return Activator.CreateInstance(t);
            }
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static object DefaultValue(Type t, int depth)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (IsList(t) || typeof(UnityEventBase).IsAssignableFrom(t))
            {
                return Activator.CreateInstance(t, true);
            }
            if (typeof(Object).IsAssignableFrom(t) || t.IsValueType || depth >= MaxDepth)
            {
                return null;
            }
            object value = CreateInstance(t);
            FillNulls(value, depth + 1, new HashSet<object>(ReferenceEqualityComparer.Instance));
            return value;
        }

        internal static void FillNulls(object obj)
        {
            FillNulls(obj, 0, new HashSet<object>(ReferenceEqualityComparer.Instance));
        }

        static void FillNulls(object obj, int depth, HashSet<object> visited)
        {
            if (obj == null || depth >= MaxDepth || (!obj.GetType().IsValueType && !visited.Add(obj)))
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsPrimitive || t.IsEnum || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && IsEngineType(t)))
                {
                    continue;
                }
                object value = f.GetValue(obj);
                if (value == null)
                {
                    value = DefaultValue(t, depth);
                    if (value != null)
                    {
                        f.SetValue(obj, value);
                    }
                }
                else if (t.IsValueType)
                {
                    FillNulls(value, depth + 1, visited);
                    f.SetValue(obj, value);
                }
                else if (value is IList list && !(value is UnityEventBase))
                {
                    Type e = ElementType(t);
                    if (e != null && !e.IsPrimitive && !e.IsEnum && !typeof(Object).IsAssignableFrom(e) && !(e.IsValueType && IsEngineType(e)))
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            object item = list[i] ?? DefaultValue(e, depth);
                            if (item != null && !e.IsValueType)
                            {
                                FillNulls(item, depth + 1, visited);
                            }
                            list[i] = item;
                        }
                    }
                }
                else if (!(value is string) && !(value is UnityEventBase))
                {
                    FillNulls(value, depth + 1, visited);
                }
            }
        }
    }
}
