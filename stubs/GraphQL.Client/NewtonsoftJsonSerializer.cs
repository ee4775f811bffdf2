// Stand-in for the GraphQL.Client library (GraphQL.Client.Serializer.Newtonsoft), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using Newtonsoft.Json;

namespace GraphQL.Client.Serializer.Newtonsoft
{
    /// <summary>Writes requests and reads replies with the settings the caller gives.</summary>
    public class NewtonsoftJsonSerializer
    {
        public NewtonsoftJsonSerializer(JsonSerializerSettings settings)
        {
            Settings = settings ?? new JsonSerializerSettings();
        }

        public JsonSerializerSettings Settings { get; }

        public string Serialize(object value) => JsonConvert.SerializeObject(value, Settings);

        public T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);
    }
}
