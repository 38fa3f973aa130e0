// Stand-in for the Unity engine's JsonUtility (engine stand-in; see README).
// Unity's rules: public or [SerializeField] instance fields that are not readonly or [NonSerialized];
// primitives, strings, enums (as numbers), Unity structs, [Serializable] classes/structs, arrays and
// List<T> of those. Engine objects and System types such as DateTime are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private const int MaxDepth = 10;

        /// <summary>
        /// The output is always compact here, because Unity's ToJson(obj, prettyPrint) overload
        /// does not exist in this stub, and neither does JsonUtility.FromJsonOverwrite.
        /// </summary>
        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            using (doc)
            {
                return (T)ReadObject(doc.RootElement, typeof(T), null, 0);
            }
        }

        private static List<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    {
                        continue;
                    }
                    if (IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            return list;
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static Type ElementType(Type t)
        {
            return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum)
            {
                return t != typeof(IntPtr) && t != typeof(UIntPtr);
            }
            if ((t.IsArray && t.GetArrayRank() == 1) || IsList(t))
            {
                Type e = ElementType(t);
                return !e.IsArray && !IsList(e) && IsSerializable(e);
            }
            if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType || t.IsPointer)
            {
                return false;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            bool system = t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."));
            return !system && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void WriteObject(StringBuilder sb, object obj, int depth)
        {
            sb.Append('{');
            if (depth <= MaxDepth)
            {
                bool first = true;
                foreach (FieldInfo f in Fields(obj.GetType()))
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    WriteString(sb, f.Name);
                    sb.Append(':');
                    WriteValue(sb, f.GetValue(obj), f.FieldType, depth + 1);
                }
            }
            sb.Append('}');
        }

        private static void WriteValue(StringBuilder sb, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                WriteString(sb, (string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                string s = type == typeof(float) ? ((float)value).ToString("R", CultureInfo.InvariantCulture)
                    : ((double)value).ToString("R", CultureInfo.InvariantCulture);
                sb.Append(s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s);
            }
            else if (type.IsEnum || type == typeof(char))
            {
                sb.Append(Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture));
            }
            else if (type.IsPrimitive)
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else if (type.IsArray || IsList(type))
            {
                sb.Append('[');
                if (value != null)
                {
                    bool first = true;
                    foreach (object item in (IEnumerable)value)
                    {
                        if (!first)
                        {
                            sb.Append(',');
                        }
                        first = false;
                        WriteValue(sb, item, ElementType(type), depth);
                    }
                }
                sb.Append(']');
            }
            else
            {
                // Unity has no null for plain classes: it writes a default instance.
                WriteObject(sb, value ?? Create(type), depth);
            }
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }

        private static object Create(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static object ReadObject(JsonElement e, Type type, object existing, int depth)
        {
            object obj = existing ?? Create(type);
            if (e.ValueKind != JsonValueKind.Object || depth > MaxDepth)
            {
                return obj;
            }
            foreach (FieldInfo f in Fields(type))
            {
                JsonElement p;
                if (e.TryGetProperty(f.Name, out p))
                {
                    f.SetValue(obj, ReadValue(p, f.FieldType, f.GetValue(obj), depth + 1));
                }
            }
            return obj;
        }

        private static object ReadValue(JsonElement e, Type type, object existing, int depth)
        {
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : existing;
            }
            if (type == typeof(bool))
            {
                return e.ValueKind == JsonValueKind.True ? true : e.ValueKind == JsonValueKind.False ? false : existing;
            }
            if (type.IsEnum || type.IsPrimitive)
            {
                if (e.ValueKind != JsonValueKind.Number)
                {
                    return existing;
                }
                long whole;
                if (type.IsEnum)
                {
                    return Enum.ToObject(type, e.TryGetInt64(out whole) ? whole : (long)e.GetDouble());
                }
                if (type == typeof(float) || type == typeof(double))
                {
                    return Convert.ChangeType(e.GetDouble(), type, CultureInfo.InvariantCulture);
                }
                return Convert.ChangeType(e.TryGetInt64(out whole) ? whole : (long)e.GetDouble(), type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray || IsList(type))
            {
                if (e.ValueKind != JsonValueKind.Array)
                {
                    return existing;
                }
                Type et = ElementType(type);
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(ReadValue(item, et, et.IsValueType ? Activator.CreateInstance(et) : null, depth));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(et, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return ReadObject(e, type, existing, depth);
        }
    }
}
