/*
 * Defines the enums and data classes that JSON payloads of a GraphQL API are mapped to and from.
 * The response classes VariantGroup and Webhook pair each property with a JsonProperty key, so
 * Newtonsoft.Json binds each field by that exact name. Nullable property types stand for fields
 * that may be absent or null. WarrantyInput works in the other direction: GetInputObject copies
 * its public properties into a dynamic dictionary for use as an input value. The enums list the
 * allowed values for fields such as statuses, units, change-order states and vendors, and several
 * of them are used by the classes here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using GraphQL;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GraphQLCodeGen {
  namespace Types {
    public enum AltiumStatus {
      DRAFT, OBSOLETE, PRODUCTION, PROTOTYPE
    }
    public enum ApiTokenType {
      TBD
    }
    public enum BlacklistedRevision {
      I, O, Q, S, X, Z
    }
    public enum CadActiveNamingScheme {
      CUSTOM, FIND_AND_REPLACE, STANDARD
    }
    public enum CadAllowedDesignRevisionType {
      ALPHA, ALPHA_NUMERIC, NUMERIC
    }
    public enum CadProcurementDefault {
      BUY, MAKE
    }
    public enum CategoryTag {
      MCAD
    }
    public enum ChangeOrderAction {
      APPROVED, CLOSED, CREATED, EDITED, NONE, REJECTED, RESENT, SUBMITTED, VIEWED
    }
    public enum ChangeOrderResolution {
      APPROVED, FINALIZING, NONE, REJECTED, UNRESOLVED
    }
    public enum ChangeOrderStatus {
      CLOSED, DRAFT, OPEN
    }
    public enum ChangeOrderTransitionOrigin {
      CYNOVIA, ONSHAPE
    }
    public enum ChangeOrderType {
      DCO, ECO, MCO
    }
    public enum ComponentType {
      PDM, PLM
    }
    public enum ComponentUnitMeasure {
      AR, CENTIMETERS, DAYS, EACH, FEET, GALLONS, GRAMS, HOURS, INCHES, KILOGRAMS, KILOMETERS, LITERS, METERS, MILLIGRAMS, MILLIGRAMS_PER_LITER, MILLILITERS, MILLIMETERS, NONE, OUNCES, PACKAGE, POUNDS, SQUARE_FEET, SQUARE_INCH, SQUARE_METER, SQUARE_MILLIMETER, YARDS
    }
    public enum ComponentVendor {
      ALTIUM, CYNOVIA, MCAD, ONSHAPE, SWX, NX, SWX_CAD, SWX_PDM, VALISPACE
    }
    public enum CpnType {
      CMP, PRD, CO
    }
    public enum Currency {
      AUD, CAD, EURO, GBP, RMB, USD
    }
    public enum DesignStatus {
      DESIGN, OBSOLETE, PRODUCTION, PROTOTYPE
    }
    public enum DocumentStatus {
      COMPLETED, ERROR, NONE, PROCESSING
    }
    public enum DocumentType {
      ACCEPTANCE_DATA, ARTWORK, ASSEMBLY_DRAWING, ASSEMBLY_INSTRUCTIONS, BOARD_FILE, BUILD_RECORD, CAD, CERTIFICATION, CHECKLIST, CONFIDENTIAL, DATASHEET, DIAGRAM, DIMENSIONS_DRAWING, DOC_MISC, DRAWING, DWG, DXF, FAB_DRAWING, FILE_REDLINE, FILE_SOURCE, FILE_VIEW_ONLY, FORM, GENERIC, GERBER, HARNESS_DIAGRAM, IMAGE, INSTRUCTIONS, MANUAL, MEMO, POLICY, PROCEDURE, PRODUCT_LITERATURE, PROJECT_DOCUMENT, QUALITY_DOCUMENT, QUOTE, REQUEST_FOR_PROPOPSAL, REQUIREMENTS, SCHEMATIC, SCHEMATIC_DRAWING, SOFTWARE, SOLIDWORKS, SPECIFICATION, STEP, STP, TEMPLATE, TESTING, TEST_PLAN, TEST_REPORT, TEST_RESULT, THREE_D_PRINT_CAM, VIEWABLE, WORKING_COPY_LINK
    }
    public enum DummyProductType {
      DRONE, NONE, PNEUMATIC_VALVE, STROLLER
    }
    public enum EcoDefaultApproval {
      FIRST_IN, MAJORITY, UNANIMOUS
    }
    public enum EnvironmentMode {
      SANDBOX, LIVE, DUMMY
    }
    public enum ErpItemType {
      LOT_TRACKED, NONE, NON_INVENTORY, SERIALIZED, STANDARD
    }
    public enum Group {
      ENGINEERING, MANAGEMENT, MANUFACTURER, PROCUREMENT, QA, REVIEWER, SUPPLIER
    }
    public enum LeadTimeUnits {
      DAY
    }
    public enum LibraryType {
      GENERAL, SHARED, PERSONAL
    }
    public enum ManufacturerStatus {
      DESIGN
    }
    public enum MassStatus {
      ASSEMBLY, ERROR, SUCCESS, WARNING
    }
    public enum MassUnitType {
      POUNDS, KILOGRAMS, GRAMS
    }
    public enum Mime {
      JPEG, JPG, PNG, GIF
    }
    public enum ModelType {
      CMP, CO, PRD
    }
    public enum OnboardingStatus {
      IN_PROGRESS, COMPLETED
    }
    public enum PackageType {
      AMMO_PACK, BAG, BOX, BULK, CUSTOM_REEL, CUT_TAPE, INDIVIDUAL, NONE, PACK, SPOOL, STRIP, TAPE_BOX, TAPE_REEL, TRAY, TUBE, WAFFLE, KIT, FT
    }
    public enum PdmAction {
      CHECKIN, CHECKOUT
    }
    public enum PdmActorType {
      USER, NONE
    }
    public enum PdmCloudStorageType {
      DROPBOX, BOX
    }
    public enum PdmPermissions {
      READ_ONLY, READ_WRITE
    }
    public enum PdmType {
      CYNOVIA_PDM, NONE, SOLIDWORKS_PDM, CYNOVIA_HOSTED_PDM
    }
    public enum PdmUserRole {
      ADMIN, USER
    }
    public enum PdmVersionState {
      /// <summary>
      /// Unlike most enums here, these members are lowercase, so code that turns them into strings
      /// by name gets exactly outdated, absent and upToDate.
      /// </summary>
      outdated, absent, upToDate
    }
    public enum ProcurementType {
      NONE, MAKE, BUY, NA
    }
    public enum RevisionScheme {
      ALPHA_BETA_AB, ALPHA_NUMERIC_XYZ, ALPHA_NUMERIC_XY, DEFAULT, NUMERIC_XY, NUMERIC_ALPHA_XY, PROTOTYPE_ALPHA_NUMERIC_XY, NUMERIC_ALPHA_ABXY, NUMERIC_ALPHA_BETA
    }
    public enum RevisionSection {
      DOCUMENT, MAJOR, MINOR
    }
    public enum RevisionType {
      CHANGE_ORDER, MODIFIED, RELEASE, REVISION
    }
    public enum Role {
      ADMINISTRATOR, APPROVER, REVIEWER, SUPPLIER, STAFF, USER, VENDOR
    }
    public enum SortDirection {
      /// <summary>
      /// The members are lowercase asc and desc, so conversion by name yields those exact spellings
      /// rather than ASC or DESC.
      /// </summary>
      asc, desc
    }
    public enum SpecType {
      CMP, PRD
    }
    public enum Status {
      DISABLED, ENABLED
    }
    public enum WarrantyUnits {
      MONTH
    }
    public enum WebhookEventTypes {
      CO_APPROVED, CO_REJECTED, CO_SUBMITTED, CMP_CREATED, CMP_UPDATED, CMP_DELETED
    }
    public partial class VariantGroup {
      [JsonProperty("company")]
      public Company company { get; set; }

      [JsonProperty("componentVariants")]
      public List<Component> componentVariants { get; set; }

      [JsonProperty("library")]
      public Library library { get; set; }

      [JsonProperty("productVariants")]
      public List<Product> productVariants { get; set; }

      /// <summary>
      /// Nullable, so a missing or null type stays null instead of taking the enum's zero value,
      /// CMP.
      /// </summary>
      [JsonProperty("type")]
      public ModelType? type { get; set; }
    }
    /// <summary>
    /// Both properties carry JsonRequired, so Json.NET deserialization fails when either one is
    /// missing, and GetInputObject always writes both.
    /// </summary>
    public class WarrantyInput {
      /// <summary>
      /// WarrantyUnits has the single member MONTH, which is also the value an unset property
      /// holds.
      /// </summary>
      [JsonRequired]
      [Required]
      public WarrantyUnits units { get; set; }
      [JsonRequired]
      [Required]
      public Int32 value { get; set; }
      /// <summary>
      /// Returns an ExpandoObject used as a string-to-object dictionary, with each kept property's
      /// CLR name as the key, such as units or value, and its current value.
      /// </summary>
      public object GetInputObject() {
        var obj = new System.Dynamic.ExpandoObject() as IDictionary<string, Object>;
        // GetType() returns the runtime type, so a derived class's public instance properties
        // would be read here as well.
        var properties = GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
        foreach (var p in properties) {
          var value = p.GetValue(this);
          // Value types are compared against a fresh instance, for example 0 for Int32 or MONTH
          // for WarrantyUnits. Reference types are compared against null.
          var defaultValue = p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null;
          // Any property marked JsonRequired is always written. Any other property is written only
          // when this object comparison finds it different from the default, so an unmarked
          // reference property that is null is left out.
          if (p.GetCustomAttributes(typeof(JsonRequiredAttribute), false).Length > 0 || value != defaultValue)
            obj[p.Name] = value;
        }
        return obj;
      }
    }
    /// <summary>
    /// Response shape for a webhook. Apart from the two timestamps, every value-type field is
    /// nullable, so fields the server does not return stay null.
    /// </summary>
    public class Webhook {
      [JsonProperty("id")]
      public string id { get; set; }

      [JsonProperty("archived")]
      public bool? archived { get; set; }

      /// <summary>
      /// Not nullable, so a response without created leaves DateTime.MinValue rather than null. The
      /// same holds for lastModified.
      /// </summary>
      [JsonProperty("created")]
      public DateTime created { get; set; }

      [JsonProperty("description")]
      public string description { get; set; }

      /// <summary>
      /// Nullable, so an absent mode reads as null rather than SANDBOX, the enum's first member.
      /// </summary>
      [JsonProperty("mode")]
      public EnvironmentMode? mode { get; set; }

      /// <summary>
      /// Typed as a string rather than the Status enum, so whatever text the server sends binds
      /// without enum conversion.
      /// </summary>
      [JsonProperty("status")]
      public string status { get; set; }
      [JsonProperty("lastModified")]
      public DateTime lastModified { get; set; }

      [JsonProperty("signingSecret")]
      public string signingSecret { get; set; }

      [JsonProperty("includeComponentProductData")]
      public bool? includeComponentProductData { get; set; }

      [JsonProperty("webhookUrl")]
      public string webhookUrl { get; set; }

      /// <summary>
      /// The element type is nullable, so the list may hold null entries. The list itself stays
      /// null when the field is absent.
      /// </summary>
      [JsonProperty("eventTypes")]
      public List<WebhookEventTypes?> eventTypes { get; set; }

      [JsonProperty("creator")]
      public User creator { get; set; }

      [JsonProperty("company")]
      public Company company { get; set; }
    }

    /// <summary>
    /// Requires implementing types to expose a settable string id and nothing else.
    /// </summary>
    public interface PdmActor {
      [JsonProperty("id")]
      string id { get; set; }
    }
  }
}
