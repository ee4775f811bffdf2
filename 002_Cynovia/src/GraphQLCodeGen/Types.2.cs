/*
 * Defines classes that mirror GraphQL schema types for companies, components, component revisions
 * and change-order template mappings, and they come in two kinds. Output classes carry
 * Newtonsoft.Json JsonProperty attributes whose names match the property names, so a JSON response
 * can be deserialized straight into them. Connection and edge classes carry cursor-paged lists of
 * companies or components. Input classes (the two orderBy types and CompanySettingsInput) have no
 * JSON attributes and instead expose GetInputObject. That method uses reflection to build an
 * ExpandoObject holding only the properties that were set, so a serializer given the result emits
 * no key at all for unset fields instead of a null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;

namespace GraphQLCodeGen
{
	namespace Types
	{
		/// <summary>
		///  A type for use in the 'orderBy' field to sort ChangeOrders by the chosen key and direction.
		/// </summary>
		public partial class ChangeOrdersOrderByInput
		{
    
    			/// <summary>
    			/// Each key is a nullable sort direction; left null, it is dropped by
    			/// GetInputObject, so the orderBy value carries only the keys the caller set.
    			/// </summary>
    			public SortDirection? resolution { get; set; }
    	
    			public SortDirection? status { get; set; }
    	
    			public SortDirection? type { get; set; }
    	        /// <summary>
    	        /// Builds a sparse dictionary of this object's set properties. Reflection walks
    	        /// every public instance property of the runtime type, so properties declared in
    	        /// other parts of this partial class, or in a subclass, are picked up too. Each
    	        /// value is kept only when it differs from its type's default or its property is
    	        /// marked JsonRequired. Example: with only status set, the result has the single
    	        /// key "status", and resolution and type stay absent.
    	        /// </summary>
    	        public object GetInputObject() {
            // ExpandoObject implements IDictionary<string, object>, so keys can be added by name
            // here, and the same object can later be read dynamically or serialized as a plain
            // JSON object.
            IDictionary<string, object> objectRepresentation = new ExpandoObject();
                        
            PropertyInfo[] propertyInfos;
            // GetType() gives the runtime type rather than the declared one; reflection returns
            // properties in no guaranteed order, which only affects the key order of the result.
            propertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var propertyInfo in propertyInfos)
            {
                object propertyValue = propertyInfo.GetValue(this);
                // For a Nullable<T> property such as SortDirection?, IsValueType is true, but
                // Activator.CreateInstance of a Nullable type boxes to null, so the default here
                // is null, just as for reference types.
                object defaultValue = propertyInfo.PropertyType.IsValueType ? Activator.CreateInstance(propertyInfo.PropertyType) : null;
                 
                // This is a reference inequality on boxed objects. For these nullable properties,
                // an unset value and the default are both null and compare equal, so the property
                // is skipped, while any non-null value is kept. A property carrying
                // JsonRequiredAttribute is added even when null.
                if(propertyInfo.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0 || propertyValue != defaultValue) 
                {
                    // The key is the C# property name; these input classes apply no JsonProperty
                    // renaming, so the name is used exactly as declared.
                    objectRepresentation[propertyInfo.Name] = propertyValue;
                }                
            }
            
            // Callers receive the ExpandoObject typed as object and can cast it back to
            // IDictionary<string, object> to inspect the keys.
            return objectRepresentation;
        }
		}
		/// <summary>
		/// Output shape of a change-order approval template mapping. It has six slots, one for each
		/// pairing of change-order kind (dco, eco, mco) with production or prototype, and each slot
		/// holds a ChangeOrderApprovalTemplate. Any slot absent from the response stays null after
		/// deserialization.
		/// </summary>
		public class ChangeOrderTemplateMapping
		{
    
    			[Newtonsoft.Json.JsonProperty("id")]
    			public String id { get; set; }
    		
    			/// <summary>
    			/// company points to a Company, whose settings can in turn point back to a
    			/// ChangeOrderTemplateMapping, so these types form a cycle; how deep it is filled
    			/// depends only on the fields the query selects.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("company")]
    			public Company company { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("dcoProduction")]
    			public ChangeOrderApprovalTemplate dcoProduction { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("dcoPrototype")]
    			public ChangeOrderApprovalTemplate dcoPrototype { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("ecoProduction")]
    			public ChangeOrderApprovalTemplate ecoProduction { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("ecoPrototype")]
    			public ChangeOrderApprovalTemplate ecoPrototype { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("mcoProduction")]
    			public ChangeOrderApprovalTemplate mcoProduction { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("mcoPrototype")]
    			public ChangeOrderApprovalTemplate mcoPrototype { get; set; }
    		}
		/// <summary>
		/// Wrapper whose single connection property holds one page of companies.
		/// </summary>
		public class Companies
		{
    
    			[Newtonsoft.Json.JsonProperty("connection")]
    			public CompanyConnection connection { get; set; }
    		}
		/// <summary>
		///  A type for use in the 'orderBy' field to sort Companies by the chosen key and direction.
		/// </summary>
		public class CompaniesOrderByInput
		{
    
    			public SortDirection? created { get; set; }
    	
    			public SortDirection? name { get; set; }
    	
    			public SortDirection? revisionScheme { get; set; }
    	
    			public SortDirection? website { get; set; }
    	        /// <summary>
    	        /// Uses the same reflection walk as the change-order version. Example: setting name
    	        /// and created yields a dictionary with exactly those two keys, while
    	        /// revisionScheme and website, left null, are omitted. Each call builds a fresh
    	        /// dictionary, so setting a property back to null removes it from the next result.
    	        /// </summary>
    	        public object GetInputObject() {
            IDictionary<string, object> objectRepresentation = new ExpandoObject();
                        
            PropertyInfo[] propertyInfos;
            propertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var propertyInfo in propertyInfos)
            {
                object propertyValue = propertyInfo.GetValue(this);
                // Every property declared here is a SortDirection?, so for each of them this
                // default is null.
                object defaultValue = propertyInfo.PropertyType.IsValueType ? Activator.CreateInstance(propertyInfo.PropertyType) : null;
                 
                // Because null counts as "not set", this method cannot send an explicit null for a
                // property that lacks JsonRequired.
                if(propertyInfo.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0 || propertyValue != defaultValue) 
                {
                    objectRepresentation[propertyInfo.Name] = propertyValue;
                }                
            }
            
            return objectRepresentation;
        }
		}
		/// <summary>
		/// Output shape of a company record. Boolean and enum fields are nullable, so a field
		/// missing from the response reads as null rather than false.
		/// </summary>
		public class Company
		{
    
    			[Newtonsoft.Json.JsonProperty("id")]
    			public String id { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("address")]
    			public Address address { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("archived")]
    			public Boolean? archived { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("categories")]
    			public List<Category> categories { get; set; }
    		
    			/// <summary>
    			/// created is a non-nullable DateTime, so when the response omits it, it keeps its
    			/// default, DateTime.MinValue.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("created")]
    			public DateTime created { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("creator")]
    			public User creator { get; set; }
    		
    			/// <summary>
    			/// Typed as object, so Newtonsoft.Json fills it with whatever token the JSON holds,
    			/// such as a JObject for an object or a JArray for an array, instead of a typed
    			/// class.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("integrations")]
    			public object integrations { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isEnabledCustomCategory")]
    			public Boolean? isEnabledCustomCategory { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("legacyCpnVariantScheme")]
    			public String legacyCpnVariantScheme { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("logo")]
    			public Image logo { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("name")]
    			public String name { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("onshapeRegisteredCompanies")]
    			public List<String> onshapeRegisteredCompanies { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("revisionScheme")]
    			public RevisionScheme? revisionScheme { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("settings")]
    			public CompanySettings settings { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("subscriptions")]
    			public List<PaidSubscription> subscriptions { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("specs")]
    			public List<Spec> specs { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("subdomain")]
    			public String subdomain { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("users")]
    			public List<User> users { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("website")]
    			public String website { get; set; }
    		}
		/// <summary>
		/// Cursor-paged list in the GraphQL connection form: edges carry the items, and pageInfo
		/// carries the paging state.
		/// </summary>
		public class CompanyConnection
		{
    
    			[Newtonsoft.Json.JsonProperty("edges")]
    			public List<CompanyEdge> edges { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("pageInfo")]
    			public PageInfo pageInfo { get; set; }
    		
    			/// <summary>
    			/// Nullable, so it reads as null whenever the query does not select it, which is
    			/// different from a count of zero.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("totalCount")]
    			public Int32? totalCount { get; set; }
    		}
		/// <summary>
		/// One entry of a CompanyConnection, pairing a company with its position in the list.
		/// </summary>
		public class CompanyEdge
		{
    
    			/// <summary>
    			/// In the connection form, the cursor marks this edge's position in the paged list.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("cursor")]
    			public String cursor { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("node")]
    			public Company node { get; set; }
    		}
		/// <summary>
		/// Output shape of a company's settings. The writable counterpart, CompanySettingsInput,
		/// has the same field names with three differences. It takes changeOrderTemplateMappingId,
		/// a string, where this class returns the full ChangeOrderTemplateMapping. It uses
		/// ConfigurationsInput and CustomFieldsInput in place of Configurations and CustomFields.
		/// It also adds an access-key string that this class does not expose.
		/// </summary>
		public class CompanySettings
		{
    
    			/// <summary>
    			/// Elements are nullable enums, so a JSON null inside the array deserializes to a
    			/// null entry instead of failing enum conversion; the same holds for the other
    			/// List&lt;T?&gt; fields here.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("allowedDocTypes")]
    			public List<DocumentType?> allowedDocTypes { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("allowedUserRoles")]
    			public List<Role?> allowedUserRoles { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("buildScheduleScheme")]
    			public String buildScheduleScheme { get; set; }
    		
    			/// <summary>
    			/// Holds the whole mapping object as returned; updates go through
    			/// CompanySettingsInput, which takes only its id.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("changeOrderTemplateMapping")]
    			public ChangeOrderTemplateMapping changeOrderTemplateMapping { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("configurations")]
    			public Configurations configurations { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("customFields")]
    			public CustomFields customFields { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("customUomLabels")]
    			public List<String> customUomLabels { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("defaultBlacklistedRevisions")]
    			public List<BlacklistedRevision?> defaultBlacklistedRevisions { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("defaultCurrency")]
    			public Currency? defaultCurrency { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("displayRefDesAndItemNumber")]
    			public Boolean? displayRefDesAndItemNumber { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("ecoAcceptOpen")]
    			public Boolean? ecoAcceptOpen { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("ecoDefaultApproval")]
    			public EcoDefaultApproval? ecoDefaultApproval { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("erpItemTypeOptions")]
    			public List<ErpItemType?> erpItemTypeOptions { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("fileStorageLimit")]
    			public Double? fileStorageLimit { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isAllowedBlankItemNumber")]
    			public Boolean? isAllowedBlankItemNumber { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isApplicabilityFieldEnabled")]
    			public Boolean? isApplicabilityFieldEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isBuildEnabled")]
    			public Boolean? isBuildEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isDcoEnabled")]
    			public Boolean? isDcoEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isEcadGeneralSpecsEnabled")]
    			public Boolean? isEcadGeneralSpecsEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isFirstResonanceEnabled")]
    			public Boolean? isFirstResonanceEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isNexusEnabled")]
    			public Boolean? isNexusEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isNotRevisionManaged")]
    			public Boolean? isNotRevisionManaged { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isPrimarySourceWarningDisabledInCO")]
    			public Boolean? isPrimarySourceWarningDisabledInCO { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isSerializationEnabled")]
    			public Boolean? isSerializationEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isSpecValidationEnabled")]
    			public Boolean? isSpecValidationEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isSSOEnabled")]
    			public Boolean? isSSOEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("isValispaceEnabled")]
    			public Boolean? isValispaceEnabled { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("massPrecisionValue")]
    			public Double? massPrecisionValue { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("massUnit")]
    			public MassUnitType? massUnit { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("maxFileSize")]
    			public Int32? maxFileSize { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("shouldAutoSelectRolledUpCost")]
    			public Boolean? shouldAutoSelectRolledUpCost { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("shouldUseCpnRevFileNameFormat")]
    			public Boolean? shouldUseCpnRevFileNameFormat { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("unitPricePrecision")]
    			public Int32? unitPricePrecision { get; set; }
    		}
		/// <summary>
		/// Writable counterpart of CompanySettings, passed on through GetInputObject. Its flag,
		/// number and enum properties are all nullable, so an update can carry only the fields that
		/// change and leave the rest absent.
		/// </summary>
		public class CompanySettingsInput
		{
    
    			public List<DocumentType?> allowedDocTypes { get; set; }
    	
    			public List<Role?> allowedUserRoles { get; set; }
    	
    			public String arenaDashboardAccesskey { get; set; }
    	
    			public String buildScheduleScheme { get; set; }
    	
    			/// <summary>
    			/// Takes the mapping's id, whereas CompanySettings returns the whole
    			/// ChangeOrderTemplateMapping object.
    			/// </summary>
    			public String changeOrderTemplateMappingId { get; set; }
    	
    			/// <summary>
    			/// GetInputObject stores this value as the ConfigurationsInput instance itself; it
    			/// does not apply its own set-only filtering to nested input objects.
    			/// </summary>
    			public ConfigurationsInput configurations { get; set; }
    	
    			public CustomFieldsInput customFields { get; set; }
    	
    			public List<String> customUomLabels { get; set; }
    	
    			/// <summary>
    			/// An empty list is non-null and therefore included by GetInputObject, whereas a
    			/// null list omits the field entirely; the same difference applies to every list
    			/// property here.
    			/// </summary>
    			public List<BlacklistedRevision?> defaultBlacklistedRevisions { get; set; }
    	
    			public Currency? defaultCurrency { get; set; }
    	
    			public Boolean? displayRefDesAndItemNumber { get; set; }
    	
    			public Boolean? ecoAcceptOpen { get; set; }
    	
    			public EcoDefaultApproval? ecoDefaultApproval { get; set; }
    	
    			public List<ErpItemType?> erpItemTypeOptions { get; set; }
    	
    			public Double? fileStorageLimit { get; set; }
    	
    			public Boolean? isAllowedBlankItemNumber { get; set; }
    	
    			public Boolean? isApplicabilityFieldEnabled { get; set; }
    	
    			public Boolean? isBuildEnabled { get; set; }
    	
    			public Boolean? isDcoEnabled { get; set; }
    	
    			public Boolean? isEcadGeneralSpecsEnabled { get; set; }
    	
    			public Boolean? isFirstResonanceEnabled { get; set; }
    	
    			public Boolean? isNexusEnabled { get; set; }
    	
    			public Boolean? isNotRevisionManaged { get; set; }
    	
    			public Boolean? isPrimarySourceWarningDisabledInCO { get; set; }
    	
    			public Boolean? isSerializationEnabled { get; set; }
    	
    			public Boolean? isSpecValidationEnabled { get; set; }
    	
    			public Boolean? isSSOEnabled { get; set; }
    	
    			public Boolean? isValispaceEnabled { get; set; }
    	
    			public Double? massPrecisionValue { get; set; }
    	
    			public MassUnitType? massUnit { get; set; }
    	
    			public Int32? maxFileSize { get; set; }
    	
    			public Boolean? shouldAutoSelectRolledUpCost { get; set; }
    	
    			public Boolean? shouldUseCpnRevFileNameFormat { get; set; }
    	
    			public Int32? unitPricePrecision { get; set; }
    	        /// <summary>
    	        /// Works like the orderBy versions over a larger set of properties. Example:
    	        /// setting isBuildEnabled = false and unitPricePrecision = 2 yields exactly the
    	        /// keys isBuildEnabled with false and unitPricePrecision with 2. false is kept
    	        /// because the boxed false is compared with the null default of Boolean?, not with
    	        /// default(bool).
    	        /// </summary>
    	        public object GetInputObject() {
            IDictionary<string, object> objectRepresentation = new ExpandoObject();
                        
            PropertyInfo[] propertyInfos;
            propertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var propertyInfo in propertyInfos)
            {
                // GetValue boxes a Nullable<T> that holds a value as the underlying T, and one
                // without a value as null; the null comparison below depends on this.
                object propertyValue = propertyInfo.GetValue(this);
                object defaultValue = propertyInfo.PropertyType.IsValueType ? Activator.CreateInstance(propertyInfo.PropertyType) : null;
                 
                if(propertyInfo.GetCustomAttributes(typeof(Newtonsoft.Json.JsonRequiredAttribute), false).Length > 0 || propertyValue != defaultValue) 
                {
                    objectRepresentation[propertyInfo.Name] = propertyValue;
                }                
            }
            
            return objectRepresentation;
        }
		}
		/// <summary>
		/// Output shape of a component record. It covers assembly structure (children,
		/// flattenedBom, assemblyParents), revision data (revisionHistory, lastReleaseRevision and
		/// the revision value fields), sourcing (manufacturers, primarySource, vendorInfo), and
		/// images and document links.
		/// </summary>
		public class Component
		{
    
    			[Newtonsoft.Json.JsonProperty("id")]
    			public String id { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("cad")]
    			public CadComponent cad { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("alias")]
    			public ModelType? alias { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("archived")]
    			public Boolean? archived { get; set; }
    		
    			/// <summary>
    			/// Elements are typed object, so each holds whatever JSON token Newtonsoft.Json
    			/// produces for it rather than a typed class.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("assemblyParents")]
    			public List<object> assemblyParents { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("category")]
    			public String category { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("changeOrders")]
    			public List<ChangeOrder> changeOrders { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("children")]
    			public List<AssemblyChild> children { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("company")]
    			public Company company { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("cpn")]
    			public Cpn cpn { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("customSpecs")]
    			public List<CustomSpec> customSpecs { get; set; }
    		
    			/// <summary>
    			/// created and lastModified are non-nullable DateTime values and fall back to
    			/// DateTime.MinValue when the response omits them.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("created")]
    			public DateTime created { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("creator")]
    			public User creator { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("description")]
    			public String description { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("documentLinks")]
    			public List<DocumentLink> documentLinks { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("eid")]
    			public String eid { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("family")]
    			public String family { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("flattenedBom")]
    			public List<FlattenedBom> flattenedBom { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("images")]
    			public List<Image> images { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("imageIds")]
    			public List<String> imageIds { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("incompleteCost")]
    			public Boolean? incompleteCost { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("integrations")]
    			public Integrations integrations { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("lastModified")]
    			public DateTime lastModified { get; set; }
    		
    			/// <summary>
    			/// ComponentRevision itself has a parent Component and its own lastReleaseRevision,
    			/// so components and revisions can nest recursively, as deep as the query selects.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("lastReleaseRevision")]
    			public ComponentRevision lastReleaseRevision { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("legacyCpn")]
    			public String legacyCpn { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("legacyCpnVariant")]
    			public String legacyCpnVariant { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("legacyNextRevision")]
    			public String legacyNextRevision { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("library")]
    			public Library library { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("manufacturers")]
    			public List<Manufacturer> manufacturers { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("mass")]
    			public Double? mass { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("massStatus")]
    			public MassStatus? massStatus { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("mode")]
    			public EnvironmentMode? mode { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("modified")]
    			public Boolean? modified { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("name")]
    			public String name { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("nextRevisionValue")]
    			public String nextRevisionValue { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("previousRevisionValue")]
    			public String previousRevisionValue { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("previousStatus")]
    			public DesignStatus? previousStatus { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("primarySource")]
    			public PrimarySource primarySource { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("procurement")]
    			public ProcurementType? procurement { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("releasesCount")]
    			public Int32? releasesCount { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("restoreVariantGroup")]
    			public VariantGroup restoreVariantGroup { get; set; }
    		
    			/// <summary>
    			/// Each element is a full ComponentRevision, so selecting many fields per revision
    			/// multiplies the size of the response.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("revisionHistory")]
    			public List<ComponentRevision> revisionHistory { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("revisionManaged")]
    			public Boolean? revisionManaged { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("revisionValue")]
    			public String revisionValue { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("rolledUpCostAsPrimary")]
    			public Boolean? rolledUpCostAsPrimary { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("specs")]
    			public List<ComponentSpec> specs { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("status")]
    			public DesignStatus? status { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("unitOfMeasure")]
    			public ComponentUnitMeasure? unitOfMeasure { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("variantGroup")]
    			public VariantGroup variantGroup { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("vendorId")]
    			public String vendorId { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("vendorInfo")]
    			public ComponentVendorInfo vendorInfo { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("workflowState")]
    			public String workflowState { get; set; }
    		}
		/// <summary>
		/// Same connection form as CompanyConnection, but its edges carry Component nodes.
		/// </summary>
		public class ComponentConnection
		{
    
    			[Newtonsoft.Json.JsonProperty("edges")]
    			public List<ComponentEdge> edges { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("pageInfo")]
    			public PageInfo pageInfo { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("totalCount")]
    			public Int32? totalCount { get; set; }
    		}
		/// <summary>
		/// One entry of a ComponentConnection, pairing a component with its cursor.
		/// </summary>
		public class ComponentEdge
		{
    
    			[Newtonsoft.Json.JsonProperty("cursor")]
    			public String cursor { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("node")]
    			public Component node { get; set; }
    		}
		public partial class ComponentRevision
		{
    
    			/// <summary>
    			/// Output shape of a component revision. It repeats many Component fields and adds
    			/// changeOrder (a single ChangeOrder, where Component holds a list), notes, and
    			/// parent, typed Component. Its document links are named documents and its
    			/// integration data integrationFields, a list, where Component uses documentLinks
    			/// and a single integrations object.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("id")]
    			public String id { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("alias")]
    			public ModelType? alias { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("archived")]
    			public Boolean? archived { get; set; }
    		
    			/// <summary>
    			/// As on Component, elements are untyped JSON tokens.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("assemblyParents")]
    			public List<object> assemblyParents { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("category")]
    			public String category { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("children")]
    			public List<AssemblyChild> children { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("changeOrder")]
    			public ChangeOrder changeOrder { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("company")]
    			public Company company { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("cpn")]
    			public Cpn cpn { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("customSpecs")]
    			public List<CustomSpec> customSpecs { get; set; }
    		
    			/// <summary>
    			/// created and lastModified are non-nullable here too, so an omitted value reads as
    			/// DateTime.MinValue.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("created")]
    			public DateTime created { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("creator")]
    			public User creator { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("description")]
    			public String description { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("documents")]
    			public List<DocumentLink> documents { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("eid")]
    			public String eid { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("family")]
    			public String family { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("flattenedBom")]
    			public List<FlattenedBom> flattenedBom { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("images")]
    			public List<Image> images { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("imageIds")]
    			public List<String> imageIds { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("incompleteCost")]
    			public Boolean? incompleteCost { get; set; }
    		
    			/// <summary>
    			/// A list of Integrations, unlike the single Integrations object on Component, so
    			/// JSON for this field must be an array.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("integrationFields")]
    			public List<Integrations> integrationFields { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("lastModified")]
    			public DateTime lastModified { get; set; }
    		
    			/// <summary>
    			/// Self-referential: a revision can point to another ComponentRevision, so
    			/// deserialization follows the nesting only as far as the response goes.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("lastReleaseRevision")]
    			public ComponentRevision lastReleaseRevision { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("legacyCpn")]
    			public String legacyCpn { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("legacyCpnVariant")]
    			public String legacyCpnVariant { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("legacyNextRevision")]
    			public String legacyNextRevision { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("library")]
    			public Library library { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("manufacturers")]
    			public List<Manufacturer> manufacturers { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("mass")]
    			public Double? mass { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("massStatus")]
    			public MassStatus? massStatus { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("mode")]
    			public EnvironmentMode? mode { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("modified")]
    			public Boolean? modified { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("name")]
    			public String name { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("nextRevisionValue")]
    			public String nextRevisionValue { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("notes")]
    			public String notes { get; set; }
    		
    			/// <summary>
    			/// parent is a full Component, which can again hold revisions, so responses can
    			/// nest in a cycle bounded only by the query's selection.
    			/// </summary>
    			[Newtonsoft.Json.JsonProperty("parent")]
    			public Component parent { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("previousRevisionValue")]
    			public String previousRevisionValue { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("previousStatus")]
    			public DesignStatus? previousStatus { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("primarySource")]
    			public PrimarySource primarySource { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("procurement")]
    			public ProcurementType? procurement { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("releasesCount")]
    			public Int32? releasesCount { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("restoreVariantGroup")]
    			public VariantGroup restoreVariantGroup { get; set; }
    		
    			[Newtonsoft.Json.JsonProperty("revisionManaged")]
    			public Boolean? revisionManaged { get; set; }
    		}
	}
}
