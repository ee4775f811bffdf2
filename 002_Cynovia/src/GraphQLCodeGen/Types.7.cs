/*
 * Declares GraphQL data shapes: output classes whose properties are bound to JSON field names
 * through JsonProperty, and input classes that turn themselves into a map of fields to send. Every
 * input class carries the same GetInputObject, which reflects over its own public properties,
 * reads each value and copies it into a new ExpandoObject. A property whose value is null is left
 * out unless it is marked JsonRequired. Nested input objects and lists are stored as the same
 * instances, without calling their own GetInputObject. No state is shared between calls: each call
 * builds a fresh map from the current property values.
 */
using System;
using System.Collections.Generic;
using GraphQL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GraphQLCodeGen
{
    namespace Types
    {

        public partial class Quote
        {
            /// <summary>
            /// Nullable, so a quote whose JSON has no unitPrice deserializes with null rather than
            /// zero.
            /// </summary>
            [JsonProperty("unitPrice")]
            public double? unitPrice { get; set; }
        }

        /// <summary>
        /// Input counterpart of Quote; leadTime is its only required field, so it is the only key
        /// GetInputObject writes even when the value is null.
        /// </summary>
        public class QuoteInput
        {
            /// <summary>
            /// Nullable so that "not set" (null) can be told apart from false; GetInputObject
            /// leaves null out but sends an explicit false.
            /// </summary>
            public bool? isPrimary { get; set; }
            /// <summary>
            /// Required is the DataAnnotations validation marker, while JsonRequired is the
            /// attribute GetInputObject checks; without JsonRequired, a null leadTime would be
            /// dropped from the map instead of being sent as null.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            [JsonRequired]
            public LeadTimeInput leadTime { get; set; }
            /// <summary>
            /// Both bounds are nullable doubles, and nothing here checks that minQuantity is at
            /// most maxQuantity.
            /// </summary>
            public double? maxQuantity { get; set; }
            public double? minQuantity { get; set; }
            public double? unitPrice { get; set; }
            /// <summary>
            /// Builds the field map by reflection, so a property added to the class is picked up
            /// with no change here. Example: with leadTime null, unitPrice 2.5 and the rest unset,
            /// the map holds leadTime = null because it is required, and unitPrice = 2.5;
            /// isPrimary, minQuantity and maxQuantity are left out because they are null.
            /// </summary>
            public object GetInputObject()
            {
                // ExpandoObject implements IDictionary<string, object>, so keys can be set by name
                // here and the result can later be read as a dynamic object with matching members.
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                // GetProperties returns the public properties; GetInputObject is a method and so
                // never becomes a key. Keys are the C# property names exactly as written, because
                // input classes have no JsonProperty renaming, and they appear in the order
                // reflection returns them.
                foreach (var p in this.GetType().GetProperties())
                {
                    // The value comes back boxed as object; a nullable property holding no value
                    // comes back as a plain null reference.
                    var value = p.GetValue(this);
                    // For reference types the baseline is null. Nullable<T> also counts as a value
                    // type, and Activator.CreateInstance on it yields null because an empty
                    // nullable boxes to null, so for these properties too, null is the value
                    // treated as unset.
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    // A property is kept when it carries JsonRequired, even if it is null, or when
                    // its value differs from the baseline. Optional properties that are null are
                    // skipped, which lets a caller send only the fields it has set.
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute),false).Length > 0 || value != defval))
                    {
                        // The value is stored as it is: nested input objects and lists go in as
                        // the same instances and are not converted.
                        expando[p.Name] = value;
                    }
                }
                // A new expando is built on each call, so reassigning a property afterwards does
                // not change a map that has already been returned.
                return expando;
            }
        }







        /// <summary>
        /// lastUsed is a non-nullable DateTime, so when the field is absent from the JSON it stays
        /// DateTime.MinValue rather than null.
        /// </summary>
        public class RememberUserDevice
        {
            [JsonProperty("device")]
            public string device { get; set; }
            [JsonProperty("lastUsed")]
            public DateTime lastUsed { get; set; }
        }

        /// <summary>
        /// Binding follows the JsonProperty strings; here they match the C# names one for one.
        /// </summary>
        public class RolledUpCost
        {
            [JsonProperty("dpn")]
            public string dpn { get; set; }
            [JsonProperty("distributor")]
            public string distributor { get; set; }
            [JsonProperty("manufacturer")]
            public string manufacturer { get; set; }
            [JsonProperty("mpn")]
            public string mpn { get; set; }
        }

        /// <summary>
        /// Input form of RolledUpCost, used by UpdateProductInput.rolledUpCost; manufacturer is its
        /// only required field.
        /// </summary>
        public class RolledUpCostInput
        {
            public string dpn { get; set; }
            public string distributor { get; set; }
            /// <summary>
            /// Because of JsonRequired, the map always has a manufacturer key, with a null value if
            /// the property was never set.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            [JsonRequired]
            public string manufacturer { get; set; }
            public string mpn { get; set; }
            /// <summary>
            /// Same reflection copy as QuoteInput.GetInputObject. Example: with manufacturer "X"
            /// and the other three null, the map is {manufacturer: "X"}.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }







        /// <summary>
        /// Search filter with a single-value form and a list form for most fields. No property is
        /// marked JsonRequired, so only the fields that are set are emitted, and an instance with
        /// nothing set yields an empty map.
        /// </summary>
        public class SearchFields
        {
            public string catGroup { get; set; }
            /// <summary>
            /// The single and list forms are independent properties; nothing here keeps them
            /// consistent, and both are sent when both are set.
            /// </summary>
            public List<string> catGroupList { get; set; }
            public string family { get; set; }
            public List<string> familyList { get; set; }
            public string category { get; set; }
            public List<string> categoryList { get; set; }
            public string cpn { get; set; }
            public string customSpecs { get; set; }
            public List<string> customSpecsList { get; set; }
            /// <summary>
            /// customSpecsValueList and specValueList hold ComponentSpecs objects rather than
            /// strings, and those objects go into the map unchanged.
            /// </summary>
            public List<ComponentSpecs> customSpecsValueList { get; set; }
            public List<string> cpnList { get; set; }
            public string description { get; set; }
            public List<string> descriptionList { get; set; }
            /// <summary>
            /// dist_desc, dist_desc_list, mfr_desc and mfr_desc_list keep their underscores as map
            /// keys, because keys come straight from the property names.
            /// </summary>
            public string dist_desc { get; set; }
            public List<string> dist_desc_list { get; set; }
            public string distributor { get; set; }
            public List<string> distributorList { get; set; }
            public string dpn { get; set; }
            public List<string> dpnList { get; set; }
            public string eid { get; set; }
            public List<string> eidList { get; set; }
            /// <summary>
            /// Nullable bool: null leaves this filter out, while an explicit false is sent.
            /// </summary>
            public bool? favorite { get; set; }
            /// <summary>
            /// List&lt;bool&gt; entries cannot be null; an empty list is still a non-null value and
            /// is sent as an empty list.
            /// </summary>
            public List<bool> favoriteList { get; set; }
            public string global { get; set; }
            public List<string> globalList { get; set; }
            public string manufacturer { get; set; }
            public List<string> manufacturerList { get; set; }
            public string mfr_desc { get; set; }
            public List<string> mfr_desc_list { get; set; }
            public bool? modified { get; set; }
            public List<bool> modifiedList { get; set; }
            public string mpn { get; set; }
            public List<string> mpnList { get; set; }
            public string name { get; set; }
            public List<string> nameList { get; set; }
            public string procurement { get; set; }
            public List<string> procurementList { get; set; }
            public string revisionValue { get; set; }
            public List<string> revisionValueList { get; set; }
            public string specs { get; set; }
            public List<string> specsList { get; set; }
            public string status { get; set; }
            public List<string> statusList { get; set; }
            public string vendor { get; set; }
            public List<string> vendorList { get; set; }
            public List<ComponentSpecs> specValueList { get; set; }
            /// <summary>
            /// Same copy as the other inputs. A search that sets only mpn = "ABC" produces the
            /// one-key map {mpn: "ABC"}.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }





        /// <summary>
        /// company and creator deserialize into nested Company and User objects. User in turn holds
        /// a list of SolidworksAnalytics, so the two types can nest as deep as the response goes.
        /// </summary>
        public class SolidworksAnalytics
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("addInVersion")]
            public string addInVersion { get; set; }
            [JsonProperty("company")]
            public Company company { get; set; }
            [JsonProperty("created")]
            public DateTime created { get; set; }
            [JsonProperty("creator")]
            public User creator { get; set; }
            [JsonProperty("osVersion")]
            public string osVersion { get; set; }
            [JsonProperty("swxVersion")]
            public string swxVersion { get; set; }
        }

        /// <summary>
        /// type is a nullable enum, so a response without it reads as null; allowedValues stays
        /// null, not an empty list, when the field is absent.
        /// </summary>
        public class Spec
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("allowedValues")]
            public List<string> allowedValues { get; set; }
            [JsonProperty("company")]
            public Company company { get; set; }
            [JsonProperty("defaultValue")]
            public string defaultValue { get; set; }
            /// <summary>
            /// Nullable, so a missing or null type in the JSON leaves this null instead of the
            /// enum's first member.
            /// </summary>
            [JsonProperty("type")]
            public SpecType? type { get; set; }
            [JsonProperty("isPcb")]
            public bool? isPcb { get; set; }
            [JsonProperty("isDropDown")]
            public bool? isDropDown { get; set; }
            [JsonProperty("isRequired")]
            public bool? isRequired { get; set; }
            [JsonProperty("name")]
            public string name { get; set; }
        }

        public class Subdomain
        {
            [JsonProperty("forwardTo")]
            public string forwardTo { get; set; }
        }

        /// <summary>
        /// No property is required, so the map holds only the nullable fields that are set, plus
        /// paidDate.
        /// </summary>
        public class SubscriptionInput
        {
            public bool? active { get; set; }
            public string duration { get; set; }
            public int? maxUsers { get; set; }
            public int? maxRoUsers { get; set; }
            public string package { get; set; }
            /// <summary>
            /// paidDate is a non-nullable DateTime and can never be null, so GetInputObject
            /// includes it on every call, even when it is left at DateTime.MinValue; the nullable
            /// fields beside it are dropped when null.
            /// </summary>
            public DateTime paidDate { get; set; }
            /// <summary>
            /// Example: with active = true, maxUsers = 5 and everything else unset, the map holds
            /// active, maxUsers and paidDate.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }







        /// <summary>
        /// Output pair of an email and a nested User object.
        /// </summary>
        public class TeamStruct
        {
            [JsonProperty("email")]
            public string email { get; set; }
            [JsonProperty("user")]
            public User user { get; set; }
        }

        /// <summary>
        /// Input counterpart of TeamStruct; it refers to the user by a userId string instead of a
        /// nested object.
        /// </summary>
        public class TeamStructInput
        {
            /// <summary>
            /// Required, so the email key is present in every map this class returns.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            [JsonRequired]
            public string email { get; set; }
            public string userId { get; set; }
            /// <summary>
            /// Example: email set and userId null gives {email: ...}; both null still gives {email:
            /// null}.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// expiry is non-nullable, so when the field is absent from the JSON it reads as
        /// DateTime.MinValue.
        /// </summary>
        public class Token
        {
            [JsonProperty("expiry")]
            public DateTime expiry { get; set; }
            [JsonProperty("secret")]
            public string secret { get; set; }
        }

        public class TokenInput
        {
            /// <summary>
            /// As with SubscriptionInput.paidDate, this non-nullable DateTime is included in every
            /// map; secret is dropped when null.
            /// </summary>
            public DateTime expiry { get; set; }
            public string secret { get; set; }
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// Converts itself to a map the same way the input classes do; it has a category and a
        /// name.
        /// </summary>
        public class TwoVariableCpnCategory
        {
            public string category { get; set; }
            public string name { get; set; }
            /// <summary>
            /// Neither field is required, so an instance with both null yields an empty map.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }



        /// <summary>
        /// Input for updating a change order; id is its only required field.
        /// </summary>
        public class UpdateChangeOrderInput
        {
            public string description { get; set; }
            /// <summary>
            /// erpOptions is placed in the map as the ChangeOrderErpOptionsInput instance itself.
            /// </summary>
            public ChangeOrderErpOptionsInput erpOptions { get; set; }
            [System.ComponentModel.DataAnnotations.Required]
            [JsonRequired]
            public string id { get; set; }
            public string name { get; set; }
            /// <summary>
            /// Example: id "c1" with only name "Rev B" set gives {id: "c1", name: "Rev B"}; an
            /// unset id still appears, as null.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// Company update keyed by the required id; every other field is sent only when it is
        /// non-null.
        /// </summary>
        public class UpdateCompanyInput
        {
            [System.ComponentModel.DataAnnotations.Required]
            [JsonRequired]
            public string id { get; set; }
            public AddressInput address { get; set; }
            public bool? archived { get; set; }
            public string externalId { get; set; }
            /// <summary>
            /// integrations is typed as object, so whatever is assigned passes into the map
            /// unchanged.
            /// </summary>
            public object integrations { get; set; }
            public bool? isEnabledCustomCategory { get; set; }
            public string logoId { get; set; }
            public string name { get; set; }
            public List<string> onshapeRegisteredCompanies { get; set; }
            /// <summary>
            /// Nullable enum: null leaves the key out, and any set member is sent as the enum
            /// value.
            /// </summary>
            public RevisionScheme? revisionScheme { get; set; }
            public CompanySettingsInput settings { get; set; }
            /// <summary>
            /// Each SubscriptionInput in the list keeps its own properties; this method does not
            /// turn the elements into maps.
            /// </summary>
            public List<SubscriptionInput> subscriptions { get; set; }
            public string website { get; set; }
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// Unlike the other update inputs here, id has no required attributes, so a null id is left
        /// out of the map.
        /// </summary>
        public class UpdateComponentInput
        {
            public string id { get; set; }
            public bool? archived { get; set; }
            public string category { get; set; }
            /// <summary>
            /// children, customSpecs, documentLinks, manufacturers and specs are lists of other
            /// input types, placed in the map by reference.
            /// </summary>
            public List<AssemblyChildInput> children { get; set; }
            public CpnInput cpn { get; set; }
            public List<CustomSpecInput> customSpecs { get; set; }
            public string description { get; set; }
            public List<DocumentLinkInput> documentLinks { get; set; }
            public string eid { get; set; }
            public string family { get; set; }
            public string familyCategory { get; set; }
            public List<string> imageIds { get; set; }
            public string libraryId { get; set; }
            public List<ManufacturerInput> manufacturers { get; set; }
            public double? mass { get; set; }
            public EnvironmentMode? mode { get; set; }
            public string name { get; set; }
            public bool? overrideDesignStatus { get; set; }
            public ProcurementType? procurement { get; set; }
            public bool? revert { get; set; }
            public bool? revisionManaged { get; set; }
            public string revisionValue { get; set; }
            public RevisionSection? section { get; set; }
            public bool? skipRevision { get; set; }
            public List<ComponentSpecInput> specs { get; set; }
            public DesignStatus? status { get; set; }
            public string suffix { get; set; }
            public ComponentUnitMeasure? unitOfMeasure { get; set; }
            public string variantRootId { get; set; }
            public string vendorId { get; set; }
            public ComponentVendorInfoInput vendorInfo { get; set; }
            /// <summary>
            /// Example: mass = 0 is sent, because only null counts as unset; mass = null leaves the
            /// key out.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// Library update input whose id is required and therefore always present in the map.
        /// </summary>
        public class UpdateLibraryInput
        {
            [System.ComponentModel.DataAnnotations.Required]
            [JsonRequired]
            public string id { get; set; }
            public bool? archived { get; set; }
            public string companyId { get; set; }
            public CpnRulesInput cpnRules { get; set; }
            public string customTileTitle { get; set; }
            public string description { get; set; }
            public string name { get; set; }
            /// <summary>
            /// An empty userIds list is non-null and is sent as an empty list, while null leaves
            /// the key out.
            /// </summary>
            public List<string> userIds { get; set; }
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// Product update input; as in UpdateComponentInput, its id is not marked required.
        /// </summary>
        public class UpdateProductInput
        {
            public string id { get; set; }
            public bool? archived { get; set; }
            public List<string> categories { get; set; }
            public List<AssemblyChildInput> children { get; set; }
            public CpnInput cpn { get; set; }
            public List<CustomSpecInput> customSpecs { get; set; }
            public string description { get; set; }
            public List<DocumentLinkInput> documentLinks { get; set; }
            public string eid { get; set; }
            public List<ForecastInput> forecasts { get; set; }
            public List<string> imageIds { get; set; }
            public string libraryId { get; set; }
            public List<ManufacturerInput> manufacturers { get; set; }
            public double? mass { get; set; }
            public EnvironmentMode? mode { get; set; }
            public string name { get; set; }
            public bool? overrideDesignStatus { get; set; }
            public PrimarySourceInput primarySource { get; set; }
            public ProcurementType? procurement { get; set; }
            public bool? revert { get; set; }
            public string revisionValue { get; set; }
            /// <summary>
            /// The RolledUpCostInput is stored as an object, so its own required manufacturer is
            /// not enforced here; its GetInputObject is not called.
            /// </summary>
            public RolledUpCostInput rolledUpCost { get; set; }
            public bool? rolledUpCostAsPrimary { get; set; }
            public RevisionSection? section { get; set; }
            public bool? skipRevision { get; set; }
            public DesignStatus? status { get; set; }
            public ProductTeamsInput team { get; set; }
            public string variantRootId { get; set; }
            /// <summary>
            /// Example: id "p1", rolledUpCostAsPrimary = false and everything else null gives {id:
            /// "p1", rolledUpCostAsPrimary: false}.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// User update input; id is required and always emitted.
        /// </summary>
        public class UpdateUserInput
        {
            [System.ComponentModel.DataAnnotations.Required]
            [JsonRequired]
            public string id { get; set; }
            public string activeLibraryId { get; set; }
            public bool? archived { get; set; }
            public string avatarId { get; set; }
            public string email { get; set; }
            public string externalId { get; set; }
            public string firstName { get; set; }
            /// <summary>
            /// A list of nullable Group values, so null entries may appear inside it and are kept
            /// as they are.
            /// </summary>
            public List<Group?> groups { get; set; }
            public bool? initiallyCoRuleApplied { get; set; }
            /// <summary>
            /// Here integrations is a List&lt;object&gt;, whereas User.integrations is a single
            /// object.
            /// </summary>
            public List<object> integrations { get; set; }
            public InviteInput invite { get; set; }
            public bool? isSetupCompleted { get; set; }
            public string lastName { get; set; }
            public List<string> libraryIds { get; set; }
            public OnboardingInput onboarding { get; set; }
            public OnShapeKeysInput onShapeKeys { get; set; }
            public string password { get; set; }
            public string personalLibraryId { get; set; }
            public string phoneNumber { get; set; }
            public string primaryCompanyId { get; set; }
            public PreferencesInput preferences { get; set; }
            public string role { get; set; }
            public string status { get; set; }
            public string styles { get; set; }
            public int? timezoneOffset { get; set; }
            public string title { get; set; }
            public bool? verified { get; set; }
            /// <summary>
            /// Example: id "u1" with only firstName "Ann" set yields {id: "u1", firstName: "Ann"};
            /// false and 0 values count as set and are sent.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }

        /// <summary>
        /// src and key are bound to the JSON fields of the same names.
        /// </summary>
        public class UrlKey
        {
            [JsonProperty("src")]
            public string src { get; set; }
            [JsonProperty("key")]
            public string key { get; set; }
        }

        /// <summary>
        /// Input form of UrlKey with no required fields; if both are null the map is empty.
        /// </summary>
        public class UrlKeyInput
        {
            public string src { get; set; }
            public string key { get; set; }
            public object GetInputObject()
            {
                IDictionary<String, Object> expando = new System.Dynamic.ExpandoObject();
                foreach (var p in this.GetType().GetProperties())
                {
                    var value = p.GetValue(this);
                    var defval = p.PropertyType.IsValueType
                    ? Activator.CreateInstance(p.PropertyType)
                    : null;
                    if ((p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defval))
                    {
                        expando[p.Name] = value;
                    }
                }
                return expando;
            }
        }





        /// <summary>
        /// created, lastDayActiveAt and lastLogin are non-nullable DateTimes and read as
        /// DateTime.MinValue when absent, while the bool?, int? and enum fields read as null.
        /// </summary>
        public class User : PdmActor
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("cad")]
            public CadUser cad { get; set; }
            [JsonProperty("activeLibrary")]
            public Library activeLibrary { get; set; }
            [JsonProperty("archived")]
            public bool? archived { get; set; }
            [JsonProperty("avatar")]
            public Image avatar { get; set; }
            [JsonProperty("primaryCompany")]
            public Company primaryCompany { get; set; }
            [JsonProperty("created")]
            public DateTime created { get; set; }
            [JsonProperty("email")]
            public string email { get; set; }
            [JsonProperty("firstName")]
            public string firstName { get; set; }
            /// <summary>
            /// Nullable elements allow null entries in the deserialized list.
            /// </summary>
            [JsonProperty("groups")]
            public List<Group?> groups { get; set; }
            [JsonProperty("integrations")]
            public object integrations { get; set; }
            [JsonProperty("invite")]
            public Invite invite { get; set; }
            [JsonProperty("isSetupCompleted")]
            public bool? isSetupCompleted { get; set; }
            [JsonProperty("lastDayActiveAt")]
            public DateTime lastDayActiveAt { get; set; }
            [JsonProperty("lastLogin")]
            public DateTime lastLogin { get; set; }
            [JsonProperty("lastName")]
            public string lastName { get; set; }
            [JsonProperty("libraries")]
            public List<Library> libraries { get; set; }
            [JsonProperty("logins")]
            public List<LoginTime> logins { get; set; }
            [JsonProperty("onboarding")]
            public Onboarding onboarding { get; set; }
            [JsonProperty("onShapeKeys")]
            public OnShapeKeys onShapeKeys { get; set; }
            [JsonProperty("personalLibrary")]
            public Library personalLibrary { get; set; }
            [JsonProperty("preferences")]
            public Preferences preferences { get; set; }
            [JsonProperty("rememberUserDevice")]
            public RememberUserDevice rememberUserDevice { get; set; }
            [JsonProperty("role")]
            public Role? role { get; set; }
            /// <summary>
            /// Each item holds a creator User, which can hold its own solidworksAnalytics, so the
            /// graph can be as deep as the response.
            /// </summary>
            [JsonProperty("solidworksAnalytics")]
            public List<SolidworksAnalytics> solidworksAnalytics { get; set; }
            [JsonProperty("status")]
            public Status? status { get; set; }
            [JsonProperty("styles")]
            public string styles { get; set; }
            [JsonProperty("timezoneOffset")]
            public int? timezoneOffset { get; set; }
            [JsonProperty("title")]
            public string title { get; set; }
            [JsonProperty("verified")]
            public bool? verified { get; set; }
        }

        public partial class VariantGroup
        {
            /// <summary>
            /// archived is nullable, so an absent flag reads as null rather than false.
            /// </summary>
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("archived")]
            public bool? archived { get; set; }
            [JsonProperty("categoryName")]
            public string categoryName { get; set; }
        }


    }
}
