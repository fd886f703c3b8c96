// Stand-in for Unity's JsonUtility, handing on to Newtonsoft.Json 13.0.3 with Unity's field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Lets an object act just before it is serialized and just after it is deserialized.</summary>
    public interface ISerializationCallbackReceiver
    {
        /// <summary>Called before the object is written.</summary>
        void OnBeforeSerialize();
        /// <summary>Called after the object has been read.</summary>
        void OnAfterDeserialize();
    }

    /// <summary>Converts objects to and from JSON, serializing the same fields Unity would; reference loops are
    /// found by reference, so no object's Equals is called.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            EqualityComparer = ReferenceEqualityComparer.Instance,
        };

        /// <summary>Returns the JSON of the object's serializable fields.</summary>
        public static string ToJson(object obj) => ToJson(obj, false);

        /// <summary>Returns the JSON of the object's serializable fields, indented when prettyPrint is set.</summary>
        public static string ToJson(object obj, bool prettyPrint) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);

        /// <summary>Creates an object of type T from JSON; throws on malformed JSON.</summary>
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>Creates an object of the given type from JSON; throws on malformed JSON.</summary>
        public static object FromJson(string json, Type type) => string.IsNullOrWhiteSpace(json)
            ? throw new ArgumentException("JSON parse error: The document is empty.")
            : JsonConvert.DeserializeObject(json, type, Settings);

        /// <summary>Reads JSON into the fields of an existing object.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            JsonConvert.PopulateObject(json, objectToOverwrite, Settings);

        static bool IsSystem(Type t) => (t.Namespace + ".").StartsWith("System.", StringComparison.Ordinal);

        static bool CanSerialize(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (t.IsArray) return CanSerialize(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(t.GetGenericArguments()[0]);
            return !IsSystem(t) && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                if (typeof(IEnumerable).IsAssignableFrom(objectType))
                    for (Type t = objectType; t != null && !IsSystem(t); t = t.BaseType)
                        if (t.IsDefined(typeof(SerializableAttribute), false)) return CreateObjectContract(objectType);
                return base.CreateContract(objectType);
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null)
                {
                    c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    c.DefaultCreatorNonPublic = false;
                }
                if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
                {
                    c.OnSerializingCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
                    c.OnDeserializedCallbacks.Add((o, _) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
                }
                return c;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                List<JsonProperty> props = new List<JsonProperty>();
                for (Type t = type; t != null; t = t.BaseType)
                {
                    int i = 0;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly
                            || f.IsDefined(typeof(NonSerializedAttribute), false) || !CanSerialize(f.FieldType)
                            || props.Exists(p => p.PropertyName == f.Name)) continue;
                        JsonProperty prop = CreateProperty(f, memberSerialization);
                        prop.Readable = prop.Writable = true;
                        props.Insert(i++, prop);
                    }
                }
                return props;
            }
        }
    }
}
