// Stand-in for the GraphQL.Client library (GraphQL.Client.Serializer.Newtonsoft), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using Newtonsoft.Json;

namespace GraphQL.Client.Serializer.Newtonsoft
{
    /// <summary>Writes requests and reads replies with the settings the caller gives.</summary>
    public class NewtonsoftJsonSerializer
    {
        private readonly JsonSerializerSettings settings;

        public NewtonsoftJsonSerializer(JsonSerializerSettings settings)
        {
            this.settings = settings;
        }

        public string Serialize(object value) => JsonConvert.SerializeObject(value, settings);

        public T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
    }
}
