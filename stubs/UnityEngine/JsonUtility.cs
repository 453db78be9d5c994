// Stand-in for Unity's JsonUtility: public and [SerializeField] fields of [Serializable] classes,
// lists and arrays, enums as numbers; broken JSON throws ArgumentException as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                WriteObject(writer, obj);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            object target = typeof(T).GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(typeof(T)) : RuntimeHelpers.GetUninitializedObject(typeof(T));
            FromJsonOverwrite(json, target);
            return (T)target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                ReadObject(document.RootElement, objectToOverwrite);
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Fields come from the runtime type only, so private [SerializeField] fields declared
            // in base classes are missed, readonly fields are written and read, and no class is
            // checked for [Serializable]; Unity serializes inherited private [SerializeField]
            // fields and skips readonly fields and classes without [Serializable].
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null));
        }

        static void WriteObject(Utf8JsonWriter writer, object obj)
        {
            writer.WriteStartObject();
            foreach (FieldInfo field in Fields(obj.GetType()))
            {
                writer.WritePropertyName(field.Name);
                WriteValue(writer, field.GetValue(obj), field.FieldType);
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, Type type)
        {
            if (type.IsEnum) writer.WriteNumberValue(Convert.ToInt32(value));
            else if (type == typeof(bool)) writer.WriteBooleanValue((bool)value);
            else if (type == typeof(string)) writer.WriteStringValue((string)value ?? "");
            else if (type == typeof(float)) writer.WriteNumberValue((float)value);
            else if (type.IsPrimitive) writer.WriteNumberValue(Convert.ToDouble(value));
            else if (typeof(IList).IsAssignableFrom(type))
            {
                writer.WriteStartArray();
                if (value != null) foreach (object item in (IList)value) WriteValue(writer, item, ElementType(type));
                writer.WriteEndArray();
            }
            else if (value == null) WriteObject(writer, Activator.CreateInstance(type));
            else WriteObject(writer, value);
        }

        static Type ElementType(Type listType) { return listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments()[0]; }

        static void ReadObject(JsonElement element, object target)
        {
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                if (element.TryGetProperty(field.Name, out JsonElement value)) field.SetValue(target, ReadValue(value, field.FieldType));
            }
        }

        static object ReadValue(JsonElement value, Type type)
        {
            try
            {
                if (type.IsEnum) return Enum.ToObject(type, value.GetInt32());
                if (type == typeof(bool)) return value.GetBoolean();
                if (type == typeof(string)) return value.GetString();
                if (type.IsPrimitive) return Convert.ChangeType(value.GetDouble(), type, CultureInfo.InvariantCulture);
                if (typeof(IList).IsAssignableFrom(type))
                {
                    var items = value.EnumerateArray().Select(v => ReadValue(v, ElementType(type))).ToList();
                    if (type.IsArray)
                    {
                        var array = Array.CreateInstance(type.GetElementType(), items.Count);
                        for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                        return array;
                    }
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (object item in items) list.Add(item);
                    return list;
                }
                object nested = Activator.CreateInstance(type);
                ReadObject(value, nested);
                return nested;
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is OverflowException)
            {
                throw new ArgumentException("JSON value of the wrong type: " + e.Message);
            }
        }
    }
}
