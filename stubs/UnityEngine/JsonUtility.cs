// Stand-in for Unity's JsonUtility, with Unity's field rules: public fields and [SerializeField]
// non-public fields of [Serializable] types (base classes' too), their lists and arrays; properties,
// statics and delegates are left out. The text itself is handled by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))
                    && !typeof(Delegate).IsAssignableFrom(f.FieldType) && Serializable(f.FieldType));
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays of arrays and lists of lists count as serializable here, because the element
            // type is checked recursively. Unity's JsonUtility skips such nested collections.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine";
        }

        public static string ToJson(object obj)
        {
            // A top-level array or list is written here as a JSON array. Unity's ToJson does not
            // serialize top-level collections and gives "{}" for them.
            return obj == null ? "" : Write(obj, obj.GetType()).ToJsonString();
        }

        static JsonNode Write(object value, Type type)
        {
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt32(value));
            if (type == typeof(string)) return JsonValue.Create((string)value ?? "");
            if (type == typeof(bool)) return JsonValue.Create((bool)value);
            if (type == typeof(float)) return JsonValue.Create((float)value);
            if (type == typeof(double)) return JsonValue.Create((double)value);
            if (type.IsPrimitive) return JsonValue.Create(Convert.ToInt64(value));
            if (typeof(Object).IsAssignableFrom(type)) return new JsonObject { ["instanceID"] = value == null ? 0 : value.GetHashCode() };
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var arr = new JsonArray();
                if (value != null) foreach (object o in (IEnumerable)value) arr.Add(Write(o, element));
                return arr;
            }
            var node = new JsonObject();
            if (value == null) value = Create(type);
            foreach (FieldInfo f in Fields(type)) node[f.Name] = Write(f.GetValue(value), f.FieldType);
            return node;
        }

        static object Create(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        public static T FromJson<T>(string json)
        {
            return (T)Read(JsonNode.Parse(json), typeof(T), null);
        }

        static object Read(JsonNode node, Type type, object existing)
        {
            if (type.IsEnum) return Enum.ToObject(type, node == null ? 0 : node.GetValue<long>());
            if (type == typeof(string)) return node == null ? "" : node.GetValue<string>();
            if (type == typeof(bool)) return node != null && node.GetValue<bool>();
            if (type.IsPrimitive) return node == null ? Activator.CreateInstance(type) : Convert.ChangeType(node.GetValue<double>(), type);
            // When FromJson is called with a T derived from Object, this gives null. Unity throws
            // an ArgumentException for such types and points to FromJsonOverwrite instead.
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = (node as JsonArray ?? new JsonArray()).Select(n => Read(n, element, null)).ToList();
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object o in items) list.Add(o);
                return list;
            }
            object obj = existing ?? Create(type);
            JsonObject jo = node as JsonObject;
            if (jo == null) return obj;
            foreach (FieldInfo f in Fields(type))
            {
                JsonNode v;
                if (jo.TryGetPropertyValue(f.Name, out v)) f.SetValue(obj, Read(v, f.FieldType, null));
            }
            return obj;
        }
    }
}
