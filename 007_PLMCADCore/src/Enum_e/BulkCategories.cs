/*
 * Part categories for bulk selection, each with a Description text, and the enum names
 * EnumDescriptionTypeConverter as its type converter. Values are implicit and count up from zero
 * in declaration order, so None is 0, Adhesive is 3 and Miscellaneous_Mechanical is 51; inserting
 * or moving a member renumbers every member after it.
 */
using System.ComponentModel;
using PLM_CAD.Core.Infrastructure.Extensions;

namespace PLM_CAD.Core.Enum_e
{
  [TypeConverter(typeof(EnumDescriptionTypeConverter))]
  public enum BulkCategories
  {
    /// <summary>
    /// None is 0, the value an unset BulkCategories field holds.
    /// </summary>
    [Description("Bulk Select Category")]
    None,
    [Description("MBOM")]
    MBOM,
    /// <summary>
    /// Member names use underscores where the text has spaces or a hyphen, since identifiers can't
    /// contain them; the Description holds the readable form.
    /// </summary>
    [Description("Sub-Assembly")] 
    Sub_Assembly,
    [Description("Adhesive")]
    Adhesive,
    [Description("Bearing")]
    Bearing,
    [Description("Belt")]
    Belt,
    [Description("Bolt")]
    Bolt,
    [Description("Clamp")]
    Clamp,
    [Description("Conduit")]
    Conduit,
    [Description("Consumable")]
    Consumable,
    [Description("Damper")]
    Damper,
    [Description("Cylinder")]
    Cylinder,
    [Description("Dowel")]
    Dowel,
    [Description("Enclosure")]
    Enclosure,
    [Description("Fabricated Carbon Fiber")]
    Fabricated_Carbon_Fiber,
    [Description("Fabricated Metal")]
    Fabricated_Metal,
    [Description("Fabricated Other")]
    Fabricated_Other,
    [Description("Fabricated Plastic")]
    Fabricated_Plastic,
    [Description("Fan")]
    Fan,
    [Description("Fastener")]
    Fastener,
    [Description("Fitting")]
    Fitting,
    [Description("Fixture")]
    Fixture,
    [Description("Foam")]
    Foam,
    [Description("Gasket")]
    Gasket,
    [Description("Heatsink")]
    Heatsink,
    [Description("Insert")]
    Insert,
    [Description("Label")]
    Label,
    [Description("Motor")]
    Motor,
    [Description("Magnet")]
    Magnet,
    [Description("Nozzle")]
    Nozzle,
    [Description("Nut")]
    Nut,
    [Description("Optic")]
    Optic,
    /// <summary>
    /// ORing drops the hyphen of O-Ring entirely, so name and text differ by more than underscores
    /// here.
    /// </summary>
    [Description("O-Ring")]
    ORing,
    [Description("Packaging")]
    Packaging,
    [Description("Paint")]
    Paint,
    [Description("Pin")]
    Pin,
    [Description("Pulley")]
    Pulley,
    [Description("Retaining Ring")]
    Retaining_Ring,
    [Description("Rivet")]
    Rivet,
    [Description("Screw")]
    Screw,
    [Description("Shim")]
    Shim,
    [Description("Solenoid")]
    Solenoid,
    [Description("Spacer")]
    Spacer,
    [Description("Spring")]
    Spring,
    [Description("Standoff")]
    Standoff,
    [Description("Tape")]
    Tape,
    [Description("Thermal Management")]
    Thermal_Management,
    [Description("Tool")]
    Tool,
    [Description("Tubing")]
    Tubing,
    [Description("Washer")]
    Washer, 
    /// <summary>
    /// Valve is declared after Washer, so its value is 50 and Washer keeps 49.
    /// </summary>
    [Description("Valve")]
    Valve,
    [Description("Miscellaneous Mechanical")]
    Miscellaneous_Mechanical,
  }
}
