/*
 * Export file formats, with STEP/STP and IGES/IGS as separate members.
 */
namespace PLM_CAD_SWX.Enums {
    public enum SolidworksProductionDocumentTypes
    {
        STEP = 0,
        STP = 1,
        PDF = 2,
        DXF = 3,
        IGES = 4,
        IGS = 5,
        X_T = 6,
        DWG = 7
    }
}
