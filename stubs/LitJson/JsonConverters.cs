// Stand-in support for LitJson: Newtonsoft.Json converters so that JsonData and the Anti-Cheat obscured types go to and from plain JSON values.
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

namespace LitJson
{
    internal sealed class JsonDataConverter : JsonConverter<JsonData>
    {
        public override void WriteJson(JsonWriter writer, JsonData value, JsonSerializer serializer) => JsonData.Write(writer, value);

        public override JsonData ReadJson(JsonReader reader, Type objectType, JsonData existingValue, bool hasExistingValue, JsonSerializer serializer)
            => JsonData.Read(reader);
    }

    internal sealed class ObscuredIntConverter : JsonConverter<ObscuredInt>
    {
        public override void WriteJson(JsonWriter writer, ObscuredInt value, JsonSerializer serializer) => writer.WriteValue((int)value);

        public override ObscuredInt ReadJson(JsonReader reader, Type objectType, ObscuredInt existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Integer:
                case JsonToken.Float: return Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.String: return int.Parse((string)reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.Null: return 0;
                default: throw new JsonSerializationException("Cannot read an ObscuredInt from " + reader.TokenType);
            }
        }
    }

    internal sealed class ObscuredFloatConverter : JsonConverter<ObscuredFloat>
    {
        public override void WriteJson(JsonWriter writer, ObscuredFloat value, JsonSerializer serializer) => writer.WriteValue((float)value);

        public override ObscuredFloat ReadJson(JsonReader reader, Type objectType, ObscuredFloat existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Integer:
                case JsonToken.Float: return Convert.ToSingle(reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.String: return float.Parse((string)reader.Value, CultureInfo.InvariantCulture);
                case JsonToken.Null: return 0f;
                default: throw new JsonSerializationException("Cannot read an ObscuredFloat from " + reader.TokenType);
            }
        }
    }

    internal sealed class ObscuredBoolConverter : JsonConverter<ObscuredBool>
    {
        public override void WriteJson(JsonWriter writer, ObscuredBool value, JsonSerializer serializer) => writer.WriteValue((bool)value);

        public override ObscuredBool ReadJson(JsonReader reader, Type objectType, ObscuredBool existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Boolean: return (bool)reader.Value;
                case JsonToken.Integer: return Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture) != 0;
                case JsonToken.String: return bool.Parse((string)reader.Value);
                case JsonToken.Null: return false;
                default: throw new JsonSerializationException("Cannot read an ObscuredBool from " + reader.TokenType);
            }
        }
    }
}
