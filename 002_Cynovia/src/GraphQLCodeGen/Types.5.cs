/*
 * Defines data classes that Newtonsoft.Json fills from GraphQL responses or turns into request
 * variables, covering images, libraries, manufacturers, onboarding, packages, paging,
 * subscriptions and a PDM area of components, libraries, action logs and file sync. Output classes
 * map each JSON key to a property through JsonProperty, and use nullable value types where a field
 * may come back null. Input classes carry no JsonProperty names. Each of them has a GetInputObject
 * method that reflects over its own public properties and builds a dictionary keyed by the C#
 * property names. Mutation and PdmMutation hold one property per mutation field.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace GraphQLCodeGen
{
  namespace Types
  {
    public partial class Image {
      /// <summary>
      /// Links the image to a full Library object. Newtonsoft leaves a property at its default when
      /// its key is absent, so this stays null unless the query selected the library field.
      /// </summary>
      [JsonProperty(PropertyName = "library")]
      public Library library { get; set; }
      
      /// <summary>
      /// Nullable enum, so a JSON null or an absent key leaves it null rather than defaulting to
      /// the enum's zero member.
      /// </summary>
      [JsonProperty(PropertyName = "mime")]
      public Mime? mime { get; set; }
      
      [JsonProperty(PropertyName = "mode")]
      public EnvironmentMode? mode { get; set; }
      
      [JsonProperty(PropertyName = "name")]
      public string name { get; set; }
      
      /// <summary>
      /// Nullable so that a missing or null size can be told apart from a size of 0.
      /// </summary>
      [JsonProperty(PropertyName = "size")]
      public int? size { get; set; }
      
      [JsonProperty(PropertyName = "src")]
      public string src { get; set; }
      
      /// <summary>
      /// Variants arrive as one nested object rather than a list, so each variant key maps to its
      /// own named property.
      /// </summary>
      [JsonProperty(PropertyName = "variants")]
      public ImageVariants variants { get; set; }
      
}
    
    /// <summary>
    /// Each property matches the JSON key of the same name, and a key absent from the response
    /// leaves its property null.
    /// </summary>
    public class ImageVariants {
      [JsonProperty(PropertyName = "r38_24")]
      public string r38_24 { get; set; }
      
      [JsonProperty(PropertyName = "r134_84")]
      public string r134_84 { get; set; }
      
      [JsonProperty(PropertyName = "r185_116")]
      public string r185_116 { get; set; }
      
      [JsonProperty(PropertyName = "r255_160")]
      public string r255_160 { get; set; }
      
}
    
    /// <summary>
    /// Wrapper with a single property holding integration details under the key given below; it is
    /// null when the response omits that key.
    /// </summary>
    public class Integrations {
      [JsonProperty(PropertyName = "altium")]
      public AltiumInfo altium { get; set; }
      
}
    
    /// <summary>
    /// Output form of an invitation. Here accepted is nullable, while InviteInput makes it a
    /// required non-nullable bool.
    /// </summary>
    public class Invite {
      [JsonProperty(PropertyName = "from")]
      public string from { get; set; }
      
      [JsonProperty(PropertyName = "accepted")]
      public bool? accepted { get; set; }
      
}
    
    /// <summary>
    /// Input form of Invite. Only accepted is required, so GetInputObject always emits it, while
    /// from is emitted only when it holds a non-null string.
    /// </summary>
    public class InviteInput {
      public string from { get; set; }
      
      /// <summary>
      /// GetInputObject checks JsonRequired to force a property into its result. So accepted =
      /// false is still sent, even though false is the bool default.
      /// </summary>
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public bool accepted { get; set; }
      
      /// <summary>
      /// Builds the variables object by reflection. For each public property it reads the current
      /// value and keeps it when the property carries JsonRequired or when val != defaultVal. For
      /// reference and nullable types defaultVal is null, so only non-null values pass that test.
      /// Example: from = null and accepted = false gives only {accepted: false}, and from = "a"
      /// adds {from: "a"}. Keys are the C# property names as written, so renaming a property
      /// changes the key that is sent.
      /// </summary>
      public object GetInputObject()
      {
        // ExpandoObject implements IDictionary<string, object>, so the cast below lets properties
        // be added by name, and that same instance is what gets returned.
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          // For a value type, Activator.CreateInstance gives its boxed default; for Nullable<T> it
          // yields null, and reference types get null directly. Here from (string) gets null and
          // accepted (bool) gets a boxed false.
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          // Only JsonRequired is checked, so a property marked with the DataAnnotations Required
          // attribute alone would not be forced in.
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          // A required property is stored even when its value is null, so the request then carries
          // an explicit null for it.
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        // Returned typed as object, and the caller receives the ExpandoObject holding only the
        // stored keys.
        return dictionary;
      }
    }
    
    /// <summary>
    /// Both properties are required, so GetInputObject always emits units and value, including
    /// value = 0. Example: units set and value = 14 gives {units, value: 14}.
    /// </summary>
    public class LeadTimeInput {
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public LeadTimeUnits units { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public int value { get; set; }
      
      /// <summary>
      /// Every property here is required, so the result always holds exactly the two keys units and
      /// value.
      /// </summary>
      public object GetInputObject()
      {
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        return dictionary;
      }
    }
    
    /// <summary>
    /// Wraps a cursor-style connection of libraries; the items themselves sit under
    /// connection.edges.
    /// </summary>
    public class Libraries {
      [JsonProperty(PropertyName = "connection")]
      public LibraryConnection connection { get; set; }
      
}
    
    /// <summary>
    /// Sort specification for library listings. Each nullable property names a field to sort on,
    /// and only the properties set to a SortDirection are sent. Example: setting name alone gives a
    /// single-key dictionary {name}, and setting nothing gives an empty dictionary.
    /// </summary>
    public class LibrariesOrderByInput {
      public SortDirection? created { get; set; }
      
      public SortDirection? description { get; set; }
      
      public SortDirection? lastModified { get; set; }
      
      public SortDirection? name { get; set; }
      
      public SortDirection? systemGenerated { get; set; }
      
      public SortDirection? type { get; set; }
      
      /// <summary>
      /// No property here is required, so every null one is dropped and only the chosen sort fields
      /// reach the request.
      /// </summary>
      public object GetInputObject()
      {
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        return dictionary;
      }
    }
    
    /// <summary>
    /// Full library record, where unselected reference and nullable fields stay null. created and
    /// lastModified are non-nullable DateTime: a JSON null in either makes Newtonsoft throw, while
    /// an absent key leaves DateTime.MinValue.
    /// </summary>
    public class Library {
      [JsonProperty(PropertyName = "id")]
      public string id { get; set; }
      
      [JsonProperty(PropertyName = "cad")]
      public CadLibrary cad { get; set; }
      
      /// <summary>
      /// Nullable so that an unselected or null flag is not read as false.
      /// </summary>
      [JsonProperty(PropertyName = "archived")]
      public bool? archived { get; set; }
      
      [JsonProperty(PropertyName = "company")]
      public Company company { get; set; }
      
      [JsonProperty(PropertyName = "cpnRules")]
      public CpnRules cpnRules { get; set; }
      
      [JsonProperty(PropertyName = "created")]
      public DateTime created { get; set; }
      
      [JsonProperty(PropertyName = "creator")]
      public User creator { get; set; }
      
      [JsonProperty(PropertyName = "customTileTitle")]
      public string customTileTitle { get; set; }
      
      [JsonProperty(PropertyName = "description")]
      public string description { get; set; }
      
      [JsonProperty(PropertyName = "familyCategories")]
      public List<FamilyCategory> familyCategories { get; set; }
      
      [JsonProperty(PropertyName = "lastModified")]
      public DateTime lastModified { get; set; }
      
      [JsonProperty(PropertyName = "name")]
      public string name { get; set; }
      
      [JsonProperty(PropertyName = "systemGenerated")]
      public bool? systemGenerated { get; set; }
      
      [JsonProperty(PropertyName = "type")]
      public LibraryType? type { get; set; }
      
      [JsonProperty(PropertyName = "users")]
      public List<User> users { get; set; }
      
      [JsonProperty(PropertyName = "status")]
      public string status { get; set; }
      
}
    
    /// <summary>
    /// A single page of libraries in the cursor-connection shape. edges holds the items with their
    /// cursors, and pageInfo tells whether more pages exist. totalCount is nullable, so it stays
    /// null when the count was not requested.
    /// </summary>
    public class LibraryConnection {
      [JsonProperty(PropertyName = "edges")]
      public List<LibraryEdge> edges { get; set; }
      
      [JsonProperty(PropertyName = "pageInfo")]
      public PageInfo pageInfo { get; set; }
      
      [JsonProperty(PropertyName = "totalCount")]
      public int? totalCount { get; set; }
      
}
    
    /// <summary>
    /// Pairs one Library with the opaque cursor string that marks its position in the connection.
    /// </summary>
    public class LibraryEdge {
      [JsonProperty(PropertyName = "cursor")]
      public string cursor { get; set; }
      
      [JsonProperty(PropertyName = "node")]
      public Library node { get; set; }
      
}
    
    /// <summary>
    /// One login record. loginAt is a non-nullable DateTime, so a JSON null there fails
    /// deserialization.
    /// </summary>
    public class LoginTime {
      [JsonProperty(PropertyName = "id")]
      public string id { get; set; }
      
      [JsonProperty(PropertyName = "loginAt")]
      public DateTime loginAt { get; set; }
      
}
    
    /// <summary>
    /// Output form of a manufacturer entry. Lead time and warranty come back as nullable integers
    /// under leadTimeDays and warrantyMonths. ManufacturerInput sends them instead as structured
    /// LeadTimeInput and WarrantyInput objects.
    /// </summary>
    public class Manufacturer {
      [JsonProperty(PropertyName = "datasheet")]
      public Datasheet datasheet { get; set; }
      
      [JsonProperty(PropertyName = "description")]
      public string description { get; set; }
      
      [JsonProperty(PropertyName = "distributors")]
      public List<Distributor> distributors { get; set; }
      
      [JsonProperty(PropertyName = "leadTimeDays")]
      public int? leadTimeDays { get; set; }
      
      /// <summary>
      /// mpn is read as a UrlKey object here and sent as a UrlKeyInput on input.
      /// </summary>
      [JsonProperty(PropertyName = "mpn")]
      public UrlKey mpn { get; set; }
      
      [JsonProperty(PropertyName = "name")]
      public string name { get; set; }
      
      /// <summary>
      /// Nullable enum, so an absent status stays null instead of taking the enum's zero member.
      /// </summary>
      [JsonProperty(PropertyName = "status")]
      public ManufacturerStatus? status { get; set; }
      
      [JsonProperty(PropertyName = "warrantyMonths")]
      public int? warrantyMonths { get; set; }
      
}
    
    /// <summary>
    /// Six of its eight properties carry JsonRequired: datasheet, description, leadTime, mpn, name
    /// and warranty. GetInputObject always emits these six, null or not, while distributors and
    /// status appear only when non-null.
    /// </summary>
    public class ManufacturerInput {
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public DatasheetInput datasheet { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public string description { get; set; }
      
      /// <summary>
      /// Not required, so a null list is omitted; an empty list is non-null and is sent as empty.
      /// </summary>
      public List<DistributorInput> distributors { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public LeadTimeInput leadTime { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public UrlKeyInput mpn { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public string name { get; set; }
      
      public ManufacturerStatus? status { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public WarrantyInput warranty { get; set; }
      
      /// <summary>
      /// Nested inputs such as leadTime or datasheet are stored as the input instances themselves.
      /// Their own GetInputObject is not called here, so their null-dropping does not apply inside
      /// this dictionary.
      /// </summary>
      public object GetInputObject()
      {
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        return dictionary;
      }
    }
    
    /// <summary>
    /// Response shape for the root mutation type, with one property per mutation field, each typed
    /// as that field's result. Under GraphQL the data object holds only the fields the request
    /// selected, so every other property stays null after deserialization.
    /// </summary>
    public class Mutation {
      [JsonProperty(PropertyName = "cad")]
      public CadMutation cad { get; set; }
      
      /// <summary>
      /// _cad is a field separate from cad, with its own result type; the leading underscore is
      /// part of the JSON key.
      /// </summary>
      [JsonProperty(PropertyName = "_cad")]
      public CadStaffMutation _cad { get; set; }
      
      [JsonProperty(PropertyName = "createCategories")]
      public List<Category> createCategories { get; set; }
      
      [JsonProperty(PropertyName = "createChangeOrder")]
      public ChangeOrder createChangeOrder { get; set; }
      
      [JsonProperty(PropertyName = "createCompany")]
      public Company createCompany { get; set; }
      
      [JsonProperty(PropertyName = "createComponent")]
      public Component createComponent { get; set; }
      
      /// <summary>
      /// Document creation and deletion results are typed as lists of Document, unlike the
      /// single-object results of most fields here.
      /// </summary>
      [JsonProperty(PropertyName = "createDocuments")]
      public List<Document> createDocuments { get; set; }
      
      [JsonProperty(PropertyName = "createFamily")]
      public Family createFamily { get; set; }
      
      [JsonProperty(PropertyName = "createLibrary")]
      public Library createLibrary { get; set; }
      
      [JsonProperty(PropertyName = "createProduct")]
      public Product createProduct { get; set; }
      
      [JsonProperty(PropertyName = "createSpecs")]
      public List<Spec> createSpecs { get; set; }
      
      [JsonProperty(PropertyName = "createUser")]
      public User createUser { get; set; }
      
      [JsonProperty(PropertyName = "createWebhook")]
      public Webhook createWebhook { get; set; }
      
      [JsonProperty(PropertyName = "deleteChangeOrder")]
      public ChangeOrder deleteChangeOrder { get; set; }
      
      [JsonProperty(PropertyName = "deleteCompany")]
      public Company deleteCompany { get; set; }
      
      [JsonProperty(PropertyName = "deleteComponent")]
      public Component deleteComponent { get; set; }
      
      [JsonProperty(PropertyName = "deleteDocuments")]
      public List<Document> deleteDocuments { get; set; }
      
      [JsonProperty(PropertyName = "deleteLibrary")]
      public Library deleteLibrary { get; set; }
      
      [JsonProperty(PropertyName = "deleteProduct")]
      public Product deleteProduct { get; set; }
      
      [JsonProperty(PropertyName = "deleteUser")]
      public User deleteUser { get; set; }
      
      /// <summary>
      /// Deleting webhooks by URL yields a list of Webhook, while deleting by id yields a single
      /// Webhook.
      /// </summary>
      [JsonProperty(PropertyName = "deleteWebhookByUrl")]
      public List<Webhook> deleteWebhookByUrl { get; set; }
      
      [JsonProperty(PropertyName = "deleteWebhookById")]
      public Webhook deleteWebhookById { get; set; }
      
      [JsonProperty(PropertyName = "updateChangeOrder")]
      public ChangeOrder updateChangeOrder { get; set; }
      
      [JsonProperty(PropertyName = "updateCompany")]
      public Company updateCompany { get; set; }
      
      [JsonProperty(PropertyName = "updateComponent")]
      public Component updateComponent { get; set; }
      
      [JsonProperty(PropertyName = "updateLibrary")]
      public Library updateLibrary { get; set; }
      
      [JsonProperty(PropertyName = "updateProduct")]
      public Product updateProduct { get; set; }
      
      [JsonProperty(PropertyName = "updateUser")]
      public User updateUser { get; set; }
      
}
    
    /// <summary>
    /// Onboarding state where every flag is a nullable bool, so an unset flag stays null instead of
    /// reading as false.
    /// </summary>
    public class Onboarding {
      [JsonProperty(PropertyName = "companyLibraryNotification")]
      public bool? companyLibraryNotification { get; set; }
      
      /// <summary>
      /// Steps are plain strings, so nothing here checks which step names are valid.
      /// </summary>
      [JsonProperty(PropertyName = "completedSteps")]
      public List<string> completedSteps { get; set; }
      
      [JsonProperty(PropertyName = "currentStep")]
      public string currentStep { get; set; }
      
      [JsonProperty(PropertyName = "displaySampleProduct")]
      public bool? displaySampleProduct { get; set; }
      
      [JsonProperty(PropertyName = "dummyProductType")]
      public DummyProductType? dummyProductType { get; set; }
      
      [JsonProperty(PropertyName = "onBoardingNotification")]
      public bool? onBoardingNotification { get; set; }
      
      [JsonProperty(PropertyName = "personalLibraryNotification")]
      public bool? personalLibraryNotification { get; set; }
      
      [JsonProperty(PropertyName = "quickStartGuideNotification")]
      public bool? quickStartGuideNotification { get; set; }
      
      [JsonProperty(PropertyName = "status")]
      public OnboardingStatus? status { get; set; }
      
}
    
    /// <summary>
    /// Input form of Onboarding with no required property. GetInputObject sends only the properties
    /// set to non-null values, so an all-null instance yields an empty dictionary.
    /// </summary>
    public class OnboardingInput {
      public bool? companyLibraryNotification { get; set; }
      
      public List<string> completedSteps { get; set; }
      
      public string currentStep { get; set; }
      
      public bool? displaySampleProduct { get; set; }
      
      public DummyProductType? dummyProductType { get; set; }
      
      public bool? onBoardingNotification { get; set; }
      
      public bool? personalLibraryNotification { get; set; }
      
      public bool? quickStartGuideNotification { get; set; }
      
      public OnboardingStatus? status { get; set; }
      
      /// <summary>
      /// Example: currentStep = "x" and displaySampleProduct = false gives {currentStep: "x",
      /// displaySampleProduct: false}. The false value survives because its defaultVal is null for
      /// bool?, and a boxed false is not null.
      /// </summary>
      public object GetInputObject()
      {
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        return dictionary;
      }
    }
    
    /// <summary>
    /// Stored token pair with its expiry and last-update times. Both times are non-nullable
    /// DateTime, so a JSON null in either fails deserialization.
    /// </summary>
    public class OnShapeKeys {
      [JsonProperty(PropertyName = "accessCode")]
      public string accessCode { get; set; }
      
      [JsonProperty(PropertyName = "expiresAt")]
      public DateTime expiresAt { get; set; }
      
      [JsonProperty(PropertyName = "lastUpdated")]
      public DateTime lastUpdated { get; set; }
      
      [JsonProperty(PropertyName = "refreshToken")]
      public string refreshToken { get; set; }
      
}
    
    /// <summary>
    /// Input form of the key record with no required property. expiresAt is a non-nullable
    /// DateTime, so it holds DateTime.MinValue when never set.
    /// </summary>
    public class OnShapeKeysInput {
      public string accessCode { get; set; }
      
      public string refreshToken { get; set; }
      
      public DateTime expiresAt { get; set; }
      
      /// <summary>
      /// Neither accessCode nor refreshToken is required, so each passes only when it holds a
      /// non-null string.
      /// </summary>
      public object GetInputObject()
      {
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        return dictionary;
      }
    }
    
    /// <summary>
    /// quantity and type are nullable here but required and non-nullable in PackageInput.
    /// </summary>
    public class Package {
      [JsonProperty(PropertyName = "quantity")]
      public int? quantity { get; set; }
      
      [JsonProperty(PropertyName = "type")]
      public PackageType? type { get; set; }
      
}
    
    /// <summary>
    /// Both properties are required value types, so GetInputObject always emits quantity and type.
    /// An unset instance sends quantity 0 and the enum's zero value.
    /// </summary>
    public class PackageInput {
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public int quantity { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public PackageType type { get; set; }
      
      public object GetInputObject()
      {
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        return dictionary;
      }
    }
    
    /// <summary>
    /// The paging flags are non-nullable bool: an absent key reads as false, and a JSON null fails
    /// deserialization.
    /// </summary>
    public class PageInfo {
      [JsonProperty(PropertyName = "hasNextPage")]
      public bool hasNextPage { get; set; }
      
      [JsonProperty(PropertyName = "hasPreviousPage")]
      public bool hasPreviousPage { get; set; }
      
      /// <summary>
      /// In the cursor-connection convention, startCursor and endCursor are the cursors of the
      /// first and last edge on the current page.
      /// </summary>
      [JsonProperty(PropertyName = "startCursor")]
      public string startCursor { get; set; }
      
      [JsonProperty(PropertyName = "endCursor")]
      public string endCursor { get; set; }
      
}
    
    /// <summary>
    /// Subscription details. The user limits are nullable ints, while created and paidDate are
    /// non-nullable DateTime, so a JSON null in either date fails deserialization and an absent key
    /// leaves DateTime.MinValue.
    /// </summary>
    public class PaidSubscription {
      [JsonProperty(PropertyName = "active")]
      public bool? active { get; set; }
      
      [JsonProperty(PropertyName = "created")]
      public DateTime created { get; set; }
      
      [JsonProperty(PropertyName = "duration")]
      public string duration { get; set; }
      
      [JsonProperty(PropertyName = "maxRoUsers")]
      public int? maxRoUsers { get; set; }
      
      [JsonProperty(PropertyName = "maxUsers")]
      public int? maxUsers { get; set; }
      
      [JsonProperty(PropertyName = "package")]
      public string package { get; set; }
      
      [JsonProperty(PropertyName = "paidDate")]
      public DateTime paidDate { get; set; }
      
}
    
    /// <summary>
    /// One logged PDM action. actor, component and library are object references, and that
    /// component can again carry actionLogs. How deep this nesting goes is set by the query's
    /// selection.
    /// </summary>
    public class PdmActionLog {
      [JsonProperty(PropertyName = "id")]
      public string id { get; set; }
      
      [JsonProperty(PropertyName = "action")]
      public PdmAction action { get; set; }
      
      [JsonProperty(PropertyName = "actionAt")]
      public DateTime actionAt { get; set; }
      
      /// <summary>
      /// Non-nullable bool, so an absent key reads as false.
      /// </summary>
      [JsonProperty(PropertyName = "wasAdminOverride")]
      public bool wasAdminOverride { get; set; }
      
      [JsonProperty(PropertyName = "actor")]
      public PdmActor actor { get; set; }
      
      [JsonProperty(PropertyName = "component")]
      public PdmComponent component { get; set; }
      
      [JsonProperty(PropertyName = "library")]
      public PdmLibrary library { get; set; }
      
}
    
    /// <summary>
    /// Component under PDM control, carrying a revision number, its lock owner, its last actor and
    /// its history of action logs.
    /// </summary>
    public class PdmComponent {
      [JsonProperty(PropertyName = "id")]
      public string id { get; set; }
      
      [JsonProperty(PropertyName = "lastActionAt")]
      public DateTime lastActionAt { get; set; }
      
      [JsonProperty(PropertyName = "actionLogs")]
      public List<PdmActionLog> actionLogs { get; set; }
      
      [JsonProperty(PropertyName = "lastActor")]
      public PdmActor lastActor { get; set; }
      
      [JsonProperty(PropertyName = "library")]
      public PdmLibrary library { get; set; }
      
      /// <summary>
      /// Null when the JSON value is null or when the field was not selected.
      /// </summary>
      [JsonProperty(PropertyName = "lockOwner")]
      public PdmActor lockOwner { get; set; }
      
      /// <summary>
      /// Non-nullable int, so an absent key reads as 0 and a JSON null fails deserialization.
      /// </summary>
      [JsonProperty(PropertyName = "revision")]
      public int revision { get; set; }
      
      /// <summary>
      /// The JSON key is filePath but the property is named relativeFilePath, so searching the C#
      /// code for filePath will not find this property.
      /// </summary>
      [JsonProperty(PropertyName = "filePath")]
      public string relativeFilePath { get; set; }
      
      /// <summary>
      /// root and components use the general Component type, not PdmComponent.
      /// </summary>
      [JsonProperty(PropertyName = "root")]
      public Component root { get; set; }
      
      [JsonProperty(PropertyName = "components")]
      public List<Component> components { get; set; }
      
}
    
    /// <summary>
    /// PDM view of a library: its check-in permissions and type, plus the action logs, components
    /// and users attached to it.
    /// </summary>
    public class PdmLibrary {
      [JsonProperty(PropertyName = "id")]
      public string id { get; set; }
      
      [JsonProperty(PropertyName = "checkinPermissions")]
      public PdmPermissions checkinPermissions { get; set; }
      
      [JsonProperty(PropertyName = "type")]
      public PdmType type { get; set; }
      
      [JsonProperty(PropertyName = "actionLogs")]
      public List<PdmActionLog> actionLogs { get; set; }
      
      [JsonProperty(PropertyName = "components")]
      public List<PdmComponent> components { get; set; }
      
      [JsonProperty(PropertyName = "users")]
      public List<User> users { get; set; }
      
}
    
    /// <summary>
    /// One entry of a file-sync result. Both plmId and plmIds keys exist, so an entry may carry a
    /// single id, a list of ids, or both. revision is a non-nullable int, so a JSON null there
    /// fails deserialization.
    /// </summary>
    public class SyncFiles {
      [JsonProperty(PropertyName = "plmId")]
      public string plmId { get; set; }
      
      [JsonProperty(PropertyName = "plmIds")]
      public List<string> plmIds { get; set; }
      
      [JsonProperty(PropertyName = "pdmId")]
      public string pdmId { get; set; }
      
      [JsonProperty(PropertyName = "fileState")]
      public PdmVersionState fileState { get; set; }
      
      [JsonProperty(PropertyName = "downloadUrl")]
      public string downloadUrl { get; set; }
      
      [JsonProperty(PropertyName = "filePath")]
      public string filePath { get; set; }
      
      [JsonProperty(PropertyName = "revision")]
      public int revision { get; set; }
      
      [JsonProperty(PropertyName = "lockOwnerId")]
      public string lockOwnerId { get; set; }
      
      [JsonProperty(PropertyName = "lockOwnerType")]
      public PdmActorType lockOwnerType { get; set; }
      
}
    
    /// <summary>
    /// Result of starting a check-in, pairing a plmId with an upload URL.
    /// </summary>
    public class InitiateCheckInResponse {
      [JsonProperty(PropertyName = "plmId")]
      public string plmId { get; set; }
      
      [JsonProperty(PropertyName = "uploadUrl")]
      public string uploadUrl { get; set; }
      
}
    
    /// <summary>
    /// Response shape for the PDM mutation fields, with each field typed as a list.
    /// </summary>
    public class PdmMutation {
      [JsonProperty(PropertyName = "performComponentAction")]
      public List<PdmComponent> performComponentAction { get; set; }
      
      [JsonProperty(PropertyName = "syncFiles")]
      public List<SyncFiles> syncFiles { get; set; }
      
      [JsonProperty(PropertyName = "initiateCheckIn")]
      public List<InitiateCheckInResponse> initiateCheckIn { get; set; }
      
      [JsonProperty(PropertyName = "completeCheckIn")]
      public List<PdmComponent> completeCheckIn { get; set; }
      
}
    
    /// <summary>
    /// Input for performComponentAction. action, filePaths and idType are required and always sent,
    /// even when filePaths is null, while ids and adminOverride go out only when non-null. Example:
    /// adminOverride = null is dropped, and adminOverride = false is sent.
    /// </summary>
    public class PdmMutationPerformComponentActionInput {
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public PdmAction action { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public List<string> filePaths { get; set; }
      
      public List<string> ids { get; set; }
      
      [System.ComponentModel.DataAnnotations.Required]
      [JsonRequired]
      public ComponentType idType { get; set; }
      
      public bool? adminOverride { get; set; }
      
      /// <summary>
      /// filePaths is a reference type, so a null list is still stored because JsonRequired takes
      /// precedence over the null check.
      /// </summary>
      public object GetInputObject()
      {
        var expando = new System.Dynamic.ExpandoObject();
        var dictionary = (IDictionary<string, object>)expando;
        foreach (var property in this.GetType().GetProperties())
        {
          var val = property.GetValue(this);
          var defaultVal = property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
          var isRequired = property.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0;
          if (isRequired || val != defaultVal)
          {
            dictionary[property.Name] = val;
          }
        }
        return dictionary;
      }
    }
    
    /// <summary>
    /// Response shape for PDM queries, with one list-valued field of action logs.
    /// </summary>
    public class PdmQuery {
      [JsonProperty(PropertyName = "actionLogsByIds")]
      public List<PdmActionLog> actionLogsByIds { get; set; }
      
}
    
    public partial class PdmStaffMutation {
      /// <summary>
      /// Result of a role update, typed as PdmUser.
      /// </summary>
      [JsonProperty(PropertyName = "updateUserRole")]
      public PdmUser updateUserRole { get; set; }
      
      /// <summary>
      /// Typed as plain object, so Newtonsoft stores whatever JSON it finds here: a JObject or
      /// JArray for objects and arrays, or a primitive CLR value. The caller must check the runtime
      /// type.
      /// </summary>
      [JsonProperty(PropertyName = "addCynoviaPdmLibrary")]
      public Object addCynoviaPdmLibrary { get; set; }
      
}
  }
}
