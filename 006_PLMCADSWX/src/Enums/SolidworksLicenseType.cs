/*
 * Lists SOLIDWORKS license tiers, each with a short Description label that differs from its member
 * name.
 */
using PLM_CAD.Core.Enum_e;
using System.ComponentModel;
using PLM_CAD.Core.Infrastructure.Extensions;

namespace PLM_CAD_SWX.Enums {
    /// <summary>
    /// Registers a type converter for this enum, so conversion through TypeDescriptor goes through
    /// EnumDescriptionTypeConverter rather than the default enum converter.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum SolidworksLicenseType {
        [Description("Full")]
        swLicenseType_Full = 0,
        [Description("Edu")]
        swLicenseType_Educational = 1,
        [Description("Student")]
        swLicenseType_Student = 2,
        [Description("SDK")]
        swLicenseType_StudentDesignKit = 3,
        [Description("PersonalEdition")]
        swLicenseType_PersonalEdition = 4,
        [Description("Full_Office")]
        swLicenseType_Full_Office = 5,
        [Description("Pro")]
        swLicenseType_Full_Professional = 6,
        /// <summary>
        /// For example, swLicenseType_Full_Premium (7) carries the label "Prem".
        /// </summary>
        [Description("Prem")]
        swLicenseType_Full_Premium = 7
    }
}
