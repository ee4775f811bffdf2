/*
 * Data shapes for the results and inputs of a gateway's queries and mutations about components,
 * variants, documents and releases, all mapped to JSON with Newtonsoft.Json. Query and Mutation
 * hold one property per top-level result field, each typed with one of the output classes, whose
 * JsonProperty attributes set the JSON names and skip null values. The input classes are filled by
 * callers and, for most of them, turned into an ExpandoObject by GetInputObject, which keeps only
 * properties that are marked required or are not null. Nothing here holds shared state, and
 * GetInputObject reads the properties at the moment it is called, so every value must be set
 * before that call.
 */
namespace GraphQLCodeGen
{
	using Newtonsoft.Json;
	using System.Collections;
	using System.Collections.Generic;

	namespace GatewayTypes
	{
		/// <summary>
		/// Result of the query operations. After deserializing a response's data, only the fields
		/// the request selected are non-null, and NullValueHandling.Ignore drops the null ones
		/// again if the object is serialized.
		/// </summary>
		public class Query
		{
			[JsonProperty(propertyName: "dummy", NullValueHandling = NullValueHandling.Ignore)]
			public string dummy { get; set; }

			/// <summary>
			/// Search for components
			/// </summary>
			[JsonProperty(propertyName: "searchComponent", NullValueHandling = NullValueHandling.Ignore)]
			public List<SearchComponentOutput> searchComponent { get; set; }

			[JsonProperty(propertyName: "getVariants", NullValueHandling = NullValueHandling.Ignore)]
			public GetVariantsOutput getVariants { get; set; }
		}

		/// <summary>
		/// Result of the mutation operations, one property per mutation. A response normally fills
		/// only the property of the mutation that ran, and the others stay null.
		/// </summary>
		public class Mutation
		{
			/// <summary>
			///  Upload a document and optionally create a component from the uploaded document
			/// </summary>
			[JsonProperty(propertyName: "createComponent", NullValueHandling = NullValueHandling.Ignore)]
			public CreateComponentOutput createComponent { get; set; }

			/// <summary>
			/// Update a component
			/// </summary>
			[JsonProperty(propertyName: "updateComponent", NullValueHandling = NullValueHandling.Ignore)]
			public UpdateComponentOutput updateComponent { get; set; }

			/// <summary>
			/// Returns the small SWXUpdateComponentOutput with only a success flag and an id, not
			/// the full record that updateComponent returns.
			/// </summary>
			[JsonProperty(propertyName: "swxUpdateComponent", NullValueHandling = NullValueHandling.Ignore)]
			public SWXUpdateComponentOutput swxUpdateComponent { get; set; }

			/// <summary>
			/// Link an application to a component
			/// </summary>
			[JsonProperty(propertyName: "linkApplication", NullValueHandling = NullValueHandling.Ignore)]
			public ComponentLikeOutput linkApplication { get; set; }

			/// <summary>
			/// Unlink all applications from a component
			/// </summary>
			[JsonProperty(propertyName: "unlinkAllApplications", NullValueHandling = NullValueHandling.Ignore)]
			public ComponentLikeOutput unlinkAllApplications { get; set; }

			/// <summary>
			/// Get next revision of a component
			/// </summary>
			[JsonProperty(propertyName: "getNextRevision", NullValueHandling = NullValueHandling.Ignore)]
			public GetNextRevisionOutput getNextRevision { get; set; }

			/// <summary>
			/// Create a release
			/// </summary>
			[JsonProperty(propertyName: "createRelease", NullValueHandling = NullValueHandling.Ignore)]
			public CreateReleaseOutputBase createRelease { get; set; }

			/// <summary>
			/// Add a component to a release
			/// </summary>
			[JsonProperty(propertyName: "addComponentToRelease", NullValueHandling = NullValueHandling.Ignore)]
			public AddComponentToReleaseOutput addComponentToRelease { get; set; }

			/// <summary>
			/// Returns only a success flag and the new component's id, so a caller needing the full
			/// record must fetch it separately.
			/// </summary>
			[JsonProperty(propertyName: "createVariant", NullValueHandling = NullValueHandling.Ignore)]
			public CreateVariantOutput createVariant { get; set; }

			/// <summary>
			/// Returns the success flag and the variant group id for an AddToVariantGroupInput
			/// request.
			/// </summary>
			[JsonProperty(propertyName: "addToVariantGroup", NullValueHandling = NullValueHandling.Ignore)]
			public AddToVariantGroupOutput addToVariantGroup { get; set; }

			/// <summary>
			/// createRelease is declared with this base type, so deserializing straight into
			/// Mutation fills these two plain properties. With no JsonProperty attribute they are
			/// matched by name, which Newtonsoft does case-insensitively by default.
			/// </summary>
			public class CreateReleaseOutputBase
			{
				/// <summary>
				/// ReleaseInfo and ReleaseAndChangeOrderInfo hide this with new rather than
				/// overriding it. A value stored here is therefore separate from theirs and is what
				/// any code holding a CreateReleaseOutputBase reference reads.
				/// </summary>
				public string relId { get; set; }
				/// <summary>
				/// Hidden by both derived classes in the same way as relId, so a base-typed
				/// reference never sees the derived values.
				/// </summary>
				public string ecoId { get; set; }
			}
		}

		/// <summary>
		/// Wrapper returned by getVariants: a request id, a success flag, and the variant data.
		/// </summary>
		public class GetVariantsOutput
		{
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			/// <summary>
			/// Non-nullable, so a missing or null "success" leaves it false, and false alone cannot
			/// tell failure apart from an absent field.
			/// </summary>
			[JsonProperty(propertyName: "success", NullValueHandling = NullValueHandling.Ignore)]
			public bool success { get; set; }

			[JsonProperty(propertyName: "data", NullValueHandling = NullValueHandling.Ignore)]
			public VariantsData data { get; set; }
		}

		/// <summary>
		/// primaryVariant is a plain string, and nothing in this type links it to an entry of
		/// items, so callers match it against the ids themselves.
		/// </summary>
		public class VariantsData
		{
			[JsonProperty(propertyName: "primaryVariant", NullValueHandling = NullValueHandling.Ignore)]
			public string primaryVariant { get; set; }

			[JsonProperty(propertyName: "items", NullValueHandling = NullValueHandling.Ignore)]
			public List<VariantsItem> items { get; set; }
		}

		/// <summary>
		/// One variant entry, pairing a variant id with the id of the group it belongs to.
		/// </summary>
		public class VariantsItem
		{
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "variantGroup", NullValueHandling = NullValueHandling.Ignore)]
			public string variantGroup { get; set; }
		}

		/// <summary>
		/// Full component record returned by createComponent. UpdateComponentOutput repeats most of
		/// these fields as a separate type, so converting between them means copying field by
		/// field.
		/// </summary>
		public class CreateComponentOutput
		{
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "alias", NullValueHandling = NullValueHandling.Ignore)]
			public string alias { get; set; }

			/// <summary>
			/// Nullable so that an absent "archived" stays null and is not read as false.
			/// </summary>
			[JsonProperty(propertyName: "archived", NullValueHandling = NullValueHandling.Ignore)]
			public bool? archived { get; set; }

			[JsonProperty(propertyName: "category", NullValueHandling = NullValueHandling.Ignore)]
			public string category { get; set; }

			/// <summary>
			/// The only property here without a JsonProperty attribute, so it is bound by name and,
			/// when serialized, is written as null instead of being skipped.
			/// </summary>
			public List<ChildrenOutput> children { get; set; }

			[JsonProperty(propertyName: "cmpState", NullValueHandling = NullValueHandling.Ignore)]
			public string cmpState { get; set; }

			[JsonProperty(propertyName: "company", NullValueHandling = NullValueHandling.Ignore)]
			public string company { get; set; }

			[JsonProperty(propertyName: "cpn", NullValueHandling = NullValueHandling.Ignore)]
			public string cpn { get; set; }

			[JsonProperty(propertyName: "cpnId", NullValueHandling = NullValueHandling.Ignore)]
			public string cpnId { get; set; }

			[JsonProperty(propertyName: "cpnVariant", NullValueHandling = NullValueHandling.Ignore)]
			public string cpnVariant { get; set; }

			/// <summary>
			/// A string in this type, but an int? in SearchComponentOutput, so values are not
			/// interchangeable between the two records.
			/// </summary>
			[JsonProperty(propertyName: "created", NullValueHandling = NullValueHandling.Ignore)]
			public string created { get; set; }

			[JsonProperty(propertyName: "creator", NullValueHandling = NullValueHandling.Ignore)]
			public string creator { get; set; }

			/// <summary>
			/// The description of the component
			/// </summary>
			[JsonProperty(propertyName: "description", NullValueHandling = NullValueHandling.Ignore)]
			public string description { get; set; }

			/// <summary>
			/// Identifies the entity to be released
			/// </summary>
			[JsonProperty(propertyName: "eid", NullValueHandling = NullValueHandling.Ignore)]
			public string eid { get; set; }

			[JsonProperty(propertyName: "family", NullValueHandling = NullValueHandling.Ignore)]
			public string family { get; set; }

			[JsonProperty(propertyName: "inCompleteCost", NullValueHandling = NullValueHandling.Ignore)]
			public bool? inCompleteCost { get; set; }

			/// <summary>
			/// Type of item - Assembly or Component
			/// </summary>
			[JsonProperty(propertyName: "itemType", NullValueHandling = NullValueHandling.Ignore)]
			public string itemType { get; set; }

			[JsonProperty(propertyName: "lastModified", NullValueHandling = NullValueHandling.Ignore)]
			public string lastModified { get; set; }

			[JsonProperty(propertyName: "lastReleaseCmpRev", NullValueHandling = NullValueHandling.Ignore)]
			public string lastReleaseCmpRev { get; set; }

			/// <summary>
			/// An object here, while ComponentLikeOutput carries library as a plain string.
			/// </summary>
			[JsonProperty(propertyName: "library", NullValueHandling = NullValueHandling.Ignore)]
			public Library library { get; set; }

			/// <summary>
			/// A string here. It is an int? in SearchComponentOutput, a non-nullable int in
			/// ComponentLikeOutput, and a double? in the update inputs.
			/// </summary>
			[JsonProperty(propertyName: "mass", NullValueHandling = NullValueHandling.Ignore)]
			public string mass { get; set; }

			[JsonProperty(propertyName: "massStatus", NullValueHandling = NullValueHandling.Ignore)]
			public string massStatus { get; set; }

			[JsonProperty(propertyName: "mode", NullValueHandling = NullValueHandling.Ignore)]
			public string mode { get; set; }

			[JsonProperty(propertyName: "modified", NullValueHandling = NullValueHandling.Ignore)]
			public bool? modified { get; set; }

			[JsonProperty(propertyName: "name", NullValueHandling = NullValueHandling.Ignore)]
			public string name { get; set; }

			[JsonProperty(propertyName: "nextCoRevision", NullValueHandling = NullValueHandling.Ignore)]
			public string nextCoRevision { get; set; }

			[JsonProperty(propertyName: "parentHash", NullValueHandling = NullValueHandling.Ignore)]
			public string parentHash { get; set; }

			[JsonProperty(propertyName: "previousRevision", NullValueHandling = NullValueHandling.Ignore)]
			public string previousRevision { get; set; }

			[JsonProperty(propertyName: "previousStatus", NullValueHandling = NullValueHandling.Ignore)]
			public string previousStatus { get; set; }

			/// <summary>
			/// Procurement option for component
			/// </summary>
			[JsonProperty(propertyName: "procurement", NullValueHandling = NullValueHandling.Ignore)]
			public string procurement { get; set; }

			/// <summary>
			/// Nullable count, so null means the field was absent or not selected, not zero
			/// releases.
			/// </summary>
			[JsonProperty(propertyName: "releasesCount", NullValueHandling = NullValueHandling.Ignore)]
			public int? releasesCount { get; set; }

			[JsonProperty(propertyName: "restoreVariantGroup", NullValueHandling = NullValueHandling.Ignore)]
			public string restoreVariantGroup { get; set; }

			[JsonProperty(propertyName: "revision", NullValueHandling = NullValueHandling.Ignore)]
			public string revision { get; set; }

			[JsonProperty(propertyName: "revisionManaged", NullValueHandling = NullValueHandling.Ignore)]
			public bool? revisionManaged { get; set; }

			/// <summary>
			/// List of revision strings. It is null when the field is absent, not an empty list.
			/// </summary>
			[JsonProperty(propertyName: "revisions", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> revisions { get; set; }

			[JsonProperty(propertyName: "rolledUpCostAsPrimary", NullValueHandling = NullValueHandling.Ignore)]
			public bool? rolledUpCostAsPrimary { get; set; }

			/// <summary>
			/// Output spec entries carry a server id besides key and value, unlike the SpecInput
			/// used to send them.
			/// </summary>
			[JsonProperty(propertyName: "specs", NullValueHandling = NullValueHandling.Ignore)]
			public List<Specs> specs { get; set; }

			/// <summary>
			/// Status of the component (Prototype/Production/Design/Obsolete)
			/// </summary>
			[JsonProperty(propertyName: "status", NullValueHandling = NullValueHandling.Ignore)]
			public string status { get; set; }

			[JsonProperty(propertyName: "unitOfMeasure", NullValueHandling = NullValueHandling.Ignore)]
			public string unitOfMeasure { get; set; }

			/// <summary>
			/// ID of the vendor
			/// </summary>
			[JsonProperty(propertyName: "vendorId", NullValueHandling = NullValueHandling.Ignore)]
			public string vendorId { get; set; }

			[JsonProperty(propertyName: "vendorInfo", NullValueHandling = NullValueHandling.Ignore)]
			public VendorInfo vendorInfo { get; set; }
		}

		/// <summary>
		/// Library record nested in the create and update outputs.
		/// </summary>
		public class Library
		{
			[JsonProperty(propertyName: "archived", NullValueHandling = NullValueHandling.Ignore)]
			public bool? archived { get; set; }

			[JsonProperty(propertyName: "description", NullValueHandling = NullValueHandling.Ignore)]
			public string description { get; set; }

			[JsonProperty(propertyName: "systemGenerated", NullValueHandling = NullValueHandling.Ignore)]
			public bool? systemGenerated { get; set; }

			[JsonProperty(propertyName: "users", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> users { get; set; }

			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "company", NullValueHandling = NullValueHandling.Ignore)]
			public string company { get; set; }

			[JsonProperty(propertyName: "created", NullValueHandling = NullValueHandling.Ignore)]
			public string created { get; set; }

			[JsonProperty(propertyName: "name", NullValueHandling = NullValueHandling.Ignore)]
			public string name { get; set; }

			[JsonProperty(propertyName: "type", NullValueHandling = NullValueHandling.Ignore)]
			public string type { get; set; }

			[JsonProperty(propertyName: "lastModified", NullValueHandling = NullValueHandling.Ignore)]
			public string lastModified { get; set; }
		}

		/// <summary>
		/// Output spec pair. It has the same shape as ComponentLikeSpecsItems, but the two are
		/// distinct types.
		/// </summary>
		public class Specs
		{
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "key", NullValueHandling = NullValueHandling.Ignore)]
			public string key { get; set; }

			[JsonProperty(propertyName: "value", NullValueHandling = NullValueHandling.Ignore)]
			public string value { get; set; }
		}

		/// <summary>
		/// Output vendor information. VendorInfoInput has the same four fields for sending them
		/// back.
		/// </summary>
		public class VendorInfo
		{
			[JsonProperty(propertyName: "currentVendor", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> currentVendor { get; set; }

			[JsonProperty(propertyName: "isLinked", NullValueHandling = NullValueHandling.Ignore)]
			public bool? isLinked { get; set; }

			[JsonProperty(propertyName: "originalVendor", NullValueHandling = NullValueHandling.Ignore)]
			public string originalVendor { get; set; }

			[JsonProperty(propertyName: "previousVendor", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> previousVendor { get; set; }
		}


		/// <summary>
		/// DUMMY is 0 and therefore the default. A mode that is non-null but never assigned a
		/// member reads as DUMMY, and GetInputObject includes it because it is not null.
		/// </summary>
		public enum EnvironmentModeInput
		{
			DUMMY = 0,
			LIVE = 1,
			SANDBOX = 2,
		}

		/// <summary>
		/// Input for creating a component. Only category and name are required, and every other
		/// property is sent only when set.
		/// </summary>
		public class CreateComponentInput
		{
			public bool? archived { get; set; }
			/// <summary>
			/// Newtonsoft treats JsonRequired as Required.Always, so deserializing JSON without a
			/// non-null category fails. GetInputObject always emits this key, even when the value
			/// is null.
			/// </summary>
			[JsonRequired]
			public string category { get; set; }
			public List<ChildrenInput> children { get; set; }
			public string description { get; set; }
			public bool? overrideWithFreeFormCpn { get; set; }
			public string eid { get; set; }
			public List<string> imageIds { get; set; }
			[JsonRequired]
			public string name { get; set; }
			public string family { get; set; }
			public string familyCategory { get; set; }
			public string revision { get; set; }
			public List<SpecInput> specs { get; set; }
			/// <summary>
			/// When Newtonsoft serializes this object directly, the converter writes the member
			/// name, such as "PRODUCTION", instead of the number 2.
			/// </summary>
			[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
			public StatusInput? status { get; set; }
			public string vendor { get; set; }


			/// <summary>
			/// Builds a sparse input object. Each public instance property is read by reflection
			/// and copied into an ExpandoObject under its C# property name, but only if it is
			/// marked JsonRequired or is not null. Example: with name "Bolt", category "C" and
			/// status PROTOTYPE set, the result has exactly the keys category, name and status.
			/// Nested values such as children or specs are stored as the objects themselves, and
			/// their own GetInputObject is not called.
			/// </summary>
			public dynamic GetInputObject()
			{
				// Casting to IDictionary lets keys be added by string name. Returning it as
				// dynamic lets callers read the same entries as members.
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				// GetProperties with these flags returns public instance properties, including
				// inherited ones. Private state and static members never reach the result.
				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					// A nullable property with no value boxes to null, so unset bool? or enum?
					// properties come back as null here.
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					// Every property of this class is a reference type or Nullable, and
					// Activator.CreateInstance on a Nullable type returns null, so def is null for
					// each of them. The test therefore reduces to "required, or not null".
					// Example: archived = false is kept, while archived left unset is dropped.
					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						// The key is prop.Name, not a JsonProperty name. Renaming a property here
						// changes the field name in the request.
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}

		}

		/// <summary>
		/// No GetInputObject here. All three values are required non-nullable members, so the two
		/// bools are false unless set.
		/// </summary>
		public class CreateVariantInput
		{
			[JsonRequired]
			public string id { get; set; }
			[JsonRequired]
			public bool overrideWithFreeFormCPN { get; set; }
			[JsonRequired]
			public bool inheritVendorInfo { get; set; }
		}

		/// <summary>
		/// No JsonProperty attributes, so binding is by name. A missing "success" leaves false.
		/// </summary>
		public class CreateVariantOutput
		{
			public bool success { get; set; }
			public string componentId { get; set; }
		}

		/// <summary>
		/// Both lists are required. Under Required.Always a null list fails deserialization, while
		/// an empty list is accepted.
		/// </summary>
		public class AddToVariantGroupInput
		{
			[JsonRequired]
			public string rootId { get; set; }
			[JsonRequired]
			public List<string> addedVariants { get; set; }
			[JsonRequired]
			public List<string> removedVariants { get; set; }
		}
		public class AddToVariantGroupOutput
		{
			public bool success { get; set; }
			public string variantGroupId { get; set; }
		}


		/// <summary>
		/// Key/value spec sent with component inputs. Unlike the output Specs, it carries no id.
		/// </summary>
		public class SpecInput
		{
			[JsonRequired]
			public string key { get; set; }
			[JsonRequired]
			public string value { get; set; }



			/// <summary>
			/// Both properties are required, so the result always has exactly the keys key and
			/// value. Example: key "color" with value null gives {key: "color", value: null}, not
			/// just {key: "color"}.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Holds only the revision string returned by getNextRevision.
		/// </summary>
		public class GetNextRevisionOutput
		{
			[JsonProperty(propertyName: "revision", NullValueHandling = NullValueHandling.Ignore)]
			public string revision { get; set; }
		}

		/// <summary>
		/// Full component record returned by updateComponent. It adds images and documents, which
		/// CreateComponentOutput does not have.
		/// </summary>
		public class UpdateComponentOutput
		{
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "alias", NullValueHandling = NullValueHandling.Ignore)]
			public string alias { get; set; }

			[JsonProperty(propertyName: "archived", NullValueHandling = NullValueHandling.Ignore)]
			public bool? archived { get; set; }

			[JsonProperty(propertyName: "category", NullValueHandling = NullValueHandling.Ignore)]
			public string category { get; set; }

			[JsonProperty(propertyName: "cmpState", NullValueHandling = NullValueHandling.Ignore)]
			public string cmpState { get; set; }

			[JsonProperty(propertyName: "company", NullValueHandling = NullValueHandling.Ignore)]
			public string company { get; set; }

			[JsonProperty(propertyName: "cpn", NullValueHandling = NullValueHandling.Ignore)]
			public string cpn { get; set; }

			[JsonProperty(propertyName: "cpnId", NullValueHandling = NullValueHandling.Ignore)]
			public string cpnId { get; set; }

			[JsonProperty(propertyName: "cpnVariant", NullValueHandling = NullValueHandling.Ignore)]
			public string cpnVariant { get; set; }

			[JsonProperty(propertyName: "created", NullValueHandling = NullValueHandling.Ignore)]
			public string created { get; set; }

			[JsonProperty(propertyName: "creator", NullValueHandling = NullValueHandling.Ignore)]
			public string creator { get; set; }

			/// <summary>
			/// The description of the component
			/// </summary>
			[JsonProperty(propertyName: "description", NullValueHandling = NullValueHandling.Ignore)]
			public string description { get; set; }

			/// <summary>
			/// Identifies the entity to be released
			/// </summary>
			[JsonProperty(propertyName: "eid", NullValueHandling = NullValueHandling.Ignore)]
			public string eid { get; set; }

			[JsonProperty(propertyName: "family", NullValueHandling = NullValueHandling.Ignore)]
			public string family { get; set; }

			[JsonProperty(propertyName: "inCompleteCost", NullValueHandling = NullValueHandling.Ignore)]
			public bool? inCompleteCost { get; set; }

			/// <summary>
			/// Type of item - Assembly or Component
			/// </summary>
			[JsonProperty(propertyName: "itemType", NullValueHandling = NullValueHandling.Ignore)]
			public string itemType { get; set; }

			[JsonProperty(propertyName: "lastModified", NullValueHandling = NullValueHandling.Ignore)]
			public string lastModified { get; set; }

			[JsonProperty(propertyName: "lastReleaseCmpRev", NullValueHandling = NullValueHandling.Ignore)]
			public string lastReleaseCmpRev { get; set; }

			[JsonProperty(propertyName: "library", NullValueHandling = NullValueHandling.Ignore)]
			public Library library { get; set; }

			[JsonProperty(propertyName: "mass", NullValueHandling = NullValueHandling.Ignore)]
			public string mass { get; set; }

			[JsonProperty(propertyName: "massStatus", NullValueHandling = NullValueHandling.Ignore)]
			public string massStatus { get; set; }

			[JsonProperty(propertyName: "mode", NullValueHandling = NullValueHandling.Ignore)]
			public string mode { get; set; }

			[JsonProperty(propertyName: "modified", NullValueHandling = NullValueHandling.Ignore)]
			public bool? modified { get; set; }

			[JsonProperty(propertyName: "name", NullValueHandling = NullValueHandling.Ignore)]
			public string name { get; set; }

			[JsonProperty(propertyName: "nextCoRevision", NullValueHandling = NullValueHandling.Ignore)]
			public string nextCoRevision { get; set; }

			[JsonProperty(propertyName: "parentHash", NullValueHandling = NullValueHandling.Ignore)]
			public string parentHash { get; set; }

			[JsonProperty(propertyName: "previousRevision", NullValueHandling = NullValueHandling.Ignore)]
			public string previousRevision { get; set; }

			[JsonProperty(propertyName: "previousStatus", NullValueHandling = NullValueHandling.Ignore)]
			public string previousStatus { get; set; }

			/// <summary>
			/// Procurement option for component
			/// </summary>
			[JsonProperty(propertyName: "procurement", NullValueHandling = NullValueHandling.Ignore)]
			public string procurement { get; set; }

			[JsonProperty(propertyName: "releasesCount", NullValueHandling = NullValueHandling.Ignore)]
			public int? releasesCount { get; set; }

			[JsonProperty(propertyName: "restoreVariantGroup", NullValueHandling = NullValueHandling.Ignore)]
			public string restoreVariantGroup { get; set; }

			[JsonProperty(propertyName: "revision", NullValueHandling = NullValueHandling.Ignore)]
			public string revision { get; set; }

			[JsonProperty(propertyName: "revisionManaged", NullValueHandling = NullValueHandling.Ignore)]
			public bool? revisionManaged { get; set; }

			[JsonProperty(propertyName: "revisions", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> revisions { get; set; }

			[JsonProperty(propertyName: "rolledUpCostAsPrimary", NullValueHandling = NullValueHandling.Ignore)]
			public bool? rolledUpCostAsPrimary { get; set; }

			[JsonProperty(propertyName: "specs", NullValueHandling = NullValueHandling.Ignore)]
			public List<Specs> specs { get; set; }

			/// <summary>
			/// Unlike CreateComponentOutput.children, this one has an attribute, so a null list is
			/// skipped when serialized.
			/// </summary>
			[JsonProperty(propertyName: "children", NullValueHandling = NullValueHandling.Ignore)]
			public List<ChildrenOutput> children { get; set; }

			[JsonProperty(propertyName: "images", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> images { get; set; }

			/// <summary>
			/// Uploaded documents with their own spec block. Each DocumentOutput pairs a file with
			/// a DocumentSpecOutput.
			/// </summary>
			[JsonProperty(propertyName: "documents", NullValueHandling = NullValueHandling.Ignore)]
			public List<DocumentOutput> documents { get; set; }

			/// <summary>
			/// Status of the component (Prototype/Production/Design/Obsolete)
			/// </summary>
			[JsonProperty(propertyName: "status", NullValueHandling = NullValueHandling.Ignore)]
			public string status { get; set; }

			[JsonProperty(propertyName: "unitOfMeasure", NullValueHandling = NullValueHandling.Ignore)]
			public string unitOfMeasure { get; set; }

			/// <summary>
			/// ID of the vendor
			/// </summary>
			[JsonProperty(propertyName: "vendorId", NullValueHandling = NullValueHandling.Ignore)]
			public string vendorId { get; set; }

			[JsonProperty(propertyName: "vendorInfo", NullValueHandling = NullValueHandling.Ignore)]
			public VendorInfo vendorInfo { get; set; }
		}

		/// <summary>
		/// Child row of an assembly in an output. quantity is an int? here but a double? in
		/// ChildrenInput and AssemblyChildInput.
		/// </summary>
		public class ChildrenOutput
		{
			[JsonProperty(propertyName: "quantity", NullValueHandling = NullValueHandling.Ignore)]
			public int? quantity { get; set; }

			/// <summary>
			/// Reference designator
			/// </summary>
			[JsonProperty(propertyName: "refDes", NullValueHandling = NullValueHandling.Ignore)]
			public string refDes { get; set; }

			[JsonProperty(propertyName: "notes", NullValueHandling = NullValueHandling.Ignore)]
			public string notes { get; set; }

			/// <summary>
			/// Not yet implemented
			/// </summary>
			[JsonProperty(propertyName: "waste", NullValueHandling = NullValueHandling.Ignore)]
			public int? waste { get; set; }

			/// <summary>
			/// Deprecated ,part of engineering to order implementation
			/// </summary>
			[JsonProperty(propertyName: "isAddedAfterPullRequest", NullValueHandling = NullValueHandling.Ignore)]
			public bool? isAddedAfterPullRequest { get; set; }

			/// <summary>
			/// Identifier for child sub-assembly
			/// </summary>
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			/// <summary>
			/// A string reference to the child component, not a nested record.
			/// </summary>
			[JsonProperty(propertyName: "component", NullValueHandling = NullValueHandling.Ignore)]
			public string component { get; set; }
		}

		/// <summary>
		/// Output form of an attached document. Its input counterparts are Document and
		/// DocumentAttachmentInput.
		/// </summary>
		public class DocumentOutput
		{
			[JsonProperty(propertyName: "specs", NullValueHandling = NullValueHandling.Ignore)]
			public DocumentSpecOutput specs { get; set; }

			/// <summary>
			/// Identifier for uploaded document
			/// </summary>
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "file", NullValueHandling = NullValueHandling.Ignore)]
			public string file { get; set; }
		}

		/// <summary>
		/// Output document spec. lastModified is an int? here, while the component records hold
		/// lastModified as a string.
		/// </summary>
		public class DocumentSpecOutput
		{
			/// <summary>
			/// Revision for the document
			/// </summary>
			[JsonProperty(propertyName: "revision", NullValueHandling = NullValueHandling.Ignore)]
			public string revision { get; set; }

			/// <summary>
			/// Status of the document
			/// </summary>
			[JsonProperty(propertyName: "status", NullValueHandling = NullValueHandling.Ignore)]
			public string status { get; set; }

			/// <summary>
			/// Cynovia Type of the document (file type)
			/// </summary>
			[JsonProperty(propertyName: "type", NullValueHandling = NullValueHandling.Ignore)]
			public string type { get; set; }

			[JsonProperty(propertyName: "lastModified", NullValueHandling = NullValueHandling.Ignore)]
			public int? lastModified { get; set; }
		}

		/// <summary>
		/// Input for updating a component. No property is required, so GetInputObject sends only
		/// the fields that were set, which makes a partial update possible.
		/// </summary>
		public class UpdateComponentInput
		{
			public bool? archived { get; set; }

			public string category { get; set; }

			public string description { get; set; }

			public string eid { get; set; }

			public string family { get; set; }

			public List<string> imageIds { get; set; }

			public List<Document> documents { get; set; }

			/// <summary>
			/// A double? here, while the output records hold mass as a string.
			/// </summary>
			public double? mass { get; set; }

			/// <summary>
			/// Carries no converter attribute, so how the enum is written depends on the serializer
			/// that receives the input object.
			/// </summary>
			public EnvironmentModeInput? mode { get; set; }

			public string name { get; set; }

			public string procurement { get; set; }

			public string revision { get; set; }

			/// <summary>
			/// JsonIgnore only applies when Newtonsoft serializes this object directly.
			/// GetInputObject does not check it, so a non-null nextCoRev still appears in that
			/// method's result.
			/// </summary>
			[JsonIgnore]
			public string nextCoRev { get; set; }

			public bool? revisionManaged { get; set; }

			public List<SpecInput> specs { get; set; }

			[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
			public StatusInput? status { get; set; }

			public List<ChildrenInput> children { get; set; }


			/// <summary>
			/// Same sparse copy as in CreateComponentInput, and here it has no required properties.
			/// Example: setting only description = "New" yields a single key, description, and
			/// every other field is left out of the update. The lists documents, specs and children
			/// keep their element objects unconverted.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Pairs one component id with revision ids and documents. It has no GetInputObject and no
		/// required markers, so it is sent as its properties stand.
		/// </summary>
		public class UpdateComponentDocsNoRevChangeInput
		{
			public string componentId { get; set; }
			public List<string> revisionIds { get; set; }
			public List<Document> documents { get; set; }
		}

		/// <summary>
		/// Document attached on update. file is required and specs is optional.
		/// </summary>
		public class Document
		{
			[JsonRequired]
			public string file { get; set; }
			/// <summary>
			/// Kept as a DocumentSpec object by GetInputObject. Its own GetInputObject must be
			/// called separately if a flattened form is needed.
			/// </summary>
			public DocumentSpec specs { get; set; }

			/// <summary>
			/// file is required, so it is always emitted. specs is added only when set. Example:
			/// only file set gives the single key file, and file left null still gives {file:
			/// null}.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Document spec in which all three fields are required. It has the same shape as
		/// DocumentAttachmentSpecInput.
		/// </summary>
		public class DocumentSpec
		{
			[JsonRequired]
			public string type { get; set; }
			[JsonRequired]
			public string revision { get; set; }
			[JsonRequired]
			public string status { get; set; }

			/// <summary>
			/// Because every property is required, nothing is ever filtered out: the result always
			/// has type, revision and status, including null ones.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Child row sent with create and update inputs. Every field is optional.
		/// </summary>
		public class ChildrenInput
		{
			public string component { get; set; }

			public string notes { get; set; }

			public double? quantity { get; set; }

			/// <summary>
			/// Reference designator
			/// </summary>
			public string refDes { get; set; }


			/// <summary>
			/// Emits only the non-null fields among component, notes, quantity and refDes. Example:
			/// quantity 2 with component set gives those two keys.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// One row returned by searchComponent. It is a slimmer record than ComponentLikeOutput,
		/// with variantGroup added.
		/// </summary>
		public class SearchComponentOutput
		{
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "archived", NullValueHandling = NullValueHandling.Ignore)]
			public bool? archived { get; set; }

			/// <summary>
			/// Identifies the entity to be released
			/// </summary>
			[JsonProperty(propertyName: "eid", NullValueHandling = NullValueHandling.Ignore)]
			public string eid { get; set; }

			[JsonProperty(propertyName: "modified", NullValueHandling = NullValueHandling.Ignore)]
			public bool? modified { get; set; }

			/// <summary>
			/// Status of the component (Prototype/Production/Design/Obsolete)
			/// </summary>
			[JsonProperty(propertyName: "status", NullValueHandling = NullValueHandling.Ignore)]
			public string status { get; set; }

			[JsonProperty(propertyName: "revision", NullValueHandling = NullValueHandling.Ignore)]
			public string revision { get; set; }

			/// <summary>
			/// The description of the component
			/// </summary>
			[JsonProperty(propertyName: "description", NullValueHandling = NullValueHandling.Ignore)]
			public string description { get; set; }

			[JsonProperty(propertyName: "revisions", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> revisions { get; set; }

			[JsonProperty(propertyName: "cmpState", NullValueHandling = NullValueHandling.Ignore)]
			public string cmpState { get; set; }

			/// <summary>
			/// Procurement option for component
			/// </summary>
			[JsonProperty(propertyName: "procurement", NullValueHandling = NullValueHandling.Ignore)]
			public string procurement { get; set; }

			[JsonProperty(propertyName: "restoreVariantGroup", NullValueHandling = NullValueHandling.Ignore)]
			public string restoreVariantGroup { get; set; }

			/// <summary>
			/// An int? in this record, so it differs in type from mass in the other outputs.
			/// </summary>
			[JsonProperty(propertyName: "mass", NullValueHandling = NullValueHandling.Ignore)]
			public int? mass { get; set; }

			[JsonProperty(propertyName: "releasesCount", NullValueHandling = NullValueHandling.Ignore)]
			public int? releasesCount { get; set; }

			[JsonProperty(propertyName: "category", NullValueHandling = NullValueHandling.Ignore)]
			public string category { get; set; }

			[JsonProperty(propertyName: "name", NullValueHandling = NullValueHandling.Ignore)]
			public string name { get; set; }

			[JsonProperty(propertyName: "specs", NullValueHandling = NullValueHandling.Ignore)]
			public List<Specs> specs { get; set; }

			[JsonProperty(propertyName: "company", NullValueHandling = NullValueHandling.Ignore)]
			public string company { get; set; }

			[JsonProperty(propertyName: "cpn", NullValueHandling = NullValueHandling.Ignore)]
			public string cpn { get; set; }

			/// <summary>
			/// created and lastModified are int? here but strings in the create, update and
			/// component-like records.
			/// </summary>
			[JsonProperty(propertyName: "created", NullValueHandling = NullValueHandling.Ignore)]
			public int? created { get; set; }

			[JsonProperty(propertyName: "lastModified", NullValueHandling = NullValueHandling.Ignore)]
			public int? lastModified { get; set; }

			[JsonProperty(propertyName: "creator", NullValueHandling = NullValueHandling.Ignore)]
			public string creator { get; set; }

			[JsonProperty(propertyName: "variantGroup", NullValueHandling = NullValueHandling.Ignore)]
			public string variantGroup { get; set; }
		}

		public class SearchComponentInput
		{
			/// <summary>
			/// The @ only escapes the C# keyword. prop.Name is "operator", so GetInputObject emits
			/// the key operator.
			/// </summary>
			public string @operator { get; set; }
			public List<string> names { get; set; }
			public List<string> eids { get; set; }
			public List<string> cpns { get; set; }
			public List<string> ids { get; set; }
			public List<string> revisions { get; set; }
			public List<string> variants { get; set; }

			/// <summary>
			/// Nothing is required here, so a search with no fields set returns an empty
			/// dictionary. Example: ids ["a"] alone gives just {ids: ["a"]}.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// success is a bool? here, unlike the non-nullable success in CreateVariantOutput and
		/// GetVariantsOutput, so an absent value stays null.
		/// </summary>
		public class SWXUpdateComponentOutput
		{
			[JsonProperty(propertyName: "success", NullValueHandling = NullValueHandling.Ignore)]
			public bool? success { get; set; }

			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }
		}

		/// <summary>
		/// Values are fixed numbers, but the gateway client's serializer writes the member name.
		/// </summary>
		public enum ComponentVendorEnum
		{
			/// <summary>
			/// Altium Designer EDS
			/// </summary>
			ALTIUM = 0,

			/// <summary>
			/// Component Vendor Enum
			/// </summary>
			ONSHAPE = 1,

			/// <summary>
			/// NX EDS
			/// </summary>
			NX = 2,

			/// <summary>
			/// Solidworks Component Identifier
			/// </summary>
			SWX = 3,

			/// <summary>
			/// SWX_CAD
			/// </summary>
			SWX_CAD = 4,

			/// <summary>
			/// SWX_PDM
			/// </summary>
			SWX_PDM = 5,

			/// <summary>
			/// Valispace EDS
			/// </summary>
			VALISPACE = 6,
		}

		/// <summary>
		/// The member _ has value 0 and is the default. A ProcurementEnum? that is non-null but
		/// never assigned a member holds _ and is still emitted by GetInputObject.
		/// </summary>
		public enum ProcurementEnum
		{
			/// <summary>
			/// DefaultValue Procurement
			/// </summary>
			_ = 0,

			/// <summary>
			/// Enum MAKE for value: MAKE
			/// </summary>
			MAKE = 1,

			/// <summary>
			/// Enum BUY for value: BUY
			/// </summary>
			BUY = 2,

			/// <summary>
			/// Enum N_A for value: N_A
			/// </summary>
			N_A = 3,
		}

		/// <summary>
		/// Same names and values as StatusInput, but it is a distinct type. Moving a value between
		/// the two needs a cast, and because the numbers line up, the cast keeps the name.
		/// </summary>
		public enum StatusEnum
		{
			/// <summary>
			/// Enum DESIGN for value: DESIGN
			/// </summary>
			DESIGN = 0,

			/// <summary>
			/// Enum PROTOTYPE for value: PROTOTYPE
			/// </summary>
			PROTOTYPE = 1,

			/// <summary>
			/// Enum PRODUCTION for value: PRODUCTION
			/// </summary>
			PRODUCTION = 2,

			/// <summary>
			/// Enum OBSOLETE for value: OBSOLETE
			/// </summary>
			OBSOLETE = 3,
		}

		/// <summary>
		/// Used by the create and update inputs. Its twin StatusEnum is used by
		/// AddComponentToReleaseComponentInput.
		/// </summary>
		public enum StatusInput
		{
			/// <summary>
			/// Enum DESIGN for value: DESIGN
			/// </summary>
			DESIGN = 0,

			/// <summary>
			/// Enum PROTOTYPE for value: PROTOTYPE
			/// </summary>
			PROTOTYPE = 1,

			/// <summary>
			/// Enum PRODUCTION for value: PRODUCTION
			/// </summary>
			PRODUCTION = 2,

			/// <summary>
			/// Enum OBSOLETE for value: OBSOLETE
			/// </summary>
			OBSOLETE = 3,
		}

		/// <summary>
		/// Update input for the SWX mutation. It carries cpn and images, which UpdateComponentInput
		/// lacks or names imageIds, and a nested vendorInfo.
		/// </summary>
		public class SwxUpdateComponentInput
		{
			public bool? archived { get; set; }

			public string category { get; set; }

			public string cpn { get; set; }

			public string description { get; set; }

			public string eid { get; set; }

			public string family { get; set; }

			public List<string> images { get; set; }

			public double? mass { get; set; }

			public EnvironmentModeInput? mode { get; set; }

			public string name { get; set; }

			public string procurement { get; set; }

			public string revision { get; set; }

			public bool? revisionManaged { get; set; }

			public List<SpecInput> specs { get; set; }

			/// <summary>
			/// This status carries no StringEnumConverter, unlike the status in the create and
			/// update inputs, so direct Newtonsoft serialization writes the number.
			/// </summary>
			public StatusInput? status { get; set; }

			/// <summary>
			/// Stored as a VendorInfoInput object by GetInputObject. Its own GetInputObject
			/// flattens it separately.
			/// </summary>
			public VendorInfoInput vendorInfo { get; set; }


			/// <summary>
			/// Same filter as the other inputs. All properties are nullable or reference types, so
			/// only the set ones are emitted. Example: only name and mass 1.5 give the two keys
			/// name and mass.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Vendor data sent with SwxUpdateComponentInput. None of it is required.
		/// </summary>
		public class VendorInfoInput
		{
			public List<string> currentVendor { get; set; }
			public bool? isLinked { get; set; }
			public string originalVendor { get; set; }
			public List<string> previousVendor { get; set; }

			/// <summary>
			/// Emits only set vendor fields. isLinked = false is kept because it is non-null, while
			/// an unset isLinked is dropped.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Component or assembly record returned by linkApplication and unlinkAllApplications, with
		/// nested cost, vendor and effectivity blocks.
		/// </summary>
		public class ComponentLikeOutput
		{
			/// <summary>
			/// Primary source of the entity
			/// </summary>
			[JsonProperty(propertyName: "primarySource", NullValueHandling = NullValueHandling.Ignore)]
			public ComponentLikePrimarySource primarySource { get; set; }

			/// <summary>
			/// Roll up cost of an Assembly.
			/// </summary>
			[JsonProperty(propertyName: "rolledUpCost", NullValueHandling = NullValueHandling.Ignore)]
			public ComponentLikeRolledUpCost rolledUpCost { get; set; }

			[JsonProperty(propertyName: "vendorInfo", NullValueHandling = NullValueHandling.Ignore)]
			public ComponentLikeVendorInfo vendorInfo { get; set; }

			/// <summary>
			/// Effectivity of the component .... startdate is the date when the component becomes active; enddate is the date when the component becomes obsolete.
			/// </summary>
			[JsonProperty(propertyName: "effectivity", NullValueHandling = NullValueHandling.Ignore)]
			public ComponentLikeEffectivity effectivity { get; set; }

			/// <summary>
			/// Returns true, if component is archived; else returns false.
			/// </summary>
			[JsonProperty(propertyName: "archived", NullValueHandling = NullValueHandling.Ignore)]
			public bool? archived { get; set; }

			[JsonProperty(propertyName: "mode", NullValueHandling = NullValueHandling.Ignore)]
			public string mode { get; set; }

			/// <summary>
			/// Identifies the entity to be released
			/// </summary>
			[JsonProperty(propertyName: "eid", NullValueHandling = NullValueHandling.Ignore)]
			public string eid { get; set; }

			[JsonProperty(propertyName: "family", NullValueHandling = NullValueHandling.Ignore)]
			public string family { get; set; }

			[JsonProperty(propertyName: "modified", NullValueHandling = NullValueHandling.Ignore)]
			public bool? modified { get; set; }

			/// <summary>
			/// Status of the component (Prototype/Production/Design/Obsolete)
			/// </summary>
			[JsonProperty(propertyName: "status", NullValueHandling = NullValueHandling.Ignore)]
			public string status { get; set; }

			[JsonProperty(propertyName: "revision", NullValueHandling = NullValueHandling.Ignore)]
			public string revision { get; set; }

			/// <summary>
			/// The description of the component
			/// </summary>
			[JsonProperty(propertyName: "description", NullValueHandling = NullValueHandling.Ignore)]
			public string description { get; set; }

			/// <summary>
			/// Array of all revisions of the component/assembly
			/// </summary>
			[JsonProperty(propertyName: "revisions", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> revisions { get; set; }

			[JsonProperty(propertyName: "alias", NullValueHandling = NullValueHandling.Ignore)]
			public string alias { get; set; }

			[JsonProperty(propertyName: "cpnVariant", NullValueHandling = NullValueHandling.Ignore)]
			public string cpnVariant { get; set; }

			[JsonProperty(propertyName: "nextCoRevision", NullValueHandling = NullValueHandling.Ignore)]
			public string nextCoRevision { get; set; }

			/// <summary>
			/// Returning a boolean to represent primary source as aggregate.
			/// </summary>
			[JsonProperty(propertyName: "rolledUpCostAsPrimary", NullValueHandling = NullValueHandling.Ignore)]
			public bool? rolledUpCostAsPrimary { get; set; }

			/// <summary>
			/// Return true/false if the cost is complete.
			/// </summary>
			[JsonProperty(propertyName: "inCompleteCost", NullValueHandling = NullValueHandling.Ignore)]
			public bool? inCompleteCost { get; set; }

			[JsonProperty(propertyName: "previousStatus", NullValueHandling = NullValueHandling.Ignore)]
			public string previousStatus { get; set; }

			[JsonProperty(propertyName: "previousRevision", NullValueHandling = NullValueHandling.Ignore)]
			public string previousRevision { get; set; }

			[JsonProperty(propertyName: "cmpState", NullValueHandling = NullValueHandling.Ignore)]
			public string cmpState { get; set; }

			/// <summary>
			/// Procurement option for component
			/// </summary>
			[JsonProperty(propertyName: "procurement", NullValueHandling = NullValueHandling.Ignore)]
			public string procurement { get; set; }

			/// <summary>
			/// Vendor of the component or the assembly. Either a GUID or CPN.
			/// </summary>
			[JsonProperty(propertyName: "vendorId", NullValueHandling = NullValueHandling.Ignore)]
			public string vendorId { get; set; }

			[JsonProperty(propertyName: "restoreVariantGroup", NullValueHandling = NullValueHandling.Ignore)]
			public string restoreVariantGroup { get; set; }

			/// <summary>
			/// A non-nullable int with NullValueHandling.Ignore. A JSON null is skipped instead of
			/// raising a conversion error, so it reads as 0, the same as a missing value.
			/// </summary>
			[JsonProperty(propertyName: "mass", NullValueHandling = NullValueHandling.Ignore)]
			public int mass { get; set; }

			[JsonProperty(propertyName: "massStatus", NullValueHandling = NullValueHandling.Ignore)]
			public string massStatus { get; set; }

			/// <summary>
			/// Encoded vendor configuration. Not supported for ASM and CMP
			/// </summary>
			[JsonProperty(propertyName: "vendorConfigurationString", NullValueHandling = NullValueHandling.Ignore)]
			public string vendorConfigurationString { get; set; }

			/// <summary>
			/// Number of releases in which a component is a part of.
			/// </summary>
			[JsonProperty(propertyName: "releasesCount", NullValueHandling = NullValueHandling.Ignore)]
			public int? releasesCount { get; set; }

			[JsonProperty(propertyName: "revisionManaged", NullValueHandling = NullValueHandling.Ignore)]
			public bool? revisionManaged { get; set; }

			/// <summary>
			/// Type of item - Assembly or Component
			/// </summary>
			[JsonProperty(propertyName: "itemType", NullValueHandling = NullValueHandling.Ignore)]
			public string itemType { get; set; }

			/// <summary>
			/// Identifier for Component/Assembly
			/// </summary>
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "category", NullValueHandling = NullValueHandling.Ignore)]
			public string category { get; set; }

			[JsonProperty(propertyName: "name", NullValueHandling = NullValueHandling.Ignore)]
			public string name { get; set; }

			[JsonProperty(propertyName: "specs", NullValueHandling = NullValueHandling.Ignore)]
			public List<ComponentLikeSpecsItems> specs { get; set; }

			[JsonProperty(propertyName: "unitOfMeasure", NullValueHandling = NullValueHandling.Ignore)]
			public string unitOfMeasure { get; set; }

			[JsonProperty(propertyName: "created", NullValueHandling = NullValueHandling.Ignore)]
			public string created { get; set; }

			[JsonProperty(propertyName: "lastModified", NullValueHandling = NullValueHandling.Ignore)]
			public string lastModified { get; set; }

			[JsonProperty(propertyName: "company", NullValueHandling = NullValueHandling.Ignore)]
			public string company { get; set; }

			[JsonProperty(propertyName: "creator", NullValueHandling = NullValueHandling.Ignore)]
			public string creator { get; set; }

			/// <summary>
			/// A plain string here, while CreateComponentOutput and UpdateComponentOutput hold a
			/// Library object.
			/// </summary>
			[JsonProperty(propertyName: "library", NullValueHandling = NullValueHandling.Ignore)]
			public string library { get; set; }

			[JsonProperty(propertyName: "lastReleaseCmpRev", NullValueHandling = NullValueHandling.Ignore)]
			public string lastReleaseCmpRev { get; set; }

			[JsonProperty(propertyName: "cpnId", NullValueHandling = NullValueHandling.Ignore)]
			public string cpnId { get; set; }

			[JsonProperty(propertyName: "cpn", NullValueHandling = NullValueHandling.Ignore)]
			public string cpn { get; set; }
		}

		/// <summary>
		/// Primary sourcing data. minQuantity, unitPrice and extendedCost are non-nullable ints, so
		/// a null or missing value reads as 0.
		/// </summary>
		public class ComponentLikePrimarySource
		{
			[JsonProperty(propertyName: "leadTime", NullValueHandling = NullValueHandling.Ignore)]
			public ComponentLikePrimarySourceLeadTime leadTime { get; set; }

			[JsonProperty(propertyName: "minQuantity", NullValueHandling = NullValueHandling.Ignore)]
			public int minQuantity { get; set; }

			/// <summary>
			/// Unit price for the component.
			/// </summary>
			[JsonProperty(propertyName: "unitPrice", NullValueHandling = NullValueHandling.Ignore)]
			public int unitPrice { get; set; }

			/// <summary>
			/// MPN of the component
			/// </summary>
			[JsonProperty(propertyName: "mpn", NullValueHandling = NullValueHandling.Ignore)]
			public string mpn { get; set; }

			/// <summary>
			/// Manufacturer of the component
			/// </summary>
			[JsonProperty(propertyName: "manufacturer", NullValueHandling = NullValueHandling.Ignore)]
			public string manufacturer { get; set; }

			/// <summary>
			/// DCompLife ID of the component
			/// </summary>
			[JsonProperty(propertyName: "dpn", NullValueHandling = NullValueHandling.Ignore)]
			public string dpn { get; set; }

			/// <summary>
			/// Distributor of the component
			/// </summary>
			[JsonProperty(propertyName: "distributor", NullValueHandling = NullValueHandling.Ignore)]
			public string distributor { get; set; }

			/// <summary>
			/// Extended cost of the component
			/// </summary>
			[JsonProperty(propertyName: "extendedCost", NullValueHandling = NullValueHandling.Ignore)]
			public int extendedCost { get; set; }
		}

		/// <summary>
		/// Lead time as two ints. A null or missing JSON value leaves 0 for either, which cannot be
		/// told apart from a real zero.
		/// </summary>
		public class ComponentLikePrimarySourceLeadTime
		{
			[JsonProperty(propertyName: "units", NullValueHandling = NullValueHandling.Ignore)]
			public int units { get; set; }

			[JsonProperty(propertyName: "value", NullValueHandling = NullValueHandling.Ignore)]
			public int value { get; set; }
		}

		public class ComponentLikeRolledUpCost
		{
			/// <summary>
			/// MPN representing the cost.
			/// </summary>
			[JsonProperty(propertyName: "mpn", NullValueHandling = NullValueHandling.Ignore)]
			public string mpn { get; set; }

			/// <summary>
			/// Manufacturer of the items representing the cost.
			/// </summary>
			[JsonProperty(propertyName: "manufacturer", NullValueHandling = NullValueHandling.Ignore)]
			public string manufacturer { get; set; }

			/// <summary>
			/// Distributor of the items representing the cost.
			/// </summary>
			[JsonProperty(propertyName: "distributor", NullValueHandling = NullValueHandling.Ignore)]
			public string distributor { get; set; }

			/// <summary>
			/// DPN of the items representing the cost.
			/// </summary>
			[JsonProperty(propertyName: "dpn", NullValueHandling = NullValueHandling.Ignore)]
			public string dpn { get; set; }
		}

		public class ComponentLikeVendorInfo
		{
			/// <summary>
			/// Names of the Vendor
			/// </summary>
			[JsonProperty(propertyName: "currentVendor", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> currentVendor { get; set; }

			/// <summary>
			/// Original Vendor
			/// </summary>
			[JsonProperty(propertyName: "originalVendor", NullValueHandling = NullValueHandling.Ignore)]
			public string originalVendor { get; set; }

			/// <summary>
			/// Previous Vendor
			/// </summary>
			[JsonProperty(propertyName: "previousVendor", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> previousVendor { get; set; }

			/// <summary>
			/// Returns true if vendor is linked else returns false.
			/// </summary>
			[JsonProperty(propertyName: "isLinked", NullValueHandling = NullValueHandling.Ignore)]
			public bool? isLinked { get; set; }
		}

		/// <summary>
		/// Both dates are int? values, so null means no bound was given.
		/// </summary>
		public class ComponentLikeEffectivity
		{
			[JsonProperty(propertyName: "startDate", NullValueHandling = NullValueHandling.Ignore)]
			public int? startDate { get; set; }

			[JsonProperty(propertyName: "endDate", NullValueHandling = NullValueHandling.Ignore)]
			public int? endDate { get; set; }
		}

		/// <summary>
		/// Spec entry of ComponentLikeOutput. It has the same fields as Specs but is a separate
		/// type.
		/// </summary>
		public class ComponentLikeSpecsItems
		{
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "key", NullValueHandling = NullValueHandling.Ignore)]
			public string key { get; set; }

			[JsonProperty(propertyName: "value", NullValueHandling = NullValueHandling.Ignore)]
			public string value { get; set; }
		}

		/// <summary>
		/// Input for linkApplication. Both id and appKey are required.
		/// </summary>
		public class LinkApplicationInput
		{
			[JsonRequired]
			public string id { get; set; }
			[JsonRequired]
			public string appKey { get; set; }

			/// <summary>
			/// Both properties are required, so the result always holds id and appKey, even when
			/// either is null.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}


		/// <summary>
		/// Release result without a change order. relId and ecoId hide the base members with new,
		/// so a value set through a ReleaseInfo reference is invisible through a
		/// CreateReleaseOutputBase reference, which reads the base's own, unset storage.
		/// </summary>
		public class ReleaseInfo : Mutation.CreateReleaseOutputBase
		{
			[JsonProperty(propertyName: "relId", NullValueHandling = NullValueHandling.Ignore)]
			public new string relId { get; set; }

			[JsonProperty(propertyName: "ecoId", NullValueHandling = NullValueHandling.Ignore)]
			public new string ecoId
			{
				// The getter returns a fixed empty string whatever was read, so serializing this
				// type always writes an empty "ecoId" rather than skipping it.
				get { return ""; }
				// The setter discards the value, so an incoming "ecoId" is dropped on
				// deserialization.
				set { }
			}
		}

		/// <summary>
		/// Release result that keeps both ids. Its hidden members store values normally but, like
		/// ReleaseInfo's, separately from the base.
		/// </summary>
		public class ReleaseAndChangeOrderInfo : Mutation.CreateReleaseOutputBase
		{
			[JsonProperty(propertyName: "relId", NullValueHandling = NullValueHandling.Ignore)]
			public new string relId { get; set; }

			[JsonProperty(propertyName: "ecoId", NullValueHandling = NullValueHandling.Ignore)]
			public new string ecoId { get; set; }
		}

		/// <summary>
		/// Within this namespace, the unqualified name HttpMethod resolves to this enum before any
		/// imported type of the same name.
		/// </summary>
		public enum HttpMethod
		{
			GET = 0,

			HEAD = 1,

			POST = 2,

			PUT = 3,

			DELETE = 4,

			CONNECT = 5,

			OPTIONS = 6,

			TRACE = 7,

			PATCH = 8,
		}

		/// <summary>
		/// Release creation input. Nothing is required, so GetInputObject sends only the set
		/// fields.
		/// </summary>
		public class CreateReleaseInput
		{
			public List<string> componentsList { get; set; }
			public string description { get; set; }
			public List<string> emailList { get; set; }
			public string name { get; set; }
			public string vendor { get; set; }

			/// <summary>
			/// Emits only non-null fields. Example: name "R1" with componentsList ["c1"] gives
			/// those two keys, and an empty list is still sent because it is not null.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Result of addComponentToRelease: an id plus any revisions created for SWX entries.
		/// </summary>
		public class AddComponentToReleaseOutput
		{
			/// <summary>
			/// The Id of LC revision created after AddComponentToRelease call.
			/// </summary>
			[JsonProperty(propertyName: "id", NullValueHandling = NullValueHandling.Ignore)]
			public string id { get; set; }

			[JsonProperty(propertyName: "createdRevisionsOfSwx", NullValueHandling = NullValueHandling.Ignore)]
			public List<string> createdRevisionsOfSwx { get; set; }
		}

		/// <summary>
		/// Adds one component to a release. releaseId and component are required, while coId and
		/// componentsAddedInRelease are optional.
		/// </summary>
		public class AddComponentToReleaseInput
		{
			public List<string> componentsAddedInRelease { get; set; }
			[JsonRequired]
			public string releaseId { get; set; }
			public string coId { get; set; }
			[JsonRequired]
			public AddComponentToReleaseComponentInput component { get; set; }

			/// <summary>
			/// releaseId and component are always emitted, the others only when set. component
			/// stays an AddComponentToReleaseComponentInput object, so its own GetInputObject is
			/// not applied by this call.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Component payload for addComponentToRelease. procurement, status and vendor are typed
		/// enums here, whereas the output records carry these as strings.
		/// </summary>
		public class AddComponentToReleaseComponentInput
		{
			/// <summary>
			/// Identifier for Component/Assembly
			/// </summary>
			public string id { get; set; }

			public string category { get; set; }

			public List<AssemblyChildInput> children { get; set; }

			public string cmpState { get; set; }

			/// <summary>
			/// The description of the component
			/// </summary>
			public string description { get; set; }

			public List<DocumentAttachmentInput> documents { get; set; }

			/// <summary>
			/// Identifies the entity to be released
			/// </summary>
			public string eid { get; set; }

			public bool? modified { get; set; }
			public string name { get; set; }
			public string nextCoRev { get; set; }

			/// <summary>
			/// Procurement option for component
			/// </summary>
			public ProcurementEnum? procurement { get; set; }

			public string revision { get; set; }

			public string revisionComment { get; set; }

			public bool? saveAsRevision { get; set; }

			public List<SpecInput> specs { get; set; }

			/// <summary>
			/// Status of the component (Prototype/Production/Design/Obsolete)
			/// </summary>
			[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
			public StatusEnum? status { get; set; }

			/// <summary>
			/// ID of the vendor
			/// </summary>
			public ComponentVendorEnum? vendor { get; set; }

			/// <summary>
			/// Every property is nullable or a reference type, so the output holds just the set
			/// fields. Example: id "x", saveAsRevision false and status DESIGN give three keys, and
			/// the false flag is kept because it is non-null.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Assembly child sent with a release. variants lists per-variant permission and primary
		/// flags.
		/// </summary>
		public class AssemblyChildInput
		{
			public string assemblyRevision { get; set; }
			public string component { get; set; }

			/// <summary>
			/// This field is deprecated and will be removed/replaced in the next release.Part of engineering to order implementation.
			/// </summary>
			public bool? isAddedAfterPullRequest { get; set; }

			public int? itemNumber { get; set; }

			public string notes { get; set; }

			public double? quantity { get; set; }

			/// <summary>
			/// Reference designator
			/// </summary>
			public string refDes { get; set; }

			/// <summary>
			/// Not yet implemented
			/// </summary>
			public int? waste { get; set; }

			public List<AssemblyChildVariantInput> variants { get; set; }

			/// <summary>
			/// Emits only non-null fields. The variants list keeps its AssemblyChildVariantInput
			/// objects as they are.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// One variant choice for an assembly child. All three fields are optional.
		/// </summary>
		public class AssemblyChildVariantInput
		{
			public bool? isPermitted { get; set; }
			public bool? isPrimary { get; set; }
			public string variant { get; set; }

			/// <summary>
			/// Emits only the set fields, so isPrimary = false is sent while an unset isPermitted
			/// is left out.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Document attached within AddComponentToReleaseComponentInput. It has the same shape as
		/// Document but is a separate type.
		/// </summary>
		public class DocumentAttachmentInput
		{
			[JsonRequired]
			public string file { get; set; }
			public DocumentAttachmentSpecInput specs { get; set; }

			/// <summary>
			/// file is always emitted because it is required, and specs only when set, as an
			/// unconverted DocumentAttachmentSpecInput.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// All three fields are required, matching DocumentSpec field for field.
		/// </summary>
		public class DocumentAttachmentSpecInput
		{
			[JsonRequired]
			public string type { get; set; }
			[JsonRequired]
			public string revision { get; set; }
			[JsonRequired]
			public string status { get; set; }

			/// <summary>
			/// Every property is required, so the result always has type, revision and status, null
			/// or not.
			/// </summary>
			public dynamic GetInputObject()
			{
				var inputObject = new System.Dynamic.ExpandoObject() as IDictionary<string, object>;

				foreach (var prop in this.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
				{
					var curValue = prop.GetValue(this);

					// Get the default value, which will be null if it is a reference type.
					var def = prop.PropertyType.IsValueType ? System.Activator.CreateInstance(prop.PropertyType) : null;

					if (prop.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || curValue != def)
					{
						inputObject[prop.Name] = curValue;
					}
				}

				return inputObject;
			}
		}

		/// <summary>
		/// Pairs an id with an UpdateComponentInput. It has no GetInputObject, so callers flatten
		/// ComponentInput themselves.
		/// </summary>
		public class UpdateComponentInputWithId
		{
			public string ID { get; set; }
			public UpdateComponentInput ComponentInput { get; set; }
		}

	}

}
