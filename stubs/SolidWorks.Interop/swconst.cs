// Stand-in for the CAD program's interop assemblies (namespace SolidWorks.Interop.swconst), not the
// real library: the enum values this repo's callers use, written from those callers. Document type
// numbers follow the add-in's own document type enum; the selection types match its notify entity
// types (component 2, internal component 8), as the add-in's AddItemNotify handler expects.
namespace SolidWorks.Interop.swconst
{
    public enum swDocumentTypes_e { swDocNONE = 0, swDocPART = 1, swDocASSEMBLY = 2, swDocDRAWING = 3, swDocSDM = 4, swDocLAYOUT = 5, swDocIMPORTED_ASSEMBLY = 7 }
    public enum swComponentSuppressionState_e { swComponentSuppressed, swComponentLightweight, swComponentFullyResolved, swComponentResolved, swComponentFullyLightweight, swComponentInternalIdMismatch }
    public enum swCustomInfoGetResult_e { swCustomInfoGetResult_NotPresent, swCustomInfoGetResult_ResolvedValue }
    public enum swCustomInfoSetResult_e { swCustomInfoSetResult_OK, swCustomInfoSetResult_NotPresent, swCustomInfoSetResult_TypeMismatch, swCustomInfoSetResult_LinkedProp }
    public enum swCustomInfoType_e { swCustomInfoText }
    /// <summary>Any other option adds a property only when it is new.</summary>
    public enum swCustomPropertyAddOption_e { swCustomPropertyDeleteAndAdd = 1 }
    public enum swExportDataFileType_e { swExportPdfData = 1 }
    public enum swExportDataSheetsToExport_e { swExportData_ExportSpecifiedSheets }
    public enum swInConfigurationOpts_e { swThisConfiguration = 1 }
    public enum swOpenDocOptions_e { swOpenDocOptions_Silent = 1 }
    public enum swRebuildOnActivation_e { swDontRebuildActiveDoc, swRebuildActiveDoc }
    public enum swSaveAsOptions_e { swSaveAsOptions_Silent = 1, swSaveAsOptions_SaveReferenced = 4 }
    public enum swSaveAsVersion_e { swSaveAsCurrentVersion }
    public enum swSelectType_e { swSelFACES = 2, swSelATTRIBUTES = 8 }
}
