/*
 * Defines GraphQL data-transfer types of two kinds. Result classes have properties carrying
 * JsonProperty names for Newtonsoft.Json and no methods. Input classes are filled in by a caller
 * and turned into a request payload through GetInputObject. Each GetInputObject here uses the same
 * reflection loop: it walks the class's public properties, reads each value, and copies it into an
 * ExpandoObject under the C# property name when the property is marked JsonRequired or its value
 * is not the same reference as a freshly made default. Nested inputs and lists are copied as they
 * are, without recursive conversion.
 */
using NLog;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using GraphQL;
using GraphQL.Client;
using Newtonsoft.Json;
using System.Reflection;
using System;
using System.Collections;
using System.Dynamic;
using RestSharp;
using System.ComponentModel.DataAnnotations;

namespace GraphQLCodeGen
{
    namespace Types
    {
        public partial class CreateLibraryInput
        {
            /// <summary>
            /// Nullable enum: left unset it is null, matches the null default computed in
            /// GetInputObject, and is left out of the payload.
            /// </summary>
            public Nullable<LibraryType> type { get; set; }
            /// <summary>
            /// A null list is omitted, but an empty list is a non-null reference and is sent as an
            /// empty list.
            /// </summary>
            public List<string> userIds { get; set; }


            /// <summary>
            /// Builds the sparse payload object for this input. GetProperties reflects over the
            /// whole class, so every public property declared on it goes through the same
            /// include-or-skip test, not only the two listed here.
            /// </summary>
            public object GetInputObject()
            {
                // ExpandoObject implements IDictionary<string, object>, so members can be added by
                // string key here. The same object is returned typed as object, and callers can
                // treat it as dynamic or cast it back to the dictionary.
                IDictionary<string, object> expando = new ExpandoObject();

                // GetType() returns the runtime type, so the loop reflects over the actual
                // instance's class. GetProperties() with no flags lists public properties only.
                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    // Value-type results come back boxed, so value is always either null or an
                    // object reference.
                    var value = property.GetValue(this);
                    // For reference types the default is null. For a Nullable<T> property,
                    // Activator.CreateInstance produces an empty Nullable, which boxes to null.
                    // For a plain value type such as bool or DateTime it yields a new boxed zero
                    // value.
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    // Both operands are typed object, so != compares references, not values. A
                    // null value against a null default is equal and skipped. A plain value type's
                    // boxed value and its freshly boxed default are separate objects, so that
                    // property is written. JsonRequired properties bypass the test and are written
                    // even when null. Example: type set and userIds null gives an expando holding
                    // only "type".
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                // Keys are the C# property names taken verbatim, so the payload field names are
                // exactly these camelCase names. JsonProperty attributes are not consulted.
                return expando;
            }
        }

        /// <summary>
        /// Input for creating a product. Only name, primarySource and team are JsonRequired. Every
        /// other field is a reference type or a Nullable and drops out of the payload when left
        /// null.
        /// </summary>
        public class CreateProductInput
        {
            public Nullable<bool> archived { get; set; }
            public List<string> categories { get; set; }
            /// <summary>
            /// Nested inputs such as these children are stored in the expando as the objects
            /// themselves. Their own GetInputObject is not invoked here, so their null fields are
            /// not filtered by this method.
            /// </summary>
            public List<AssemblyChildInput> children { get; set; }
            public CpnInput cpn { get; set; }
            public List<CustomSpecInput> customSpecs { get; set; }
            public string description { get; set; }
            public List<DocumentLinkInput> documentLinks { get; set; }
            public EffectivityInput effectivity { get; set; }
            public string eid { get; set; }
            public List<ForecastInput> forecasts { get; set; }
            public List<string> imageIds { get; set; }
            public string libraryId { get; set; }
            public List<ManufacturerInput> manufacturers { get; set; }
            /// <summary>
            /// An explicit 0.0 is a non-null boxed value and is sent. Only null drops the field.
            /// </summary>
            public Nullable<System.Double> mass { get; set; }
            public Nullable<EnvironmentMode> mode { get; set; }
            /// <summary>
            /// Required (from DataAnnotations) and JsonRequired both mark this field, but
            /// GetInputObject reacts only to JsonRequired, so name is emitted even when it is null.
            /// </summary>
            [Required()]
            [JsonRequired]
            public string name { get; set; }
            [Required()]
            [JsonRequired]
            public PrimarySourceInput primarySource { get; set; }
            public Nullable<ProcurementType> procurement { get; set; }
            public string revisionValue { get; set; }
            public RolledUpCostInput rolledUpCost { get; set; }
            public Nullable<bool> rolledUpCostAsPrimary { get; set; }
            public Nullable<DesignStatus> status { get; set; }
            [Required()]
            [JsonRequired]
            public ProductTeamsInput team { get; set; }
            public string variantRootId { get; set; }


            /// <summary>
            /// Example: name, primarySource and team set, description = "x" and everything else
            /// null yields four keys: description, name, primarySource and team. Leaving team null
            /// still yields a "team" key holding null.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class CreateSpecInput
        {
            public List<string> allowedValues { get; set; }
            /// <summary>
            /// This is a data field of the spec being created. It has nothing to do with the local
            /// variable of the same name inside GetInputObject.
            /// </summary>
            public string defaultValue { get; set; }
            [Required()]
            [JsonRequired]
            public string name { get; set; }
            public Nullable<SpecType> type { get; set; }


            /// <summary>
            /// Example: name = "Voltage" with allowedValues, defaultValue and type all null gives a
            /// single key, name.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    // The local defaultValue declared here hides the defaultValue property inside
                    // this method. The comparison below therefore uses the per-property type
                    // default, not the spec's default string, and any edit must keep the two
                    // apart.
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Seven fields are JsonRequired: email, firstName, groups, invite, lastName,
        /// primaryCompanyId and role. They are always present in the payload, whether null or not.
        /// </summary>
        public class CreateUserInput
        {
            public string activeLibraryId { get; set; }
            public Nullable<bool> archived { get; set; }
            public string avatarId { get; set; }
            [Required()]
            [JsonRequired]
            public string email { get; set; }
            public string externalId { get; set; }
            [Required()]
            [JsonRequired]
            public string firstName { get; set; }
            [Required()]
            [JsonRequired]
            public List<Nullable<Group>> groups { get; set; }
            public Nullable<bool> initiallyCoRuleApplied { get; set; }
            /// <summary>
            /// Elements are untyped objects and are passed into the payload unchanged.
            /// </summary>
            public List<object> integrations { get; set; }
            [Required()]
            [JsonRequired]
            public InviteInput invite { get; set; }
            public Nullable<bool> isSetupCompleted { get; set; }
            [Required()]
            [JsonRequired]
            public string lastName { get; set; }
            public List<string> libraryIds { get; set; }
            public OnboardingInput onboarding { get; set; }
            public OnShapeKeysInput onShapeKeys { get; set; }
            /// <summary>
            /// Like the other strings, a null password is omitted, while an empty string is kept
            /// because it is not a null reference.
            /// </summary>
            public string password { get; set; }
            public string personalLibraryId { get; set; }
            public string phoneNumber { get; set; }
            [Required()]
            [JsonRequired]
            public string primaryCompanyId { get; set; }
            public PreferencesInput preferences { get; set; }
            [Required()]
            [JsonRequired]
            public string role { get; set; }
            public Nullable<Status> status { get; set; }
            public string styles { get; set; }
            /// <summary>
            /// Null drops the field, but an offset of 0 is a non-null boxed int and is sent.
            /// </summary>
            public Nullable<int> timezoneOffset { get; set; }
            public string title { get; set; }
            public Nullable<bool> verified { get; set; }


            /// <summary>
            /// Example: with only the seven required fields set, the expando has seven keys. Also
            /// setting verified = false adds an eighth, because a boxed false is not null.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class CreateWebhookInput
        {
            public string description { get; set; }
            /// <summary>
            /// mode and status are plain strings on this input, unlike the enum-typed mode on
            /// CreateProductInput, so no enum conversion applies to them here.
            /// </summary>
            public string mode { get; set; }
            public string status { get; set; }
            [Required()]
            [JsonRequired]
            public string webhookUrl { get; set; }
            /// <summary>
            /// A list of nullable enum values. As with other lists, only a null list reference is
            /// dropped.
            /// </summary>
            public List<Nullable<WebhookEventTypes>> eventTypes { get; set; }
            public Nullable<bool> includeComponentProductData { get; set; }


            /// <summary>
            /// Example: webhookUrl set and eventTypes an empty list gives two keys, webhookUrl and
            /// eventTypes, the latter holding an empty list. With eventTypes null, only webhookUrl
            /// remains.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Output counterpart of CustomFieldsInput: the same two nullable flags, named for
        /// Newtonsoft.Json through JsonProperty, with no GetInputObject.
        /// </summary>
        public class CustomFields
        {
            [JsonProperty("warrantyFieldEnabled")]
            public Nullable<bool> warrantyFieldEnabled { get; set; }
            [JsonProperty("wasteFieldEnabled")]
            public Nullable<bool> wasteFieldEnabled { get; set; }
        }

        public class CustomFieldsInput
        {
            public Nullable<bool> warrantyFieldEnabled { get; set; }
            public Nullable<bool> wasteFieldEnabled { get; set; }


            /// <summary>
            /// Neither flag is required, so an instance with both left null produces an empty
            /// expando. Setting warrantyFieldEnabled = false alone produces one key, because false
            /// is not null.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// specId exists only on this result type. CustomSpecInput carries just key and value.
        /// </summary>
        public class CustomSpec
        {
            [JsonProperty("specId")]
            public string specId { get; set; }
            [JsonProperty("key")]
            public string key { get; set; }
            [JsonProperty("value")]
            public string value { get; set; }
        }

        public class CustomSpecInput
        {
            public string key { get; set; }
            public string value { get; set; }


            /// <summary>
            /// Both properties are optional strings. Example: key = "color" with value null gives
            /// an expando whose single entry is named "key".
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class Datasheet
        {
            [JsonProperty("src")]
            public string src { get; set; }
        }

        /// <summary>
        /// Input form of Datasheet, where src is mandatory.
        /// </summary>
        public class DatasheetInput
        {
            [Required()]
            [JsonRequired]
            public string src { get; set; }


            /// <summary>
            /// src is the only property and is JsonRequired, so the result always has exactly one
            /// key, src, holding null if it was never set.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class DeleteInput
        {
            [Required()]
            [JsonRequired]
            public string id { get; set; }


            /// <summary>
            /// The single id property is JsonRequired, so the expando always contains id and
            /// nothing else.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class DeleteWebhookByUrlInput
        {
            [Required()]
            [JsonRequired]
            public string webhookUrl { get; set; }


            /// <summary>
            /// webhookUrl is both the only field and JsonRequired, so every call yields a one-key
            /// expando.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        /// <summary>
        /// Result type nesting the UrlKey, Package and Quote result types. Its input counterpart
        /// uses the matching *Input types.
        /// </summary>
        public class Distributor
        {
            [JsonProperty("description")]
            public string description { get; set; }
            [JsonProperty("dpn")]
            public UrlKey dpn { get; set; }
            [JsonProperty("name")]
            public string name { get; set; }
            [JsonProperty("package")]
            public Package package { get; set; }
            [JsonProperty("quotes")]
            public List<Quote> quotes { get; set; }
        }

        public class DistributorInput
        {
            [Required()]
            [JsonRequired]
            public string description { get; set; }
            [Required()]
            [JsonRequired]
            public string name { get; set; }
            [Required()]
            [JsonRequired]
            public UrlKeyInput dpn { get; set; }
            [Required()]
            [JsonRequired]
            public PackageInput package { get; set; }
            public List<QuoteInput> quotes { get; set; }


            /// <summary>
            /// description, name, dpn and package always appear because they are JsonRequired.
            /// quotes appears only when its list is non-null, so the expando has four or five keys.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class Document
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("archived")]
            public Nullable<bool> archived { get; set; }
            [JsonProperty("company")]
            public Company company { get; set; }
            /// <summary>
            /// A non-nullable DateTime: if the JSON omits the field, it keeps default(DateTime)
            /// rather than null.
            /// </summary>
            [JsonProperty("created")]
            public DateTime created { get; set; }
            [JsonProperty("creator")]
            public User creator { get; set; }
            [JsonProperty("library")]
            public Library library { get; set; }
            [JsonProperty("mime")]
            public string mime { get; set; }
            [JsonProperty("mode")]
            public Nullable<EnvironmentMode> mode { get; set; }
            [JsonProperty("name")]
            public string name { get; set; }
            [JsonProperty("regenerateDocumentRequest")]
            public string regenerateDocumentRequest { get; set; }
            /// <summary>
            /// Nullable, so an absent size stays null rather than 0.
            /// </summary>
            [JsonProperty("size")]
            public Nullable<int> size { get; set; }
            [JsonProperty("src")]
            public string src { get; set; }
            [JsonProperty("status")]
            public Nullable<DocumentStatus> status { get; set; }
            [JsonProperty("translationId")]
            public string translationId { get; set; }
            [JsonProperty("url")]
            public string url { get; set; }
            [JsonProperty("vendor")]
            public Nullable<ComponentVendor> vendor { get; set; }
            [JsonProperty("visibility")]
            public Nullable<bool> visibility { get; set; }
        }

        public class DocumentLink
        {
            [JsonProperty("document")]
            public Document document { get; set; }
            [JsonProperty("specs")]
            public DocumentSpec specs { get; set; }
        }

        /// <summary>
        /// Links an existing document by id rather than embedding the Document result type.
        /// </summary>
        public class DocumentLinkInput
        {
            public string documentId { get; set; }
            public DocumentSpecInput specs { get; set; }


            /// <summary>
            /// Example: documentId set and specs null gives one key. A non-null specs is inserted
            /// as the DocumentSpecInput instance itself, not as its expando.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class DocumentSpec
        {
            /// <summary>
            /// Non-nullable: a response that leaves out lastModified keeps default(DateTime).
            /// </summary>
            [JsonProperty("lastModified")]
            public DateTime lastModified { get; set; }
            [JsonProperty("revision")]
            public string revision { get; set; }
            [JsonProperty("status")]
            public Nullable<DesignStatus> status { get; set; }
            [JsonProperty("type")]
            public Nullable<DocumentType> type { get; set; }
        }

        /// <summary>
        /// Unlike DocumentSpec, this input has no lastModified field.
        /// </summary>
        public class DocumentSpecInput
        {
            public string revision { get; set; }
            public Nullable<DesignStatus> status { get; set; }
            public Nullable<DocumentType> type { get; set; }


            /// <summary>
            /// All three fields are optional, so an all-null instance yields an empty expando.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class Effectivity
        {
            [JsonProperty("endDate")]
            public DateTime endDate { get; set; }
            [JsonProperty("startDate")]
            public DateTime startDate { get; set; }
        }

        /// <summary>
        /// Both dates are mandatory here, while the Effectivity result type has no such markers.
        /// </summary>
        public class EffectivityInput
        {
            [Required()]
            [JsonRequired]
            public DateTime endDate { get; set; }
            [Required()]
            [JsonRequired]
            public DateTime startDate { get; set; }


            /// <summary>
            /// Both dates are JsonRequired, so both are always written. An unset date is written as
            /// default(DateTime), since a DateTime cannot be null.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class Family
        {
            [JsonProperty("cpns")]
            public List<Cpn> cpns { get; set; }
            [JsonProperty("familyCategory")]
            public string familyCategory { get; set; }
            [JsonProperty("value")]
            public string value { get; set; }
        }

        public class FamilyCategory
        {
            [JsonProperty("category")]
            public string category { get; set; }
            [JsonProperty("name")]
            public string name { get; set; }
        }

        public class Favorite
        {
            [JsonProperty("components")]
            public List<Component> components { get; set; }
            [JsonProperty("products")]
            public List<Product> products { get; set; }
        }

        /// <summary>
        /// Holds ids only, where Favorite holds full Component and Product objects.
        /// </summary>
        public class FavoriteInput
        {
            public List<string> componentIds { get; set; }
            public List<string> productIds { get; set; }


            /// <summary>
            /// componentIds and productIds are independent. Either can be null and drop out, so an
            /// instance holding only productIds yields one key.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class FindAndReplaceScheme
        {
            [JsonProperty("find")]
            public string find { get; set; }
            [JsonProperty("matchCase")]
            public bool matchCase { get; set; }
            [JsonProperty("replace")]
            public string replace { get; set; }
            [JsonProperty("useRegex")]
            public bool useRegex { get; set; }
        }

        /// <summary>
        /// Input form of FindAndReplaceScheme despite the Ref suffix. It has GetInputObject and
        /// marks all four fields JsonRequired.
        /// </summary>
        public class FindAndReplaceSchemeRef
        {
            [Required()]
            [JsonRequired]
            public string find { get; set; }
            [Required()]
            [JsonRequired]
            public bool matchCase { get; set; }
            [Required()]
            [JsonRequired]
            public string replace { get; set; }
            [Required()]
            [JsonRequired]
            public bool useRegex { get; set; }


            /// <summary>
            /// Every property is JsonRequired, so the expando always has all four keys. matchCase
            /// and useRegex are written as false when never set.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class FlattenedBom
        {
            [JsonProperty("childRev")]
            public ComponentRevision childRev { get; set; }
            [JsonProperty("childRevId")]
            public string childRevId { get; set; }
            [JsonProperty("component")]
            public Component component { get; set; }
            [JsonProperty("componentId")]
            public string componentId { get; set; }
            [JsonProperty("level")]
            public Nullable<int> level { get; set; }
            /// <summary>
            /// quantity is a nullable int here but a double on FlattenedBomInput, so the two types
            /// do not share a number type.
            /// </summary>
            [JsonProperty("quantity")]
            public Nullable<int> quantity { get; set; }
        }

        public class FlattenedBomInput
        {
            [Required()]
            [JsonRequired]
            public string childRevId { get; set; }
            /// <summary>
            /// A plain double: an unset quantity is 0.0, never null.
            /// </summary>
            [Required()]
            [JsonRequired]
            public double quantity { get; set; }


            /// <summary>
            /// Both fields are JsonRequired, so the result always holds childRevId and quantity,
            /// the latter 0.0 when never set.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public class Forecast
        {
            [JsonProperty("volume")]
            public Nullable<int> volume { get; set; }
            /// <summary>
            /// Non-nullable DateTime, so it keeps default(DateTime) when a response leaves it out.
            /// </summary>
            [JsonProperty("targetDate")]
            public DateTime targetDate { get; set; }
            [JsonProperty("counter")]
            public Nullable<int> counter { get; set; }
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("key")]
            public string key { get; set; }
        }

        public class ForecastInput
        {
            public Nullable<int> counter { get; set; }
            public string key { get; set; }
            /// <summary>
            /// targetDate is a plain DateTime, so it never reads as null. Its boxed value and the
            /// freshly boxed default are separate objects, so the reference test in GetInputObject
            /// treats it as set and writes it even at default(DateTime).
            /// </summary>
            public DateTime targetDate { get; set; }
            public Nullable<int> volume { get; set; }


            /// <summary>
            /// Example: key = "q1", volume = 500, and counter and targetDate not set gives key,
            /// volume and targetDate. counter is dropped as null.
            /// </summary>
            public object GetInputObject()
            {
                IDictionary<string, object> expando = new ExpandoObject();

                foreach (PropertyInfo property in this.GetType().GetProperties())
                {
                    var value = property.GetValue(this);
                    var defaultValue = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                    if (property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
                        expando[property.Name] = value;
                }

                return expando;
            }
        }

        public partial class Image
        {
            [JsonProperty("id")]
            public string id { get; set; }
            [JsonProperty("archived")]
            public Nullable<bool> archived { get; set; }
            [JsonProperty("company")]
            public Company company { get; set; }
            /// <summary>
            /// Non-nullable, so an Image read without a created value carries default(DateTime)
            /// rather than null.
            /// </summary>
            [JsonProperty("created")]
            public DateTime created { get; set; }
            [JsonProperty("creator")]
            public User creator { get; set; }
            [JsonProperty("key")]
            public string key { get; set; }
        }
    }
}
