/*
 * Declares the data types that Json.NET maps to and from GraphQL payloads. Output classes such as
 * Product, ProductRevision and Query receive response JSON through their JsonProperty names, while
 * callers fill the classes ending in Input to send as variables. Each Input class turns itself
 * into a variable object through GetInputObject, which reads its public instance properties by
 * reflection and copies them into an ExpandoObject keyed by C# property name. That method keeps a
 * property marked JsonRequired even when its value is null, and drops optional properties whose
 * value is null. The output classes nest: Query reaches products, Products holds a
 * ProductConnection, whose ProductEdge items each wrap a Product.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GraphQLCodeGen
{
    namespace Types
    {
        public partial class PdmStaffMutation
        {
            /// <summary>
            /// Typed as object, so Json.NET stores whatever JSON value the response carries for
            /// this field without converting it to a declared class; callers must check its runtime
            /// type before using it.
            /// </summary>
            [JsonProperty("removeCynoviaPdmLibrary")]
            public object removeCynoviaPdmLibrary { get; set; }
        }

        /// <summary>
        /// Variables for adding a PDM library. The first three properties carry JsonRequired, so
        /// GetInputObject always sends them, and Json.NET refuses to deserialize this class from
        /// JSON that lacks one of them; cloudStorageType is sent only when it is non-null.
        /// </summary>
        public class PdmStaffMutationAddCynoviaPdmLibraryInput
        {
            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public PdmPermissions checkinPermissions { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public string libraryId { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public PdmType type { get; set; }

            /// <summary>
            /// Nullable, so Activator.CreateInstance on its type yields null, and leaving this
            /// unset keeps the key out of the GetInputObject result.
            /// </summary>
            public PdmCloudStorageType? cloudStorageType { get; set; }

            /// <summary>
            /// Builds the variable object sent for this input. Example: libraryId "L1" with type
            /// and checkinPermissions set and cloudStorageType left null gives a dictionary with
            /// only the keys checkinPermissions, libraryId and type.
            /// </summary>
            public object GetInputObject()
            {
                // ExpandoObject implements IDictionary<string, object>, so the loop can add keys
                // by string while the result still behaves as an object with those members.
                IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                // Only public instance properties are read, so a property added to the class later
                // is picked up without any change to this loop.
                foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    // GetValue boxes value-type results, and a nullable property with no value
                    // comes back as null.
                    var value = property.GetValue(this);
                    var valueType = property.PropertyType;

                    // For a reference type the default is null. For a value type a fresh default
                    // instance is created, which for a Nullable<T> property is null, so an unset
                    // nullable value compares equal to it.
                    var defaultValue = valueType.IsValueType
                        ? Activator.CreateInstance(valueType)
                        : null;

                    // Only the Json.NET JsonRequired attribute is checked here; the
                    // DataAnnotations Required attribute beside it plays no part in this method,
                    // and inherited attributes are not searched.
                    var required = property.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0;

                    // A required property is copied even when null, so its key always appears; an
                    // optional property whose value is null equals the default and is left out.
                    // The key is the C# property name, not any JSON name.
                    if (required || value != defaultValue)
                        expando[property.Name] = value;
                }

                // Returned as object, so the caller receives the ExpandoObject itself and must
                // cast it to reach the dictionary view.
                return expando;
            }
        }

        /// <summary>
        /// Variables for changing a user's role. Both members are JsonRequired, so GetInputObject
        /// always emits userId and role, and userId is emitted as null if it was never set.
        /// </summary>
        public class PdmStaffMutationUpdateUserRoleInput
        {
            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public string userId { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public PdmUserRole role { get; set; }

            /// <summary>
            /// Because both properties are required, the result always holds exactly the keys
            /// userId and role, whatever their values.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    var value = property.GetValue(this);
                    var valueType = property.PropertyType;

                    var defaultValue = valueType.IsValueType
                        ? Activator.CreateInstance(valueType)
                        : null;

                    var required = property.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0;

                    if (required || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Response shape for a PDM user. Json.NET leaves members that are absent from the JSON at
        /// their default, so the lists and the library stay null when the query did not select
        /// them.
        /// </summary>
        public class PdmUser
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("role")]
            public PdmUserRole role { get; set; }
            [JsonProperty("actionLogs")]
            public List<PdmActionLog> actionLogs { get; set; }
            [JsonProperty("checkedOut")]
            public List<Component> checkedOut { get; set; }
            [JsonProperty("library")]
            public PdmLibrary library { get; set; }
        }

        /// <summary>
        /// Response wrapper holding a single favorite object.
        /// </summary>
        public class Preferences
        {
            [JsonProperty("favorite")]
            public Favorite favorite { get; set; }
        }

        /// <summary>
        /// Variables for preferences. Neither property is JsonRequired, so GetInputObject may
        /// return an object with no members at all.
        /// </summary>
        public class PreferencesInput
        {
            public FavoriteInput favorite { get; set; }
            public string secret { get; set; }

            /// <summary>
            /// Example: favorite null and secret set gives one key, secret; with both null the
            /// ExpandoObject has no members.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    var value = property.GetValue(this);
                    var valueType = property.PropertyType;

                    var defaultValue = valueType.IsValueType
                        ? Activator.CreateInstance(valueType)
                        : null;

                    var required = property.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0;

                    if (required || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Response shape for a primary source. The numeric members are nullable, so a missing or
        /// null JSON value stays null rather than becoming zero.
        /// </summary>
        public class PrimarySource
        {
            [JsonProperty("extendedCost")]
            public double? extendedCost { get; set; }
            [JsonProperty("distributor")]
            public string distributor { get; set; }
            [JsonProperty("dpn")]
            public string dpn { get; set; }
            [JsonProperty("manufacturer")]
            public string manufacturer { get; set; }
            [JsonProperty("mpn")]
            public string mpn { get; set; }
            [JsonProperty("leadTimeDays")]
            public int? leadTimeDays { get; set; }
            [JsonProperty("unitPrice")]
            public double? unitPrice { get; set; }
            [JsonProperty("minQuantity")]
            public double? minQuantity { get; set; }
        }

        /// <summary>
        /// Input counterpart of PrimarySource. Here leadTimeDays is a required non-nullable int,
        /// unlike the nullable leadTimeDays on the output class.
        /// </summary>
        public class PrimarySourceInput
        {
            public string distributor { get; set; }
            public string dpn { get; set; }
            public double? extendedCost { get; set; }

            /// <summary>
            /// As a required int this is always sent, and an instance whose leadTimeDays was never
            /// assigned sends 0.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public int leadTimeDays { get; set; }

            public string manufacturer { get; set; }
            public double? minQuantity { get; set; }
            public string mpn { get; set; }
            public double? unitPrice { get; set; }

            /// <summary>
            /// Example: leadTimeDays 14, mpn "A1" and all other members null gives the keys
            /// leadTimeDays and mpn. unitPrice is added once it is set, even to 0.0, because its
            /// boxed value then differs from the null default of double?.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    var value = property.GetValue(this);
                    var valueType = property.PropertyType;

                    var defaultValue = valueType.IsValueType
                        ? Activator.CreateInstance(valueType)
                        : null;

                    var required = property.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0;

                    if (required || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Response shape for a product. created and lastModified are non-nullable DateTime, so
        /// when the response omits them they keep DateTime.MinValue rather than null. Collections
        /// and nested objects stay null when they are not selected.
        /// </summary>
        public class Product
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("alias")]
            public ModelType? alias { get; set; }
            [JsonProperty("archived")]
            public bool? archived { get; set; }
            [JsonProperty("categories")]
            public List<string> categories { get; set; }
            [JsonProperty("changeOrders")]
            public List<ChangeOrder> changeOrders { get; set; }
            [JsonProperty("children")]
            public List<AssemblyChild> children { get; set; }
            [JsonProperty("company")]
            public Company company { get; set; }
            [JsonProperty("cpn")]
            public Cpn cpn { get; set; }
            [JsonProperty("created")]
            public System.DateTime created { get; set; }
            [JsonProperty("customSpecs")]
            public List<CustomSpec> customSpecs { get; set; }
            [JsonProperty("creator")]
            public User creator { get; set; }
            [JsonProperty("description")]
            public string description { get; set; }
            [JsonProperty("documentLinks")]
            public List<DocumentLink> documentLinks { get; set; }
            [JsonProperty("effectivity")]
            public Effectivity effectivity { get; set; }
            [JsonProperty("eid")]
            public string eid { get; set; }
            [JsonProperty("flattenedBom")]
            public List<FlattenedBom> flattenedBom { get; set; }
            [JsonProperty("forecasts")]
            public List<Forecast> forecasts { get; set; }
            [JsonProperty("images")]
            public List<Image> images { get; set; }
            [JsonProperty("imageIds")]
            public List<string> imageIds { get; set; }
            [JsonProperty("incompleteCost")]
            public bool? incompleteCost { get; set; }
            [JsonProperty("lastModified")]
            public System.DateTime lastModified { get; set; }
            /// <summary>
            /// Refers to a ProductRevision, which can itself hold further ProductRevision objects,
            /// so the graph nests as deeply as the query selects.
            /// </summary>
            [JsonProperty("lastReleaseRevision")]
            public ProductRevision lastReleaseRevision { get; set; }
            [JsonProperty("legacyCpn")]
            public string legacyCpn { get; set; }
            [JsonProperty("legacyCpnVariant")]
            public string legacyCpnVariant { get; set; }
            [JsonProperty("legacyNextRevision")]
            public string legacyNextRevision { get; set; }
            [JsonProperty("library")]
            public Library library { get; set; }
            [JsonProperty("manufacturers")]
            public List<Manufacturer> manufacturers { get; set; }
            [JsonProperty("mass")]
            public double? mass { get; set; }
            [JsonProperty("massStatus")]
            public MassStatus? massStatus { get; set; }
            [JsonProperty("mode")]
            public string mode { get; set; }
            [JsonProperty("modified")]
            public bool? modified { get; set; }
            [JsonProperty("name")]
            public string name { get; set; }
            [JsonProperty("nextRevisionValue")]
            public string nextRevisionValue { get; set; }
            [JsonProperty("previousRevisionValue")]
            public string previousRevisionValue { get; set; }
            [JsonProperty("previousStatus")]
            public DesignStatus? previousStatus { get; set; }
            [JsonProperty("primarySource")]
            public PrimarySource primarySource { get; set; }
            [JsonProperty("procurement")]
            public string procurement { get; set; }
            /// <summary>
            /// A list of ProductRevision objects for this product's revisions.
            /// </summary>
            [JsonProperty("revisionHistory")]
            public List<ProductRevision> revisionHistory { get; set; }
            [JsonProperty("revisionValue")]
            public string revisionValue { get; set; }
            [JsonProperty("rolledUpCost")]
            public RolledUpCost rolledUpCost { get; set; }
            [JsonProperty("rolledUpCostAsPrimary")]
            public bool? rolledUpCostAsPrimary { get; set; }
            [JsonProperty("status")]
            public DesignStatus? status { get; set; }
            [JsonProperty("team")]
            public ProductTeam team { get; set; }
            [JsonProperty("variantGroup")]
            public VariantGroup variantGroup { get; set; }
        }

        /// <summary>
        /// One page of products in the edges-and-pageInfo shape. totalCount is nullable, so it
        /// stays null when it was not requested.
        /// </summary>
        public class ProductConnection
        {
            [JsonProperty("edges")]
            public List<ProductEdge> edges { get; set; }
            [JsonProperty("pageInfo")]
            public PageInfo pageInfo { get; set; }
            [JsonProperty("totalCount")]
            public int? totalCount { get; set; }
        }

        /// <summary>
        /// Pairs a Product node with its cursor string.
        /// </summary>
        public class ProductEdge
        {
            [JsonProperty("cursor")]
            public string cursor { get; set; }
            [JsonProperty("node")]
            public Product node { get; set; }
        }

        /// <summary>
        /// Response shape for one revision of a product. It repeats most Product members and adds
        /// parent, changeOrder, notes, revisionType, subRevisions and the lastRevision and
        /// lastStatus strings.
        /// </summary>
        public class ProductRevision
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("alias")]
            public ModelType? alias { get; set; }
            [JsonProperty("archived")]
            public bool? archived { get; set; }
            [JsonProperty("categories")]
            public List<string> categories { get; set; }
            [JsonProperty("children")]
            public List<AssemblyChild> children { get; set; }
            [JsonProperty("company")]
            public Company company { get; set; }
            [JsonProperty("cpn")]
            public Cpn cpn { get; set; }
            [JsonProperty("created")]
            public System.DateTime created { get; set; }
            [JsonProperty("creator")]
            public User creator { get; set; }
            [JsonProperty("customSpecs")]
            public List<CustomSpec> customSpecs { get; set; }
            [JsonProperty("description")]
            public string description { get; set; }
            [JsonProperty("documentLinks")]
            public List<DocumentLink> documentLinks { get; set; }
            [JsonProperty("effectivity")]
            public Effectivity effectivity { get; set; }
            [JsonProperty("eid")]
            public string eid { get; set; }
            [JsonProperty("flattenedBom")]
            public List<FlattenedBom> flattenedBom { get; set; }
            [JsonProperty("forecasts")]
            public List<Forecast> forecasts { get; set; }
            [JsonProperty("images")]
            public List<Image> images { get; set; }
            [JsonProperty("imageIds")]
            public List<string> imageIds { get; set; }
            [JsonProperty("incompleteCost")]
            public bool? incompleteCost { get; set; }
            [JsonProperty("legacyCpn")]
            public string legacyCpn { get; set; }
            [JsonProperty("legacyCpnVariant")]
            public string legacyCpnVariant { get; set; }
            [JsonProperty("legacyNextRevision")]
            public string legacyNextRevision { get; set; }
            [JsonProperty("lastModified")]
            public System.DateTime lastModified { get; set; }
            [JsonProperty("library")]
            public Library library { get; set; }
            [JsonProperty("manufacturers")]
            public List<Manufacturer> manufacturers { get; set; }
            [JsonProperty("mass")]
            public double? mass { get; set; }
            [JsonProperty("massStatus")]
            public MassStatus? massStatus { get; set; }
            [JsonProperty("mode")]
            public string mode { get; set; }
            [JsonProperty("modified")]
            public bool? modified { get; set; }
            [JsonProperty("name")]
            public string name { get; set; }
            [JsonProperty("nextRevisionValue")]
            public string nextRevisionValue { get; set; }
            /// <summary>
            /// Links back to the owning Product, so a revision can reach its product and the
            /// product can reach its revisions.
            /// </summary>
            [JsonProperty("parent")]
            public Product parent { get; set; }
            [JsonProperty("previousRevisionValue")]
            public string previousRevisionValue { get; set; }
            [JsonProperty("previousStatus")]
            public DesignStatus? previousStatus { get; set; }
            [JsonProperty("primarySource")]
            public PrimarySource primarySource { get; set; }
            [JsonProperty("procurement")]
            public string procurement { get; set; }
            [JsonProperty("revisionHistory")]
            public ProductRevision revisionHistory { get; set; }
            [JsonProperty("revisionValue")]
            public string revisionValue { get; set; }
            [JsonProperty("rolledUpCost")]
            public RolledUpCost rolledUpCost { get; set; }
            [JsonProperty("rolledUpCostAsPrimary")]
            public bool? rolledUpCostAsPrimary { get; set; }
            [JsonProperty("status")]
            public DesignStatus? status { get; set; }
            [JsonProperty("team")]
            public ProductTeam team { get; set; }
            [JsonProperty("changeOrder")]
            public ChangeOrder changeOrder { get; set; }
            [JsonProperty("lastReleaseRevision")]
            public ProductRevision lastReleaseRevision { get; set; }
            [JsonProperty("lastRevision")]
            public string lastRevision { get; set; }
            [JsonProperty("lastStatus")]
            public string lastStatus { get; set; }
            [JsonProperty("notes")]
            public string notes { get; set; }
            [JsonProperty("revisionType")]
            public RevisionType? revisionType { get; set; }
            /// <summary>
            /// A list of the same type, so revisions can nest recursively to whatever depth the
            /// response holds.
            /// </summary>
            [JsonProperty("subRevisions")]
            public List<ProductRevision> subRevisions { get; set; }
            [JsonProperty("variantGroup")]
            public VariantGroup variantGroup { get; set; }
        }

        /// <summary>
        /// Wraps the connection, so the JSON path to each product is connection.edges[i].node.
        /// </summary>
        public class Products
        {
            [JsonProperty("connection")]
            public ProductConnection connection { get; set; }
        }

        /// <summary>
        /// Ordering variables for product queries. Every member is an optional nullable
        /// SortDirection, so GetInputObject sends only the fields that have been given a direction.
        /// </summary>
        public class ProductsOrderByInput
        {
            public SortDirection? created { get; set; }
            public SortDirection? description { get; set; }
            public SortDirection? eid { get; set; }
            public SortDirection? lastModified { get; set; }
            public SortDirection? legacyCpn { get; set; }
            public SortDirection? mass { get; set; }
            public SortDirection? name { get; set; }
            public SortDirection? revisionValue { get; set; }
            public SortDirection? revSchemeType { get; set; }
            public SortDirection? status { get; set; }
            public SortDirection? website { get; set; }

            /// <summary>
            /// Example: setting only name and created yields an object with just those two keys;
            /// setting none yields an empty object.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    var value = property.GetValue(this);
                    var valueType = property.PropertyType;

                    var defaultValue = valueType.IsValueType
                        ? Activator.CreateInstance(valueType)
                        : null;

                    var required = property.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0;

                    if (required || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Response shape that groups five TeamStruct members, one for each named team.
        /// </summary>
        public class ProductTeam
        {
            [JsonProperty("qa")]
            public TeamStruct qa { get; set; }
            [JsonProperty("manufacturing")]
            public TeamStruct manufacturing { get; set; }
            [JsonProperty("procurement")]
            public TeamStruct procurement { get; set; }
            [JsonProperty("engineering")]
            public TeamStruct engineering { get; set; }
            [JsonProperty("productManager")]
            public TeamStruct productManager { get; set; }
        }

        /// <summary>
        /// All five members are JsonRequired, so GetInputObject always emits all five keys, with
        /// null for any member that was not assigned.
        /// </summary>
        public class ProductTeamsInput
        {
            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public TeamStructInput engineering { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public TeamStructInput manufacturing { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public TeamStructInput procurement { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public TeamStructInput productManager { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public TeamStructInput qa { get; set; }

            /// <summary>
            /// With no optional members, the default comparison never drops a key, so the key set
            /// is fixed at these five names.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    var value = property.GetValue(this);
                    var valueType = property.PropertyType;

                    var defaultValue = valueType.IsValueType
                        ? Activator.CreateInstance(valueType)
                        : null;

                    var required = property.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0;

                    if (required || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Variables for one variant link. isPermitted is a required non-nullable bool, so false is
        /// sent rather than left out.
        /// </summary>
        public class ProductVariantInput
        {
            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public bool isPermitted { get; set; }

            public bool? isPrimary { get; set; }

            [System.ComponentModel.DataAnnotations.Required]
            [Newtonsoft.Json.JsonRequired]
            public string variantId { get; set; }

            /// <summary>
            /// Example: isPermitted false, variantId "V2" and isPrimary null give the keys
            /// isPermitted (false) and variantId; isPrimary appears only when it is set to true or
            /// false.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                foreach (var property in this.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                {
                    var value = property.GetValue(this);
                    var valueType = property.PropertyType;

                    var defaultValue = valueType.IsValueType
                        ? Activator.CreateInstance(valueType)
                        : null;

                    var required = property.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0;

                    if (required || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Root response object. Each member matches a top-level GraphQL query field, and only the
        /// fields a query selects are filled; the rest stay null.
        /// </summary>
        public class Query
        {
            [JsonProperty("cad")]
            public CadQuery cad { get; set; }
            [JsonProperty("apiToken")]
            public ApiToken apiToken { get; set; }
            [JsonProperty("categoriesByIds")]
            public List<Category> categoriesByIds { get; set; }
            [JsonProperty("categories")]
            public Categories categories { get; set; }
            [JsonProperty("changeOrdersByIds")]
            public List<ChangeOrder> changeOrdersByIds { get; set; }
            [JsonProperty("changeOrders")]
            public ChangeOrders changeOrders { get; set; }
            [JsonProperty("companiesByIds")]
            public List<Company> companiesByIds { get; set; }
            [JsonProperty("companies")]
            public Companies companies { get; set; }
            [JsonProperty("companyCategories")]
            public List<Category> companyCategories { get; set; }
            [JsonProperty("componentRevisionsByIds")]
            public List<ComponentRevision> componentRevisionsByIds { get; set; }
            [JsonProperty("componentsByIds")]
            public List<Component> componentsByIds { get; set; }
            [JsonProperty("components")]
            public Components components { get; set; }
            [JsonProperty("families")]
            public List<Family> families { get; set; }
            [JsonProperty("family")]
            public Family family { get; set; }
            [JsonProperty("imagesByIds")]
            public List<Image> imagesByIds { get; set; }
            [JsonProperty("librariesByIds")]
            public List<Library> librariesByIds { get; set; }
            [JsonProperty("libraries")]
            public Libraries libraries { get; set; }
            [JsonProperty("productRevisionsByIds")]
            public List<ProductRevision> productRevisionsByIds { get; set; }
            [JsonProperty("productsByIds")]
            public List<Product> productsByIds { get; set; }
            [JsonProperty("products")]
            public Products products { get; set; }
            [JsonProperty("subdomain")]
            public Subdomain subdomain { get; set; }
            [JsonProperty("tokenActiveLibrary")]
            public Library tokenActiveLibrary { get; set; }
            [JsonProperty("userById")]
            public User userById { get; set; }
            [JsonProperty("webhooksByIds")]
            public List<Webhook> webhooksByIds { get; set; }
        }

        public partial class Quote
        {
            /// <summary>
            /// The quote members are nullable, so absent or null JSON values stay null rather than
            /// defaulting to false or zero.
            /// </summary>
            [JsonProperty("isPrimary")]
            public bool? isPrimary { get; set; }
            [JsonProperty("leadTimeDays")]
            public int? leadTimeDays { get; set; }
            [JsonProperty("maxQuantity")]
            public double? maxQuantity { get; set; }
            [JsonProperty("minQuantity")]
            public double? minQuantity { get; set; }
        }
    }
}
