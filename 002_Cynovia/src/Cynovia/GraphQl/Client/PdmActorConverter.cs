/*
 * Newtonsoft converter that turns PdmActor JSON values into User objects, keyed on an email field,
 * for the settings the GraphQL client registers it in.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Cynovia.GraphQl.Client
{
    public class PdmActorConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(GraphQLCodeGen.Types.PdmActor);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var thing = JObject.Load(reader);
            // Only objects carrying email are supported, others throw; User isn't PdmActor, so
            // ToObject won't re-enter this converter.
            if (thing["email"] != null)
            {
                return thing.ToObject<GraphQLCodeGen.Types.User>(serializer);
            }
            else
            {
                throw new Exception("Type not supported");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
