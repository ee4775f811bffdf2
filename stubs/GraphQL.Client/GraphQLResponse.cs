// Stand-in for the GraphQL.Client library (GraphQL.Primitives), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GraphQL
{
    /// <summary>The reply to a request: the data and the errors the server returned.</summary>
    public class GraphQLResponse<T>
    {
        [JsonProperty("data")]
        public T Data { get; set; }

        [JsonProperty("errors")]
        public GraphQLError[] Errors { get; set; }
    }

    public class GraphQLError
    {
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>Nested objects are read as dictionaries and arrays as lists of objects.</summary>
        [JsonProperty("extensions")]
        [JsonConverter(typeof(MapConverter))]
        public Dictionary<string, object> Extensions { get; set; }
    }

    /// <summary>Reads a JSON object as nested Dictionary&lt;string, object&gt; and List&lt;object&gt; values.</summary>
    internal class MapConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Dictionary<string, object>);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return ToPlain(JToken.Load(reader));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JToken.FromObject(value).WriteTo(writer);
        }

        private static object ToPlain(JToken token)
        {
            switch (token)
            {
                case JObject obj:
                    return obj.Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JArray array:
                    return array.Select(ToPlain).ToList();
                case JValue value:
                    return value.Value;
                default:
                    return null;
            }
        }
    }
}
