// Stand-in for the Unity engine (UnityEngine.JsonUtility): Unity's field rules (public and [SerializeField] fields of [Serializable] types, no properties or dictionaries) over Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class JsonUtility
    {
        sealed class FieldsOnlyResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                foreach (FieldInfo f in SerializationRules.SerializedFields(objectType))
                {
                    if (IsJsonField(f.FieldType))
                    {
                        members.Add(f);
                    }
                }
                return members;
            }

            static bool IsJsonField(Type t)
            {
                Type e = SerializationRules.ElementType(t) ?? t;
                // Fields whose type, or whose array or List element type, is a UnityEngine.Object
                // or a UnityEventBase are dropped from the JSON entirely in this stub, while
                // Unity's JsonUtility.ToJson writes UnityEngine.Object references as their
                // instance IDs.
                return !typeof(Object).IsAssignableFrom(e) && !typeof(UnityEventBase).IsAssignableFrom(e);
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                p.Ignored = false;
                p.ShouldSerialize = null;
                p.ValueProvider = new NonNullValueProvider(p.ValueProvider, ((FieldInfo)member).FieldType);
                p.PropertyName = UnityName(member.DeclaringType, member.Name);
                return p;
            }

            static string UnityName(Type type, string field)
            {
                if (type == typeof(Bounds) && field == "m_Extents")
                {
                    return "m_Extent";
                }
                if (type == typeof(Rect))
                {
                    switch (field)
                    {
                        case "m_XMin": return "x";
                        case "m_YMin": return "y";
                        case "m_Width": return "width";
                        case "m_Height": return "height";
                    }
                }
                if (type == typeof(Matrix4x4) && field.Length == 3 && field[0] == 'm')
                {
                    return "e" + field.Substring(1);
                }
                if (type == typeof(LayerMask) && field == "m_Mask")
                {
                    return "m_Bits";
                }
                return field;
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                if (objectType.IsPrimitive || objectType.IsEnum || objectType == typeof(string) || objectType.IsArray || SerializationRules.IsList(objectType)
                    || Nullable.GetUnderlyingType(objectType) != null)
                {
                    return base.CreateContract(objectType);
                }
                JsonObjectContract contract = CreateObjectContract(objectType);
                if (!objectType.IsAbstract && !objectType.IsInterface)
                {
                    contract.DefaultCreator = () => SerializationRules.CreateInstance(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }
        }

        sealed class NonNullValueProvider : IValueProvider
        {
            readonly IValueProvider m_Inner;
            readonly Type m_Type;

            public NonNullValueProvider(IValueProvider inner, Type type)
            {
                m_Inner = inner;
                m_Type = type;
            }

            public object GetValue(object target)
            {
                return m_Inner.GetValue(target) ?? SerializationRules.DefaultValue(m_Type, 0);
            }

            public void SetValue(object target, object value)
            {
                m_Inner.SetValue(target, value);
            }
        }

        static readonly JsonSerializer s_Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnlyResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MaxDepth = 64,
            FloatParseHandling = FloatParseHandling.Double,
            DateParseHandling = DateParseHandling.None
        });

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            var sw = new StringWriter(System.Globalization.CultureInfo.InvariantCulture);
            using (var writer = new JsonTextWriter(sw))
            {
                writer.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
                writer.Indentation = 4;
                lock (s_Serializer)
                {
                    s_Serializer.Serialize(writer, obj, obj.GetType());
                }
            }
            return sw.ToString();
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            object result;
            try
            {
                lock (s_Serializer)
                {
                    using (var reader = new JsonTextReader(new StringReader(json)))
                    {
                        // A top-level array, list or primitive type is read here the way
                        // Newtonsoft.Json reads it, while Unity's FromJson accepts only JSON that
                        // represents an object type and throws ArgumentException otherwise.
                        result = s_Serializer.Deserialize(reader, type);
                    }
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            if (result == null && !type.IsValueType)
            {
                result = SerializationRules.CreateInstance(type);
            }
            SerializationRules.FillNulls(result);
            return result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            try
            {
                lock (s_Serializer)
                {
                    using (var reader = new JsonTextReader(new StringReader(json)))
                    {
                        s_Serializer.Populate(reader, objectToOverwrite);
                    }
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            SerializationRules.FillNulls(objectToOverwrite);
        }
    }
}
