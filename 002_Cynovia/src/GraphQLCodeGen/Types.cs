/*
 * Holds the data classes for a GraphQL client. Response classes carry Newtonsoft JsonProperty
 * attributes that bind camelCase JSON fields to properties. Input classes instead have a
 * GetInputObject method. It uses reflection to copy the properties worth sending into an
 * ExpandoObject, which becomes the variables payload. Paged lists follow one shape: a wrapper with
 * a connection, a connection with edges, pageInfo and totalCount, and an edge pairing a cursor
 * with a node. Response classes mostly use nullable value types, so a field the server leaves out
 * reads as null rather than a default.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Linq;
using System.Reflection;

namespace GraphQLCodeGen
{
	namespace Types
	{
        
        /// <summary>
        /// Two nullable flags read from a change order's ERP options; if the server omits a flag it
        /// stays null, so null means "not sent", not false.
        /// </summary>
        public class AdditionalPayloadForNotifications
        {
            [JsonProperty("parentAssemblies")]
            public bool? parentAssemblies { get; set;}
            [JsonProperty("childComponent")]
            public bool? childComponent { get; set;}
        }
            
        /// <summary>
        /// Response form of an address: six plain string fields, each bound by JsonProperty to the
        /// same camelCase JSON name.
        /// </summary>
        public class Address
        {
            [JsonProperty("city")]
            public string city { get; set;}
            [JsonProperty("country")]
            public string country { get; set;}
            [JsonProperty("state")]
            public string state { get; set;}
            [JsonProperty("street")]
            public string street { get; set;}
            [JsonProperty("suite")]
            public string suite { get; set;}
            [JsonProperty("zip")]
            public string zip { get; set;}
        }
            
        /// <summary>
        /// Input twin of Address. No property is marked JsonRequired, so GetInputObject sends only
        /// the fields that are not null; an AddressInput with just city set becomes a one-key
        /// object.
        /// </summary>
        public class AddressInput
        {
            public string city { get; set;}
            public string country { get; set;}
            public string state { get; set;}
            public string street { get; set;}
            public string suite { get; set;}
            public string zip { get; set;}
            
            /// <summary>
            /// Builds the variables object for this input. Each public instance property is kept if
            /// it carries JsonRequired or if its value is not the property type's default. The same
            /// loop body appears in every input class here, so a change must be copied to each of
            /// them.
            /// </summary>
            public object GetInputObject()
            {
                // Writing through the IDictionary view of an ExpandoObject adds a member per key;
                // a JSON serializer then writes the members as ordinary object fields.
                IDictionary<string, dynamic> expando = new ExpandoObject();
                // GetType() gives the runtime type, so a derived class's public properties are
                // walked too; reflection does not promise any property order.
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    // For a Nullable<T> property Activator.CreateInstance returns null, the boxed
                    // form of an empty nullable, and a reference type also gets null, so for every
                    // property here an unset value compares equal to its default and is skipped.
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    // A JsonRequired property is kept even when its value is null, so the server
                    // always gets that key. The false argument means only attributes declared on
                    // this exact property are seen.
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        // The key is the CLR property name as written, not a JsonProperty name.
                        // Nested input objects and lists are stored as the instances themselves,
                        // not passed through their own GetInputObject.
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// Altium status and revision string as returned by the server; status is a nullable enum,
        /// so a missing field reads as null.
        /// </summary>
        public class AltiumInfo
        {
            [JsonProperty("status")]
            public AltiumStatus? status { get; set;}
            [JsonProperty("revision")]
            public string revision { get; set;}
        }
            
        /// <summary>
        /// Holds one API token string taken from a response.
        /// </summary>
        public class ApiToken
        {
            [JsonProperty("token")]
            public string token { get; set;}
        }
            
        /// <summary>
        /// One line of an assembly's child list. It links the child component and the assembly
        /// revision, and adds quantity, waste, reference designators and variant choices. The
        /// numeric fields are nullable, so values the server leaves out stay null instead of
        /// reading as zero.
        /// </summary>
        public class AssemblyChild
        {
            [JsonProperty("assemblyRevision")]
            public ComponentRevision assemblyRevision { get; set;}
            [JsonProperty("component")]
            public Component component { get; set;}
            [JsonProperty("isAddedAfterPullRequest")]
            public bool? isAddedAfterPullRequest { get; set;}
            [JsonProperty("itemNumber")]
            public int? itemNumber { get; set;}
            [JsonProperty("notes")]
            public string notes { get; set;}
            [JsonProperty("quantity")]
            public double? quantity { get; set;}
            [JsonProperty("refDes")]
            public string refDes { get; set;}
            [JsonProperty("type")]
            public ModelType? type { get; set;}
            [JsonProperty("variants")]
            public List<ComponentVariantContainer> variants { get; set;}
            [JsonProperty("waste")]
            public double? waste { get; set;}
        }
            
        /// <summary>
        /// Input form of an assembly child. Related objects are passed by string id
        /// (assemblyRevisionId, componentId) rather than as nested objects, and quantity is the
        /// only required member.
        /// </summary>
        public class AssemblyChildInput
        {
            public string assemblyRevisionId { get; set;}
            public string componentId { get; set;}
            public bool? isAddedAfterPullRequest { get; set;}
            public int? itemNumber { get; set;}
            public string notes { get; set;}
            /// <summary>
            /// Required serves DataAnnotations validation; JsonRequired is the attribute
            /// GetInputObject checks, and it makes quantity a key in every payload.
            /// </summary>
            [Required]
            [JsonRequired]
            public double quantity { get; set;}
            public string refDes { get; set;}
            public List<AssemblyVariantInput> variants { get; set;}
            public double? waste { get; set;}
            
            /// <summary>
            /// Example: quantity 2 and componentId "c1", with everything else null, produce an
            /// object holding quantity and componentId only. The variants list, if set, goes in as
            /// a list of AssemblyVariantInput instances.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// Marks one variant as permitted, and optionally as primary, for an assembly child.
        /// isPermitted and variantId are always sent.
        /// </summary>
        public class AssemblyVariantInput
        {
            [Required]
            [JsonRequired]
            public bool isPermitted { get; set;}
            public bool? isPrimary { get; set;}
            [Required]
            [JsonRequired]
            public string variantId { get; set;}
            
            /// <summary>
            /// With isPrimary left null the result has two keys, isPermitted and variantId. A null
            /// variantId is still sent as null, because the JsonRequired check comes before the
            /// value check.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// Wraps the PDM view of a component under the "pdm" field.
        /// </summary>
        public class CadComponent
        {
            [JsonProperty("pdm")]
            public PdmComponent pdm { get; set;}
        }
            
        /// <summary>
        /// CAD library data: the PDM section plus the library's CAD settings.
        /// </summary>
        public class CadLibrary
        {
            [JsonProperty("pdm")]
            public PdmLibrary pdm { get; set;}
            [JsonProperty("settings")]
            public CadLibrarySettings settings { get; set;}
        }
            
        /// <summary>
        /// Release naming and plugin settings for a CAD library. The four bools are not nullable,
        /// so if the server omits one it is left false instead of null; the enum fields are
        /// likewise not nullable.
        /// </summary>
        public class CadLibrarySettings
        {
            [JsonProperty("activeReleaseNamingScheme")]
            public CadActiveNamingScheme activeReleaseNamingScheme { get; set;}
            [JsonProperty("allowedDesignRevisionTypes")]
            public CadAllowedDesignRevisionType allowedDesignRevisionTypes { get; set;}
            [JsonProperty("customReleaseNamingScheme")]
            public string customReleaseNamingScheme { get; set;}
            [JsonProperty("findAndReplaceReleaseNamingScheme")]
            public List<FindAndReplaceScheme> findAndReplaceReleaseNamingScheme { get; set;}
            [JsonProperty("overwriteFilenameWithCpn")]
            public bool overwriteFilenameWithCpn { get; set;}
            [JsonProperty("procurementDefault")]
            public CadProcurementDefault procurementDefault { get; set;}
            [JsonProperty("setEidToFilename")]
            public bool setEidToFilename { get; set;}
            [JsonProperty("showManufacturersInPlugin")]
            public bool showManufacturersInPlugin { get; set;}
        }
            
        /// <summary>
        /// Result of a CAD mutation: the nested PDM mutation result and, under updateSettings, the
        /// settings as they stand after the update.
        /// </summary>
        public class CadMutation
        {
            [JsonProperty("pdm")]
            public PdmMutation pdm { get; set;}
            [JsonProperty("updateSettings")]
            public CadLibrarySettings updateSettings { get; set;}
        }
            
        /// <summary>
        /// Entry point of a CAD query, holding only the nested PDM query.
        /// </summary>
        public class CadQuery
        {
            [JsonProperty("pdm")]
            public PdmQuery pdm { get; set;}
        }
            
        /// <summary>
        /// Wrapper input whose library member is always sent, so the payload holds a library key
        /// even when that member is null.
        /// </summary>
        public class CadSettingsInputRef
        {
            [Required]
            [JsonRequired]
            public CadSettingsLibraryInputRef library { get; set;}
            
            /// <summary>
            /// The library member is put into the dictionary as a CadSettingsLibraryInputRef
            /// instance, not expanded through that class's own GetInputObject.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// Settings update input in which every member is nullable, so a caller sets only the
        /// settings to change. Its list property is named findAndReplaceReleaseNamingSchemes, and
        /// that CLR name is the key GetInputObject writes.
        /// </summary>
        public class CadSettingsLibraryInputRef
        {
            public CadActiveNamingScheme? activeReleaseNamingScheme { get; set;}
            public CadAllowedDesignRevisionType? allowedDesignRevisionTypes { get; set;}
            public string customReleaseNamingScheme { get; set;}
            public List<FindAndReplaceSchemeRef> findAndReplaceReleaseNamingSchemes { get; set;}
            public bool? overwriteFilenameWithCpn { get; set;}
            public CadProcurementDefault? procurementDefault { get; set;}
            public bool? setEidToFilename { get; set;}
            public bool? showManufacturersInPlugin { get; set;}
            
            /// <summary>
            /// Example: setting only overwriteFilenameWithCpn to true yields a single-key object,
            /// and the other seven settings are left out of the request.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// Holds the PDM section of a CAD mutation under the "pdm" field.
        /// </summary>
        public class CadStaffMutation
        {
            [JsonProperty("pdm")]
            public PdmStaffMutation pdm { get; set;}
        }
            
        /// <summary>
        /// PDM data for the current CAD user under the "pdm" field.
        /// </summary>
        public class CadUser
        {
            [JsonProperty("pdm")]
            public PdmUser pdm { get; set;}
        }
            
        /// <summary>
        /// Top of a paged category query; the data sits in connection.
        /// </summary>
        public class Categories
        {
            [JsonProperty("connection")]
            public CategoryConnection connection { get; set;}
        }
            
        /// <summary>
        /// Sort input for categories. Each property is a nullable direction for one column, and
        /// only the columns that are set are sent.
        /// </summary>
        public class CategoriesOrderByInput
        {
            public SortDirection? code { get; set;}
            public SortDirection? isAllowedInPartAndAssembly { get; set;}
            public SortDirection? isDefaultCategory { get; set;}
            public SortDirection? name { get; set;}
            public SortDirection? shortName { get; set;}
            public SortDirection? type { get; set;}
            public SortDirection? unitOfMeasure { get; set;}
            
            /// <summary>
            /// Setting name alone gives a dictionary with one key. Several set columns come out in
            /// whatever order reflection lists the properties.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// A category with its standard and custom spec lists. tags allows null elements inside the
        /// list, and unitOfMeasure is a nullable enum.
        /// </summary>
        public class Category
        {
            [JsonProperty("id")]
            public string id { get; set;}
            [JsonProperty("code")]
            public string code { get; set;}
            [JsonProperty("customSpecs")]
            public List<Spec> customSpecs { get; set;}
            [JsonProperty("isAllowedInPartAndAssembly")]
            public bool? isAllowedInPartAndAssembly { get; set;}
            [JsonProperty("isDefaultCategory")]
            public bool? isDefaultCategory { get; set;}
            [JsonProperty("name")]
            public string name { get; set;}
            [JsonProperty("shortName")]
            public string shortName { get; set;}
            [JsonProperty("specs")]
            public List<Spec> specs { get; set;}
            [JsonProperty("tags")]
            public List<CategoryTag?> tags { get; set;}
            [JsonProperty("type")]
            public string type { get; set;}
            [JsonProperty("unitOfMeasure")]
            public ComponentUnitMeasure? unitOfMeasure { get; set;}
        }
            
        /// <summary>
        /// One page of categories. totalCount is nullable and, if present, counts the whole result
        /// rather than just the edges on this page.
        /// </summary>
        public class CategoryConnection
        {
            [JsonProperty("edges")]
            public List<CategoryEdge> edges { get; set;}
            [JsonProperty("pageInfo")]
            public PageInfo pageInfo { get; set;}
            [JsonProperty("totalCount")]
            public int? totalCount { get; set;}
        }
            
        /// <summary>
        /// Pairs a category with the cursor for its position, used to ask for the page after or
        /// before it.
        /// </summary>
        public class CategoryEdge
        {
            [JsonProperty("cursor")]
            public string cursor { get; set;}
            [JsonProperty("node")]
            public Category node { get; set;}
        }
            
        /// <summary>
        /// Input for one category spec. All members are optional; an empty allowedValues list is
        /// not null, so it is still sent as an empty array.
        /// </summary>
        public class CategorySpecInput
        {
            public string id { get; set;}
            public List<string> allowedValues { get; set;}
            public string defaultValue { get; set;}
            public bool? isPcb { get; set;}
            public bool? isRequired { get; set;}
            public string name { get; set;}
            public SpecType? type { get; set;}
            
            /// <summary>
            /// Example: name "Voltage" with isRequired true gives an object with just those two
            /// keys, and id is left out when it is null.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// Full change order as returned by the server: the changed and unchanged components and
        /// products, approvers, history, ERP options and status enums. created and lastModified are
        /// plain DateTime, so a missing value reads as DateTime.MinValue rather than null.
        /// </summary>
        public class ChangeOrder
        {
            [JsonProperty("id")]
            public string id { get; set;}
            [JsonProperty("alias")]
            public string alias { get; set;}
            [JsonProperty("approvalType")]
            public EcoDefaultApproval? approvalType { get; set;}
            [JsonProperty("approvers")]
            public List<ChangeOrderApprover> approvers { get; set;}
            [JsonProperty("archived")]
            public bool? archived { get; set;}
            [JsonProperty("coExternalNotifyUserEmails")]
            public List<string> coExternalNotifyUserEmails { get; set;}
            [JsonProperty("coInternalNotifyUsers")]
            public List<User> coInternalNotifyUsers { get; set;}
            [JsonProperty("company")]
            public Company company { get; set;}
            [JsonProperty("componentRevisions")]
            public List<ComponentRevision> componentRevisions { get; set;}
            [JsonProperty("components")]
            public List<Component> components { get; set;}
            [JsonProperty("con")]
            public Cpn con { get; set;}
            [JsonProperty("created")]
            public DateTime created { get; set;}
            [JsonProperty("creator")]
            public User creator { get; set;}
            [JsonProperty("description")]
            public string description { get; set;}
            [JsonProperty("documentLinks")]
            public List<DocumentLink> documentLinks { get; set;}
            [JsonProperty("erpOptions")]
            public ChangeOrderErpOptions erpOptions { get; set;}
            [JsonProperty("exportBundleKey")]
            public string exportBundleKey { get; set;}
            [JsonProperty("history")]
            public List<ChangeOrderHistory> history { get; set;}
            [JsonProperty("isParentInclude")]
            public bool? isParentInclude { get; set;}
            [JsonProperty("lastModified")]
            public DateTime lastModified { get; set;}
            [JsonProperty("legacyCon")]
            public string legacyCon { get; set;}
            [JsonProperty("library")]
            public Library library { get; set;}
            [JsonProperty("name")]
            public string name { get; set;}
            [JsonProperty("productRevisions")]
            public List<ProductRevision> productRevisions { get; set;}
            [JsonProperty("products")]
            public List<Product> products { get; set;}
            [JsonProperty("resolution")]
            public ChangeOrderResolution? resolution { get; set;}
            [JsonProperty("status")]
            public ChangeOrderStatus? status { get; set;}
            [JsonProperty("type")]
            public ChangeOrderType? type { get; set;}
            [JsonProperty("unchangedComponents")]
            public List<Component> unchangedComponents { get; set;}
            [JsonProperty("unchangedProducts")]
            public List<Product> unchangedProducts { get; set;}
            [JsonProperty("transitionOrigin")]
            public ChangeOrderTransitionOrigin? transitionOrigin { get; set;}
        }
            
        /// <summary>
        /// A saved approval setup for change orders: approval type, internal approvers, external
        /// users kept as strings, and notifiers.
        /// </summary>
        public class ChangeOrderApprovalTemplate
        {
            [JsonProperty("id")]
            public string id { get; set;}
            [JsonProperty("approvalType")]
            public EcoDefaultApproval? approvalType { get; set;}
            [JsonProperty("approvers")]
            public List<User> approvers { get; set;}
            [JsonProperty("archived")]
            public bool? archived { get; set;}
            [JsonProperty("company")]
            public Company company { get; set;}
            [JsonProperty("created")]
            public DateTime created { get; set;}
            [JsonProperty("creator")]
            public User creator { get; set;}
            [JsonProperty("externalUsers")]
            public List<string> externalUsers { get; set;}
            [JsonProperty("isPublic")]
            public bool? isPublic { get; set;}
            [JsonProperty("notifiers")]
            public List<User> notifiers { get; set;}
            [JsonProperty("templateName")]
            public string templateName { get; set;}
        }
            
        /// <summary>
        /// One approver on a change order. invitedAt and performedAt are not nullable, so an action
        /// not yet taken still deserializes to DateTime.MinValue when the field is absent.
        /// </summary>
        public class ChangeOrderApprover
        {
            [JsonProperty("id")]
            public string id { get; set;}
            [JsonProperty("action")]
            public ChangeOrderAction? action { get; set;}
            [JsonProperty("invitedAt")]
            public DateTime invitedAt { get; set;}
            [JsonProperty("performedAt")]
            public DateTime performedAt { get; set;}
            [JsonProperty("user")]
            public User user { get; set;}
        }
            
        /// <summary>
        /// One page of change orders in the same connection shape used for categories.
        /// </summary>
        public class ChangeOrderConnection
        {
            [JsonProperty("edges")]
            public List<ChangeOrderEdge> edges { get; set;}
            [JsonProperty("pageInfo")]
            public PageInfo pageInfo { get; set;}
            [JsonProperty("totalCount")]
            public int? totalCount { get; set;}
        }
            
        /// <summary>
        /// Pairs one change order with the cursor for its position in the result.
        /// </summary>
        public class ChangeOrderEdge
        {
            [JsonProperty("cursor")]
            public string cursor { get; set;}
            [JsonProperty("node")]
            public ChangeOrder node { get; set;}
        }
            
        /// <summary>
        /// ERP effectivity window on a change order. The dates are plain DateTime, but the two
        /// flags are nullable.
        /// </summary>
        public class ChangeOrderErpEffectivity
        {
            [JsonProperty("endDate")]
            public DateTime endDate { get; set;}
            [JsonProperty("isEnabled")]
            public bool? isEnabled { get; set;}
            [JsonProperty("overrideExisting")]
            public bool? overrideExisting { get; set;}
            [JsonProperty("startDate")]
            public DateTime startDate { get; set;}
        }
            
        /// <summary>
        /// Input for the ERP effectivity window. The flags are nullable and are left out when
        /// unset.
        /// </summary>
        public class ChangeOrderErpEffectivityInput
        {
            public DateTime endDate { get; set;}
            public bool? isEnabled { get; set;}
            public bool? overrideExisting { get; set;}
            public DateTime startDate { get; set;}
            
            /// <summary>
            /// Example: isEnabled true with both dates set produces isEnabled, startDate and
            /// endDate; overrideExisting, left null, is not sent.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// ERP item type setting on a change order, with nullable enable and override flags.
        /// </summary>
        public class ChangeOrderErpItemType
        {
            [JsonProperty("isEnabled")]
            public bool? isEnabled { get; set;}
            [JsonProperty("overrideExisting")]
            public bool? overrideExisting { get; set;}
            [JsonProperty("value")]
            public ErpItemType? value { get; set;}
        }
            
        /// <summary>
        /// Input form of the ERP item type; every member is nullable, so any of them can be left
        /// out.
        /// </summary>
        public class ChangeOrderErpItemTypeInput
        {
            public bool? isEnabled { get; set;}
            public bool? overrideExisting { get; set;}
            public ErpItemType? value { get; set;}
            
            /// <summary>
            /// Example: only value set yields one key holding the enum value itself; how it appears
            /// in the request depends on the serializer's enum settings.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// Groups the ERP effectivity, the item type and the notification payload flags for one
        /// change order.
        /// </summary>
        public class ChangeOrderErpOptions
        {
            [JsonProperty("effectivity")]
            public ChangeOrderErpEffectivity effectivity { get; set;}
            [JsonProperty("itemType")]
            public ChangeOrderErpItemType itemType { get; set;}
            [JsonProperty("additionalPayloadForNotifications")]
            public AdditionalPayloadForNotifications additionalPayloadForNotifications { get; set;}
        }
            
        /// <summary>
        /// Input for ERP options. It has no notification payload member, so only effectivity and
        /// item type can be sent.
        /// </summary>
        public class ChangeOrderErpOptionsInput
        {
            public ChangeOrderErpEffectivityInput effectivity { get; set;}
            public ChangeOrderErpItemTypeInput itemType { get; set;}
            
            /// <summary>
            /// effectivity and itemType go in as their input instances, so their own null-skipping
            /// rule does not apply to what is nested here.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, dynamic> expando = new ExpandoObject();
                List<PropertyInfo> props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
                foreach (var prop in props)
                {
                    var val = prop.GetValue(this);
                    var defaultVal = (prop.PropertyType.IsValueType) ? Activator.CreateInstance(prop.PropertyType) : null;
                    if (prop.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Count() > 0 || val != defaultVal)
                    {
                        expando[prop.Name] = val;
                    }
                }
                return expando;
            }
        }
            
        /// <summary>
        /// One history entry on a change order: the action, an optional comment, the time and the
        /// acting user.
        /// </summary>
        public class ChangeOrderHistory
        {
            [JsonProperty("id")]
            public string id { get; set;}
            [JsonProperty("action")]
            public ChangeOrderAction? action { get; set;}
            [JsonProperty("comment")]
            public string comment { get; set;}
            [JsonProperty("created")]
            public DateTime created { get; set;}
            [JsonProperty("user")]
            public User user { get; set;}
        }
            
        /// <summary>
        /// Top of a paged change order query; the data sits in connection.
        /// </summary>
        public class ChangeOrders
        {
            [JsonProperty("connection")]
            public ChangeOrderConnection connection { get; set;}
        }
            
        public partial class ChangeOrdersOrderByInput
        {
            /// <summary>
            /// Sort direction for ordering change orders by alias, each nullable so that only the
            /// chosen columns are set; the next four properties do the same for con, description,
            /// lastModified and name.
            /// </summary>
            public SortDirection? alias { get; set;}
            public SortDirection? con { get; set;}
            public SortDirection? description { get; set;}
            public SortDirection? lastModified { get; set;}
            public SortDirection? name { get; set;}
        }
  }
}
