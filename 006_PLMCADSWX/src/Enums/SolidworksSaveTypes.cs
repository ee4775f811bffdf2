/*
 * Save modes with display labels; numbering starts at 1, so the default value 0 matches no member.
 */
using System.ComponentModel;

namespace PLM_CAD_SWX.Enums {
    public enum SolidworksSaveTypes {
        [Description("Save")]
        Save = 1,
        [Description("Save as")]
        SaveAs = 2,
        [Description("Save as Copy")]
        SaveAsCopy = 3,
        /// <summary>
        /// Label "Save as Copy and Open".
        /// </summary>
        [Description("Save as Copy and Open")]
        SaveAsCopyAndOpen = 4
    }
}
