// Stand-in for LitJson's LitJson.JsonMapper: maps objects (public fields and properties, lists, arrays, string-keyed dictionaries) to and from JSON through Newtonsoft.Json.
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace LitJson
{
    public class JsonMapper
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicMembersResolver(),
            // LitJson builds new lists/objects for members instead of filling the ones a constructor made.
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
            DateParseHandling = DateParseHandling.None,
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
            FloatParseHandling = FloatParseHandling.Double,
            StringEscapeHandling = StringEscapeHandling.EscapeNonAscii,
            Culture = CultureInfo.InvariantCulture,
            Converters = { new ObscuredIntConverter(), new ObscuredFloatConverter(), new ObscuredBoolConverter() },
        };

        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, Settings);

        // Empty text gives an uninitialized JsonData and "null" gives null, as with LitJson.
        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json ?? string.Empty)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                if (!reader.Read()) return new JsonData();
                return JsonData.Read(reader);
            }
        }

        public static T ToObject<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);

        // Public instance fields and properties (Newtonsoft's defaults, which skip indexers and only read get-only
        // properties), plus writable readonly fields, which LitJson also sets; properties come first, as in LitJson.
        private sealed class PublicMembersResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Order = member is FieldInfo ? 1 : 0;
                if (member is FieldInfo field && field.IsInitOnly && !field.IsStatic)
                {
                    property.Writable = true;
                    property.ValueProvider = new ReflectionValueProvider(field);
                }
                return property;
            }
        }
    }
}
