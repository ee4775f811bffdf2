/*
 * Response shapes for component calls, in two namespaces: the create call's result, where data is
 * a plain string, and full component records. A component record (Data) carries revisions, specs,
 * manufacturers and documents, where each document pairs file metadata with revision, status and
 * type specs. RootObject wraps one record and RootObjectInBulk a list of them. COResponse wraps
 * change-order data whose JSON arrives as an object; RolesConverter reduces that object to its key
 * names.
 */
using Newtonsoft.Json;
using PLM_CAD.Core.Models.Suppliers;
using PLM_CAD.Core.Web.Models.Json.v1;
using System;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.ComponentsResponse.CreateComponentResponse
{
    /// <summary>
    /// Create result: data is a single string, unlike the record types below, and _id sits beside
    /// it at the top level.
    /// </summary>
    public class ComponentResponse : IRootObject
    {
        public string _id { get; set; }
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public string data { get; set; }
    }

}

namespace PLM_CAD_SWX.Api.Models.Json.v1.ComponentsResponse.ComponentResponse
{
    /// <summary>
    /// File and DocSpecs use public fields rather than properties; the JSON reader fills both in
    /// the same way.
    /// </summary>
    public class File
    {
        public bool archived;
        public string company;
        public long created;
        public string creator;
        public string key;
        public string library;
        public string mime;
        public string mode;
        public string name;
        public string _id;
    }

    public class DocSpecs
    {
        public string revision;
        public string status;
        public string type;
    }

    public class Documents
    {
        public File file { get; set; }
        public DocSpecs specs { get; set; }
    }

    public class Data
    {
        public string _id { get; set; }
        public string cpn { get; set; }
        public string category { get; set; }
        public string name { get; set; }
        public string company { get; set; }
        public Creator creator { get; set; }
        public string cpnVariant { get; set; }
        public List<Revision> revisions { get; set; }
        public List<spec> specs { get; set; }
        /// <summary>
        /// Only this list starts out empty, so it is non-null when the JSON leaves the key out; the
        /// other lists stay null in that case.
        /// </summary>
        public List<Manufacturer> manufacturers { get; set; } = new List<Manufacturer>();
        public string description { get; set; }
        public string mass { get; set; }
        public string ConfigurationName { get; set; }
        public bool ConfigurationExists { get; set; }
        public bool HasMultipleConfigurations { get; set; }
        public string ConfigID { get; set; }
        public Dictionary<string, string> ConfigurationsHash { get; set; }
        public string revision { get; set; }
        public string status { get; set; }
        public string cmpState { get; set; }
        public string procurement { get; set; }
        public List<Documents> documents { get; set; }
        public long lastModified { get; set; }
        public string lastModifiedBy { get; set; }
        public bool modified { get; set; }
        public string eid { get; set; }
        public bool archived { get; set; }
        public long created { get; set; }
        public int releasesCount { get; set; }
        public string manufacturersCount { get; set; }
        public string VariantGroup { get; set; }
        public string RestoreVariantGroup { get; set; }
        public string conf { get; set; }
    };

    public class RootObject : IRootObject
    {
        public bool success { get; set; }
        public Data data { get; set; }
        public List<Error> errors { get; set; }
    }

    /// <summary>
    /// Same record as RootObject, but data is a list, for calls that return many components at
    /// once.
    /// </summary>
    public class RootObjectInBulk : IRootObject
    {
        public bool success { get; set; }
        public List<Data> data { get; set; }
        public List<Error> errors { get; set; }
    }

    public class COObject
    {
        public string _id { get; set; }
        public string con { get; set; }
        public string name { get; set; }
    }

    public class COResponse : IRootObject
    {
        public bool success { get; set; }
        public COData data { get; set; }
        public List<Error> errors { get; set; }
    }

    /// <summary>
    /// componentsCO is read through RolesConverter, so it ends up holding key names, not values.
    /// </summary>
    public class COData
    {
        [JsonConverter(typeof(RolesConverter))]
        public List<string> componentsCO { get; set; }
    }

    class RolesConverter : JsonConverter
    {
        /// <summary>
        /// Accepts only List&lt;string&gt;, the type of the property it decorates.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return (objectType == (typeof(List<string>)));
        }

        /// <summary>
        /// Reads the whole JSON value at the reader as one object and keeps only its property
        /// names, in document order; every value is discarded.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                var obj = serializer.Deserialize<Newtonsoft.Json.Linq.JObject>(reader);
                var temp = new List<string>();
                // For {"a": 1, "b": {}} the loop adds "a" then "b", giving ["a", "b"].
                foreach (var item in obj.Properties())
                {
                    temp.Add(item.Name);
                }
                return temp;
            }
            catch
            {
                // Any failure yields an empty list instead of an exception. For example, a JSON
                // array cannot be read as an object. A JSON null gives a null object, so calling
                // Properties throws and lands here.
                return new List<string>();
            }
        }

        /// <summary>
        /// Writing is not supported, so serializing a COData that holds this property throws
        /// NotSupportedException.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
