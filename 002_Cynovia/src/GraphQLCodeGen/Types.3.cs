/*
 * Holds the data shapes sent to and received from a GraphQL API for components, Cpn rules, company
 * configurations and create operations. The classes with JsonProperty attributes are filled from
 * response JSON by Newtonsoft. Most of their members are nullable, so a field the query did not
 * select stays null. The input classes become request variables through GetInputObject. It
 * reflects over the public instance properties and keeps those marked JsonRequired or holding a
 * value other than the baseline. It returns them in an ExpandoObject keyed by the C# property
 * name, and nested input objects go into that dictionary as the objects themselves.
 */
using System;
using GraphQL;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using Newtonsoft.Json;
using System.Reflection;
using GraphQL.Client;
using GraphQL.Client.Http;
using System.ComponentModel.DataAnnotations;

namespace GraphQLCodeGen
{
    namespace Types
    {
        public partial class ComponentRevision
        {

            /// <summary>
            /// revisionHistory and subRevisions both hold ComponentRevision, so a response can nest
            /// revisions inside revisions as deep as the query selects. A list the query did not
            /// ask for stays null, not empty.
            /// </summary>
            [JsonProperty("revisionHistory")]
            public List<Types.ComponentRevision> revisionHistory { get; set; }

            [JsonProperty("revisionType")]
            public Types.RevisionType? revisionType { get; set; }

            [JsonProperty("revisionValue")]
            public string revisionValue { get; set; }

            [JsonProperty("rolledUpCost")]
            public Types.RolledUpCost rolledUpCost { get; set; }

            /// <summary>
            /// Nullable, so null means the field was absent from the response, which is distinct
            /// from an explicit false.
            /// </summary>
            [JsonProperty("rolledUpCostAsPrimary")]
            public bool? rolledUpCostAsPrimary { get; set; }

            [JsonProperty("specs")]
            public List<Types.ComponentSpec> specs { get; set; }

            /// <summary>
            /// A missing or null status leaves null here instead of the enum's first member.
            /// </summary>
            [JsonProperty("status")]
            public Types.DesignStatus? status { get; set; }

            [JsonProperty("subRevisions")]
            public List<Types.ComponentRevision> subRevisions { get; set; }

            [JsonProperty("unitOfMeasure")]
            public Types.ComponentUnitMeasure? unitOfMeasure { get; set; }

            [JsonProperty("variantGroup")]
            public Types.VariantGroup variantGroup { get; set; }

            [JsonProperty("vendorId")]
            public string vendorId { get; set; }

            [JsonProperty("vendorInfo")]
            public Types.ComponentVendorInfo vendorInfo { get; set; }

            [JsonProperty("workflowState")]
            public string workflowState { get; set; }
        }

        /// <summary>
        /// Only wraps a connection, so listed components are read through connection.
        /// </summary>
        public class Components
        {
            [JsonProperty("connection")]
            public Types.ComponentConnection connection { get; set; }
        }

        /// <summary>
		/// Common order by input for <see cref="ComponentConnection" />
		/// </summary>
		public class ComponentsOrderByInput
		{
            /// <summary>
            /// Each sort key is a nullable SortDirection, so GetInputObject drops any key left
            /// null. Setting only name yields a one-entry object keyed "name". Setting several keys
            /// sends them all, in the order reflection reports them.
            /// </summary>
            public Types.SortDirection? category { get; set; }

            public Types.SortDirection? created { get; set; }

            public Types.SortDirection? description { get; set; }

            public Types.SortDirection? eid { get; set; }

            public Types.SortDirection? lastModified { get; set; }

            public Types.SortDirection? legacyCpn { get; set; }

            public Types.SortDirection? mass { get; set; }

            public Types.SortDirection? name { get; set; }

            public Types.SortDirection? revisionValue { get; set; }

            public Types.SortDirection? status { get; set; }

            /// <summary>
            /// Builds the variables object by reflection. Each property value is compared with a
            /// baseline: null for reference and Nullable types, and a fresh default instance for
            /// other value types. A property is kept if it carries JsonRequired or differs from
            /// that baseline. Keys are the C# property names, not JsonProperty names.
            /// </summary>
            public object GetInputObject()
			{
				// ExpandoObject is used through IDictionary so that names found at runtime become
				// members. Assigning through the indexer adds a key or overwrites it.
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				// Only public instance properties are read, so GetInputObject itself is never a
				// key. GetProperties does not promise declaration order, so key order may differ
				// from the listing above.
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					// For a Nullable type such as SortDirection?, CreateInstance returns null, so
					// an unset key compares null with null and is skipped.
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// != on two object variables compares references. For example, with category
					// null and name set, category gives null != null (false) and is skipped, while
					// name gives a non-null box != null (true) and is kept.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class ComponentSpec
        {
            [JsonProperty("key")]
            public string key { get; set; }

            [JsonProperty("value")]
            public string value { get; set; }
        }

        public class ComponentSpecInput
        {
            /// <summary>
            /// Both properties are strings with null as their baseline, so an empty string still
            /// counts as set and is sent.
            /// </summary>
            public string key { get; set; }

            public string value { get; set; }

            /// <summary>
            /// Returns at most two keys, key and value, and omits whichever is null.
            /// </summary>
            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class ComponentSpecs
        {
            /// <summary>
            /// key and value carry JsonRequired, so GetInputObject always includes them even when
            /// null. Required is a DataAnnotations marker that this method does not read.
            /// </summary>
            [Required]
            [JsonRequired]
            public string key { get; set; }
            [Required]
            [JsonRequired]
            public string value { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// The attribute check comes first in the condition, so a required property is
					// added whether or not it holds a value. A null key is sent as a null entry.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				// Always holds exactly two entries, because both public properties are required.
				return expandoObj;
			}
        }

        public class ComponentVariantContainer
        {

            [JsonProperty("isPermitted")]
            public bool? isPermitted { get; set; }

            [JsonProperty("isPrimary")]
            public bool? isPrimary { get; set; }

            [JsonProperty("type")]
            public Types.ModelType? type { get; set; }

            /// <summary>
            /// variant is a full Component, so each container can carry a nested component graph as
            /// deep as the query selects.
            /// </summary>
            [JsonProperty("variant")]
            public Types.Component variant { get; set; }
        }

        public class ComponentVendorInfo
        {

            /// <summary>
            /// The vendor lists hold nullable ComponentVendor values, so individual entries may be
            /// null as well as the whole list.
            /// </summary>
            [JsonProperty("currentVendors")]
            public List<Types.ComponentVendor?> currentVendors { get; set; }

            [JsonProperty("isLinked")]
            public bool? isLinked { get; set; }

            [JsonProperty("originalVendor")]
            public Types.ComponentVendor? originalVendor { get; set; }

            [JsonProperty("previousVendors")]
            public List<Types.ComponentVendor?> previousVendors { get; set; }
        }

        public class ComponentVendorInfoInput
        {
            /// <summary>
            /// The vendor fields are plain strings here, unlike the ComponentVendor values in
            /// ComponentVendorInfo.
            /// </summary>
            public string currentVendors { get; set; }

            /// <summary>
            /// isLinked is a non-nullable bool, unlike the other input flags in this file.
            /// </summary>
            public bool isLinked { get; set; }

            public string originalVendor { get; set; }

            public string previousVendors { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					// For isLinked, the read value and the CreateInstance default are boxed into
					// two distinct objects. The reference comparison is therefore true, and
					// isLinked is included on every call, false included. The string fields drop
					// out when null.
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class Configurations
        {

            /// <summary>
            /// The three flags are nullable, so a flag the query did not select reads as null
            /// rather than false.
            /// </summary>
            [JsonProperty("isConfigurationsEnabled")]
            public bool? isConfigurationsEnabled { get; set; }

            [JsonProperty("coMandatoryToggleEnabled")]
            public bool? coMandatoryToggleEnabled { get; set; }

            [JsonProperty("coCommentMandatoryEnabled")]
            public bool? coCommentMandatoryEnabled { get; set; }
        }

        public class ConfigurationsInput
        {
            /// <summary>
            /// All three flags are nullable bools, so only flags set explicitly are sent. An
            /// explicit false is boxed as a non-null value and is included.
            /// </summary>
            public bool? isConfigurationsEnabled { get; set; }

            public bool? coMandatoryToggleEnabled { get; set; }

            public bool? coCommentMandatoryEnabled { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// With a bool? set to false, GetValue returns a boxed false that is not null,
					// so the flag is kept. Only an unset flag is left out.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class ConRulesFieldsInput
        {
            /// <summary>
            /// Used as the co member of CpnRulesInput. counterLength is numeric, while counterStart
            /// is a string.
            /// </summary>
            public int? counterLength { get; set; }

            public string counterStart { get; set; }

            public string prefixDelimiter { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// All three members are nullable or reference types, so an instance with
					// nothing set yields an empty object.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class Cpn
        {
            [JsonProperty("id")]
            public string id { get; set; }

            [JsonProperty("archived")]
            public bool? archived { get; set; }

            [JsonProperty("company")]
            public Types.Company company { get; set; }

            [JsonProperty("counter")]
            public string counter { get; set; }

            /// <summary>
            /// created is a non-nullable DateTime, so if the response omits it, it stays at
            /// DateTime.MinValue instead of null.
            /// </summary>
            [JsonProperty("created")]
            public DateTime created { get; set; }

            [JsonProperty("creator")]
            public Types.User creator { get; set; }

            [JsonProperty("displayValue")]
            public string displayValue { get; set; }

            [JsonProperty("legacyCpn")]
            public string legacyCpn { get; set; }

            [JsonProperty("library")]
            public Types.Library library { get; set; }

            [JsonProperty("prefix")]
            public string prefix { get; set; }

            [JsonProperty("suffix")]
            public string suffix { get; set; }

            [JsonProperty("type")]
            public Types.CpnType? type { get; set; }

            [JsonProperty("variant")]
            public string variant { get; set; }

            /// <summary>
            /// component points back to the full Component, so a Cpn read inside a component can
            /// nest that component again if the query selects it.
            /// </summary>
            [JsonProperty("component")]
            public Types.Component component { get; set; }
        }

        public class CpnInput
        {
            public string counter { get; set; }

            /// <summary>
            /// createFreeFormCpn is a non-nullable bool, so GetInputObject always emits it, as
            /// false when never set. The other members are sent only when non-null.
            /// </summary>
            public bool createFreeFormCpn { get; set; }

            public string displayValue { get; set; }

            public bool? isVariant { get; set; }

            public string prefix { get; set; }

            public string variant { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// For createFreeFormCpn, the value and its default are separate boxes, so this
					// test is always true. For isVariant, an unset value is null and is skipped.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CpnRules
        {

            /// <summary>
            /// The @ lets the keyword base be used as a name. The JSON name is given explicitly as
            /// "base".
            /// </summary>
            [JsonProperty("base")]
            public Types.CpnRulesFields @base { get; set; }

            [JsonProperty("component")]
            public Types.CpnRulesFields component { get; set; }

            [JsonProperty("product")]
            public Types.CpnRulesFields product { get; set; }
        }

        /// <summary>
        /// Each of the base, component and product groups in CpnRules uses this same field set.
        /// Every member is nullable, so an unselected rule stays null.
        /// </summary>
        public class CpnRulesFields
        {

            [JsonProperty("copyToEid")]
            public bool? copyToEid { get; set; }

            [JsonProperty("counterDelimiter")]
            public string counterDelimiter { get; set; }

            [JsonProperty("counterLength")]
            public int? counterLength { get; set; }

            [JsonProperty("counterPassThru")]
            public bool? counterPassThru { get; set; }

            [JsonProperty("counterStart")]
            public string counterStart { get; set; }

            [JsonProperty("familyCounterLength")]
            public int? familyCounterLength { get; set; }

            [JsonProperty("familyCounterStart")]
            public string familyCounterStart { get; set; }

            [JsonProperty("familyCounterDelimiter")]
            public string familyCounterDelimiter { get; set; }

            [JsonProperty("forceVariant")]
            public bool? forceVariant { get; set; }

            [JsonProperty("hideVariantStart")]
            public bool? hideVariantStart { get; set; }

            [JsonProperty("prefix")]
            public string prefix { get; set; }

            [JsonProperty("prefixDelimiter")]
            public string prefixDelimiter { get; set; }

            [JsonProperty("prefixLength")]
            public int? prefixLength { get; set; }

            [JsonProperty("tempCounterLength")]
            public int? tempCounterLength { get; set; }

            [JsonProperty("tempPrefix")]
            public string tempPrefix { get; set; }

            [JsonProperty("useCategoryPrefix")]
            public bool? useCategoryPrefix { get; set; }

            [JsonProperty("useTwoVariableScheme")]
            public bool? useTwoVariableScheme { get; set; }

            [JsonProperty("variantLength")]
            public int? variantLength { get; set; }

            [JsonProperty("variantStart")]
            public string variantStart { get; set; }
        }

        public class CpnRulesFieldsInput
        {

            /// <summary>
            /// Mirrors CpnRulesFields member for member, but has no JsonProperty attributes. The
            /// request keys come straight from the property names, which match the response's JSON
            /// names.
            /// </summary>
            public bool? copyToEid { get; set; }

            public string counterDelimiter { get; set; }

            public int? counterLength { get; set; }

            public bool? counterPassThru { get; set; }

            public string counterStart { get; set; }

            public string familyCounterDelimiter { get; set; }

            public int? familyCounterLength { get; set; }

            public string familyCounterStart { get; set; }

            public bool? forceVariant { get; set; }

            public bool? hideVariantStart { get; set; }

            public string prefix { get; set; }

            public string prefixDelimiter { get; set; }

            public int? prefixLength { get; set; }

            public int? tempCounterLength { get; set; }

            public string tempPrefix { get; set; }

            public bool? useCategoryPrefix { get; set; }

            public bool? useTwoVariableScheme { get; set; }

            public int? variantLength { get; set; }

            public string variantStart { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// Every member is a nullable or reference type, so an untouched instance
					// produces an empty object, and only the rules a caller sets are sent.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CpnRulesInput
        {
            /// <summary>
            /// Reflection reports this property's name without the @, so GetInputObject keys it as
            /// "base".
            /// </summary>
            public Types.CpnRulesFieldsInput @base { get; set; }

            /// <summary>
            /// co uses the smaller ConRulesFieldsInput shape instead of CpnRulesFieldsInput.
            /// </summary>
            public Types.ConRulesFieldsInput co { get; set; }

            public Types.CpnRulesFieldsInput component { get; set; }

            public Types.CpnRulesFieldsInput product { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// A non-null nested rules object is stored as that object itself. Its own
					// GetInputObject is not called here, so its null members are not filtered by
					// this method.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CreateCategoryInput
        {
            /// <summary>
            /// code, name, shortName and type carry JsonRequired, so these four keys are always
            /// present in the result, null if unset.
            /// </summary>
            [Required]
            [JsonRequired]
            public string code { get; set; }

            public string companyId { get; set; }

            public bool? isAllowedInPartAndAssembly { get; set; }

            public bool? isDefaultCategory { get; set; }

            [Required]
            [JsonRequired]
            public string name { get; set; }

            [Required]
            [JsonRequired]
            public string shortName { get; set; }

            /// <summary>
            /// customSpecIds and specs are lists, added only when non-null. An empty list is not
            /// null, so it is still sent.
            /// </summary>
            public List<string> customSpecIds { get; set; }

            public List<Types.CategorySpecInput> specs { get; set; }

            /// <summary>
            /// tags holds nullable CategoryTag values, so entries inside the list may be null.
            /// </summary>
            public List<Types.CategoryTag?> tags { get; set; }

            [Required]
            [JsonRequired]
            public string type { get; set; }

            public Types.ComponentUnitMeasure? unitOfMeasure { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// Required keys pass the first test and optional ones the second. For example,
					// a category with only name set still yields code, name, shortName and type.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CreateChangeOrderInput
        {
            /// <summary>
            /// approvalType and type are nullable enums, so each is sent only when set.
            /// </summary>
            public Types.EcoDefaultApproval? approvalType { get; set; }

            public List<string> approverIds { get; set; }

            public bool? archived { get; set; }

            public List<Types.DocumentLinkInput> documentLinks { get; set; }

            /// <summary>
            /// External notifications are addressed by email and internal ones by user id.
            /// </summary>
            public List<string> coExternalNotifyUserEmails { get; set; }

            public List<string> coInternalNotifyUserIds { get; set; }

            public List<string> componentIds { get; set; }

            public string description { get; set; }

            public Types.ChangeOrderErpOptionsInput erpOptions { get; set; }

            public bool? isParentInclude { get; set; }

            /// <summary>
            /// name is the only required key, so a change order built with only its name yields a
            /// one-entry object.
            /// </summary>
            [Required]
            [JsonRequired]
            public string name { get; set; }

            public List<string> productIds { get; set; }

            public Types.ChangeOrderType? type { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// List members such as approverIds are added as list objects when non-null.
					// Their elements are not converted.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CreateCompanyInput
        {
            public Types.AddressInput address { get; set; }

            public bool? archived { get; set; }

            public string externalId { get; set; }

            /// <summary>
            /// integrations is typed object, so whatever is assigned is placed into the result
            /// unchanged.
            /// </summary>
            public object integrations { get; set; }

            public bool? isEnabledCustomCategory { get; set; }

            public string logoId { get; set; }

            /// <summary>
            /// name is the only required member. address, settings and subscriptions are nested
            /// inputs that are sent as the objects assigned.
            /// </summary>
            [Required]
            [JsonRequired]
            public string name { get; set; }

            public List<string> onshapeRegisteredCompanies { get; set; }

            public Types.RevisionScheme? revisionScheme { get; set; }

            public Types.CompanySettingsInput settings { get; set; }

            public List<Types.SubscriptionInput> subscriptions { get; set; }

            public string website { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// Nested inputs such as address and settings pass only the null test here.
					// Their own empty members are not stripped by this call.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CreateComponentInput
        {
            public bool? archived { get; set; }

            public string category { get; set; }

            /// <summary>
            /// children, customSpecs, manufacturers and specs are lists of input objects. Each list
            /// is stored as-is when non-null.
            /// </summary>
            public List<Types.AssemblyChildInput> children { get; set; }

            public Types.CpnInput cpn { get; set; }

            public List<Types.CustomSpecInput> customSpecs { get; set; }

            public string description { get; set; }

            public List<Types.DocumentLinkInput> documentLinks { get; set; }

            public string eid { get; set; }

            public string family { get; set; }

            public List<string> imageIds { get; set; }

            public string libraryId { get; set; }

            public List<Types.ManufacturerInput> manufacturers { get; set; }

            /// <summary>
            /// mass is a nullable double, so 0 is sent when set, and an unset mass is omitted.
            /// </summary>
            public double? mass { get; set; }

            public Types.EnvironmentMode? mode { get; set; }

            /// <summary>
            /// name is the only required member. Every other member is omitted while null.
            /// </summary>
            [Required]
            [JsonRequired]
            public string name { get; set; }

            public Types.ProcurementType? procurement { get; set; }

            public bool? revisionManaged { get; set; }

            public string revisionValue { get; set; }

            public Types.RolledUpCostInput rolledUpCost { get; set; }

            public bool? rolledUpCostAsPrimary { get; set; }

            public List<Types.ComponentSpecInput> specs { get; set; }

            public Types.DesignStatus? status { get; set; }

            public string suffix { get; set; }

            public Types.ComponentUnitMeasure? unitOfMeasure { get; set; }

            public string vendorId { get; set; }

            public string variantRootId { get; set; }

            /// <summary>
            /// vendorInfo is a ComponentVendorInfoInput. When nested here, its isLinked appears as
            /// whatever its bool holds, because this call stores the object rather than its
            /// filtered form.
            /// </summary>
            public Types.ComponentVendorInfoInput vendorInfo { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// For nullable enums such as mode, status and unitOfMeasure, the baseline is
					// null, so they are sent only when set.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CreateDocumentInput
        {
            /// <summary>
            /// file is typed object and is passed through unchanged when non-null.
            /// </summary>
            public object file { get; set; }

            [Required]
            [JsonRequired]
            public string mime { get; set; }

            public Types.EnvironmentMode? mode { get; set; }

            [Required]
            [JsonRequired]
            public string name { get; set; }

            public string regenerateDocumentRequest { get; set; }

            public string src { get; set; }

            public string translationId { get; set; }

            /// <summary>
            /// type is a non-nullable enum and is marked JsonRequired, so it is always sent. If
            /// never assigned, it holds the enum's default member.
            /// </summary>
            [Required]
            [JsonRequired]
            public Types.DocumentType type { get; set; }

            /// <summary>
            /// vendor and mode are nullable, so they are omitted when unset, unlike type.
            /// </summary>
            public Types.ComponentVendor? vendor { get; set; }

            public bool? visibility { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// mime, name and type always pass the attribute test. The remaining members
					// pass only when non-null.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public class CreateFamilyInput
        {
            /// <summary>
            /// familyCategory is the only public property, and it is required, so the result always
            /// has exactly this one key.
            /// </summary>
            [Required]
            [JsonRequired]
            public string familyCategory { get; set; }

            public object GetInputObject()
			{
				IDictionary<string, object> expandoObj = new ExpandoObject();
				PropertyInfo[] PropertyInfos;
				PropertyInfos = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

				foreach (var pInfo in PropertyInfos)
				{
					var _defaultValue = pInfo.GetValue(this);
					var _nullValue = (pInfo.PropertyType.IsValueType) ? Activator.CreateInstance(pInfo.PropertyType) : null;
					// With one required property, this condition is always true, so a null
					// familyCategory is still sent as a null entry.
					if (pInfo.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length != 0 || _defaultValue != _nullValue)
					{
						expandoObj[pInfo.Name] = _defaultValue;
					}
				}
				return expandoObj;
			}
        }

        public partial class CreateLibraryInput
        {
            public bool? archived { get; set; }

            public string companyId { get; set; }

            /// <summary>
            /// cpnRules nests the CpnRulesInput shape, with its base, co, component and product
            /// groups.
            /// </summary>
            public Types.CpnRulesInput cpnRules { get; set; }

            public string customTileTitle { get; set; }

            public string description { get; set; }

            /// <summary>
            /// familyCategories holds TwoVariableCpnCategory values directly, not a separate input
            /// type.
            /// </summary>
            public List<Types.TwoVariableCpnCategory> familyCategories { get; set; }

            public string name { get; set; }

            /// <summary>
            /// setAsActive is a nullable bool, so unset is distinct from false.
            /// </summary>
            public bool? setAsActive { get; set; }
        }

    }
}
