/*
 * Lists SOLIDWORKS document kinds with explicit integer codes, so an integer code casts straight
 * to a member.
 */
namespace PLM_CAD_SWX.Enums {
    public enum SolidworksDocumentTypes {
        swDocNONE = 0,
        swDocPART = 1,
        swDocASSEMBLY = 2,
        swDocDRAWING = 3,
        swDocSDM = 4,
        swDocLAYOUT = 5,
        swDocIMPORTED_PART = 6,
        swDocIMPORTED_ASSEMBLY = 7,
        /// <summary>
        /// The only member without an imported or sub-type meaning.
        /// </summary>
        swDocGeneric = 8
    }
}
