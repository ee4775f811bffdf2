/*
 * Maps component replies to Json.NET targets whose property and field names are the JSON keys.
 * Data is the full component record with its creator, revisions, key/value specs, attached
 * documents and manufacturers, and each Manufacturer nests distributors, quotes, part numbers,
 * warranty, lead time and datasheet. RootObject wraps one Data and RootObjectInBulk a list of
 * them, each beside success and errors. In the CO region, componentsCO arrives as a JSON object,
 * and RolesConverter flattens it into the list of that object's property names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.ComponentsResponse.ComponentResponse
{
    public class Creator
    {
        public string _id { get; set; }
        public string email { get; set; }
        public string role { get; set; }
        public string lastName { get; set; }
        public string firstName { get; set; }
    }
    public class spec
    {
        public string key { get; set; }
        public string value { get; set; }
    }
    public class Revision
    {
        public string _id { get; set; }
        public string revision { get; set; }
    }

    public class Manufacturer
    {
        public string name { get; set; } 
        /// <summary>
        /// Starts empty so the constructor below can Add to it without a null check; with default
        /// Json.NET settings a parsed distributors array is appended into this same list.
        /// </summary>
        public List<Distributor> distributors { get; set; } = new List<Distributor>();
        public Mpn mpn { get; set; }
        public Warranty warranty { get; set; }
        public Datasheet datasheet { get; set; }
        public LeadTime leadTime { get; set; }
        public string description { get; set; }

        /// <summary>
        /// Builds a manufacturer from loose values: the mpn string becomes an Mpn with only key set
        /// and src left null, the one distributor becomes the sole list entry, and warranty,
        /// leadTime and description stay null.
        /// </summary>
        public Manufacturer(string name, string mpn, Distributor distributors, Datasheet datast)
        {
            this.name = name;
            this.mpn = new Mpn() { key = mpn };
            this.distributors.Add(distributors);
            this.datasheet = datast;
        }

        /// <summary>
        /// Json.NET uses this public parameterless constructor when deserializing, so parsed
        /// manufacturers start with an empty distributors list and take every value from the JSON
        /// properties.
        /// </summary>
        public Manufacturer()
        {
        }
    }

    public class Mpn
    {
        public string key { get; set; }
        public string src { get; set; }
    }

    public class Distributor
    {
        public Package package { get; set; }
        public List<Quotes> quotes { get; set; } = new List<Quotes>();
        public Dpn dpn { get; set; }
        public string description { get; set; }
        public string name { get; set; }
    }

    public class Package
    {
        public int quantity { get; set; }
        public string type { get; set; }
    }

    public class Quotes
    {
        public bool modified { get; set; }
        public string unitPriceState { get; set; }
        public string leadTimeState { get; set; }
        public bool isPrimary { get; set; }
        public LeadTime leadTime { get; set; }
        /// <summary>
        /// Nullable, so a missing or null minimum quantity reads as null instead of 0 or a
        /// conversion error.
        /// </summary>
        public int? minQuantity { get; set; }
        /// <summary>
        /// The price is kept as text, not as a number.
        /// </summary>
        public string unitPrice { get; set; }

    }

    public class LeadTime
    {
        public int value { get; set; }
        public string units { get; set; }
    }

    public class Dpn
    {
        public string key { get; set; }
        public string src { get; set; }
    }

    public class Warranty
    {
        public int value { get; set; }
        public string units { get; set; }
    }

    public class Datasheet
    {
        public List<object> mcmasterDocuments { get; set; }
        public string src { get; set; }
    }

    /// <summary>
    /// Uses public fields rather than properties; Json.NET fills public fields as well, so these
    /// bind by name just like the properties elsewhere.
    /// </summary>
    public class File
    {
        public bool archived;
        public string company;
        public Int64 created;
        public string creator;
        public string key;
        public string library;
        public string mime;
        public string mode;
        public string name;
        public string _id;
    }

    #region Version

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

    #endregion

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
        public string description { get; set; }
        public string mass { get; set; }
        public string ConfigurationName { get; set; }
        public bool ConfigurationExists { get; set; }
        public bool HasMultipleConfigurations { get; set; }
        public string ConfigID { get; set; }
        public Dictionary<string,string>  ConfigurationsHash { get;  set; }
        public string revision { get; set; }
        public string status { get; set; }
        public string cmpState { get; set; }
        public string procurement { get; set; }
        public List<Documents> documents { get; set; }
        /// <summary>
        /// Starts as an empty list, so a Data whose JSON has no manufacturers key still gives an
        /// empty list rather than null.
        /// </summary>
        public List<Manufacturer> manufacturers { get; set; } = new List<Manufacturer>();
        public long lastModified { get; set; }
        public string lastModifiedBy { get; set; }
        public bool modified { get; set; }
        public string eid { get; set; }
        public bool archived { get; set; }
        public long created { get; set; }
        public int releasesCount { get; set; }
        /// <summary>
        /// Held as a string, unlike the integer releasesCount.
        /// </summary>
        public string manufacturersCount { get; set; }
        public string VariantGroup { get; set; }
        public string RestoreVariantGroup { get; set; }
        public string conf { get; set; }
    }

    public class RootObject : IRootObject
    {
        public bool success { get; set; }
        public Data data { get; set; }
        public List<Error> errors { get; set; }
    }

    /// <summary>
    /// Same envelope as RootObject, but data is a list for replies that return several components
    /// at once.
    /// </summary>
    public class RootObjectInBulk : IRootObject
    {
        public bool success { get; set; }
        public List<Data> data { get; set; }
        public List<Error> errors { get; set; }
    }

    #region CO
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

    public class COData
    {
        /// <summary>
        /// The attribute sends this property through RolesConverter, so the JSON object under
        /// componentsCO becomes a list of its keys.
        /// </summary>
        [JsonConverter(typeof(RolesConverter))]
        public List<string> componentsCO { get; set; }
    }

    class RolesConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<string>);
        }

        /// <summary>
        /// Reads the value as a JObject and collects each property name in order; for example {"x":
        /// 1, "y": 2} gives ["x", "y"], and the values themselves are dropped.
        /// </summary>
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue,
                                        Newtonsoft.Json.JsonSerializer serializer)
        {
            try
            {
                Newtonsoft.Json.Linq.JObject obj = serializer.Deserialize<Newtonsoft.Json.Linq.JObject>(reader);

                List<string> stringsList = new List<string>();

                foreach (Newtonsoft.Json.Linq.JProperty p in obj.Properties())
                {
                    stringsList.Add(p.Name);
                }

                return stringsList;
            }
            catch (Exception e)
            {
                // Any failure, such as an array or a null where an object is expected, yields an
                // empty list instead of an exception.
                return new List<string>();
            }
        }

        /// <summary>
        /// Writes the list straight through the serializer, so on output the names appear as a JSON
        /// array rather than in the object shape that ReadJson accepts.
        /// </summary>
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value,
                                       Newtonsoft.Json.JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
    #endregion
}
