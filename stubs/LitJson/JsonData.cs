// Stand-in for LitJson's LitJson.JsonData: a JSON node (object with ordered keys, array, string, int, long, double or bool) read and written with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace LitJson
{
    [JsonConverter(typeof(JsonDataConverter))]
    public class JsonData
    {
        private enum Kind { None, Object, Array, String, Int, Long, Double, Boolean }

        private Kind kind;
        private object scalar;
        private List<JsonData> items;                    // array elements
        private List<string> keys;                       // object keys, in insertion order
        private Dictionary<string, JsonData> members;    // object members; JSON null is kept as a null JsonData, as LitJson does

        public JsonData() { }

        private JsonData(Kind kind, object scalar)
        {
            this.kind = kind;
            this.scalar = scalar;
        }

        public bool IsArray => kind == Kind.Array;

        public int Count
        {
            get
            {
                if (kind == Kind.Array) return items.Count;
                if (kind == Kind.Object) return keys.Count;
                throw new InvalidOperationException("JsonData instance is not an array or an object");
            }
        }

        public JsonData this[string name]
        {
            get
            {
                EnsureObject();
                return members[name];
            }
            set
            {
                EnsureObject();
                if (!members.ContainsKey(name)) keys.Add(name);
                members[name] = value;
            }
        }

        // On an array, the element; on an object, the value of the index-th member (in insertion order), as LitJson does.
        public JsonData this[int index]
        {
            get
            {
                if (kind == Kind.Array) return items[index];
                if (kind == Kind.Object) return members[keys[index]];
                throw new InvalidOperationException("JsonData instance is not an array or an object");
            }
        }

        public static implicit operator JsonData(string value) => new JsonData(Kind.String, value);

        public static explicit operator string(JsonData data)
        {
            if (data == null) return null;
            if (data.kind != Kind.String) throw new InvalidCastException("Instance of JsonData doesn't hold a string");
            return (string)data.scalar;
        }

        public static explicit operator int(JsonData data)
        {
            if (data == null || data.kind != Kind.Int) throw new InvalidCastException("Instance of JsonData doesn't hold an int");
            return (int)data.scalar;
        }

        public static explicit operator bool(JsonData data)
        {
            if (data == null || data.kind != Kind.Boolean) throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");
            return (bool)data.scalar;
        }

        public string ToJson()
        {
            var text = new StringWriter(CultureInfo.InvariantCulture);
            using (var writer = new JsonTextWriter(text) { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii })
                Write(writer, this);
            return text.ToString();
        }

        // A string node gives the string itself, a number or bool its value, as LitJson does.
        public override string ToString()
        {
            switch (kind)
            {
                case Kind.String: return (string)scalar;
                case Kind.Int: return ((int)scalar).ToString(CultureInfo.InvariantCulture);
                case Kind.Long: return ((long)scalar).ToString(CultureInfo.InvariantCulture);
                case Kind.Double: return ((double)scalar).ToString(CultureInfo.InvariantCulture);
                case Kind.Boolean: return ((bool)scalar).ToString();
                case Kind.Array: return "JsonData array";
                case Kind.Object: return "JsonData object";
                default: return "Uninitialized JsonData";
            }
        }

        private void EnsureObject()
        {
            if (kind == Kind.Object) return;
            if (kind != Kind.None) throw new InvalidOperationException("JsonData instance is not an object");
            kind = Kind.Object;
            keys = new List<string>();
            members = new Dictionary<string, JsonData>();
        }

        // Reads the value at the reader's current token; JSON null gives null, as in LitJson.
        internal static JsonData Read(JsonReader reader)
        {
            while (reader.TokenType == JsonToken.Comment && reader.Read()) { }
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                case JsonToken.StartObject:
                {
                    var data = new JsonData();
                    data.EnsureObject();
                    while (ReadNext(reader) != JsonToken.EndObject)
                    {
                        string name = (string)reader.Value;
                        ReadNext(reader);
                        data[name] = Read(reader);
                    }
                    return data;
                }
                case JsonToken.StartArray:
                {
                    var data = new JsonData { kind = Kind.Array, items = new List<JsonData>() };
                    while (ReadNext(reader) != JsonToken.EndArray)
                        data.items.Add(Read(reader));
                    return data;
                }
                case JsonToken.Integer:
                    if (reader.Value is long l)
                        return l >= int.MinValue && l <= int.MaxValue ? new JsonData(Kind.Int, (int)l) : new JsonData(Kind.Long, l);
                    return new JsonData(Kind.Double, Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
                case JsonToken.Float:
                    return new JsonData(Kind.Double, Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
                case JsonToken.Boolean:
                    return new JsonData(Kind.Boolean, (bool)reader.Value);
                case JsonToken.String:
                    return new JsonData(Kind.String, (string)reader.Value);
                case JsonToken.Date:
                    return new JsonData(Kind.String, ((DateTime)reader.Value).ToString("o", CultureInfo.InvariantCulture));
                case JsonToken.Bytes:
                    return new JsonData(Kind.String, Convert.ToBase64String((byte[])reader.Value));
                default:
                    throw new JsonReaderException("Unexpected JSON token " + reader.TokenType);
            }
        }

        private static JsonToken ReadNext(JsonReader reader)
        {
            do
            {
                if (!reader.Read()) throw new JsonReaderException("Unexpected end of JSON text");
            } while (reader.TokenType == JsonToken.Comment);
            return reader.TokenType;
        }

        internal static void Write(JsonWriter writer, JsonData data)
        {
            if (data == null)
            {
                writer.WriteNull();
                return;
            }
            switch (data.kind)
            {
                case Kind.Object:
                    writer.WriteStartObject();
                    foreach (string key in data.keys)
                    {
                        writer.WritePropertyName(key);
                        Write(writer, data.members[key]);
                    }
                    writer.WriteEndObject();
                    break;
                case Kind.Array:
                    writer.WriteStartArray();
                    foreach (JsonData item in data.items) Write(writer, item);
                    writer.WriteEndArray();
                    break;
                case Kind.String: writer.WriteValue((string)data.scalar); break;
                case Kind.Int: writer.WriteValue((int)data.scalar); break;
                case Kind.Long: writer.WriteValue((long)data.scalar); break;
                case Kind.Double: writer.WriteValue((double)data.scalar); break;
                case Kind.Boolean: writer.WriteValue((bool)data.scalar); break;
                default: writer.WriteNull(); break;
            }
        }
    }
}
