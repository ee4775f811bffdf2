/*
 * Wraps one SolidWorks configuration of a document as a PLM configuration: it works out the
 * configuration's display name, uploads a preview image, and exports STEP, Parasolid and PDF
 * files. The constructor resolves the SolidWorks application from the Unity container, builds the
 * metadata from the document's ModelDoc, and then calls UpdateName, which fills Metadata.Name.
 * STEP and Parasolid exports first show this configuration, then save through the SolidWorks API,
 * then switch back to whichever configuration was active, with ComponentRepo.ExportingFiles raised
 * during the save. PDF export opens or activates the linked drawing, exports every sheet, and
 * restores the user's active document. Exceptions in the exports are logged and turned into a null
 * return.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.ViewModels;
using PLM_CAD.Core;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Repositories;
using PLM_CAD_SWX.Extensions;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Unity;
using System.Reflection;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using Prism.Mvvm;
using PLM_CAD.Core.Models;
using Configuration = SolidWorks.Interop.sldworks.Configuration;
using IConfiguration = SolidWorks.Interop.sldworks.IConfiguration;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;
using PLM_CAD;
using PLM_CAD.Core.ClientExtension;
using System.Windows.Media;
using Newtonsoft.Json;
using SolidWorks.Interop.swpublished;
using System.Security.Policy;
using PLM_CAD.Core.Enums;

namespace PLM_CAD_SWX.Models.Documents
{
    /// <summary>
    /// Pairs the SolidWorks configuration object with the base PLM configuration. SldConfig is
    /// declared with `new`, so code holding the base type sees the base member, not this one.
    /// </summary>
    public class SolidworksConfiguration : PLM_CAD.Core.Models.Components.Configuration, ISolidworksConfiguration
    {
        public override IMetadata Metadata { get; set; }
        public override IDocument Document { get; set; }
        /// <summary>
        /// Resolved once in the constructor and used by the preview and export methods.
        /// </summary>
        SldWorks SolidworksApp { get; }
        /// <summary>
        /// Copied from the owning SolidworksComponent when it has a feature. UpdateName falls back
        /// to this feature's name when SldConfig has no name.
        /// </summary>
        public IFeature Feature { get; set; }
        public new SolidWorks.Interop.sldworks.Configuration SldConfig { get; set; }
        /// <summary>
        /// Only stores the constructor flag; the naming logic does not read it and compares the
        /// configuration name with "Default" instead.
        /// </summary>
        public bool DefaultConfig { get; }

        /// <summary>
        /// A non-null component must be a SolidworksComponent, since it is cast directly, and
        /// Document must be a SolidworksDocument.
        /// </summary>
        public SolidworksConfiguration(IUnityContainer container, IDocument document, IComponent component, SolidWorks.Interop.sldworks.Configuration sldConfig, bool isDefault) : base(container, document, component)
        {
            DefaultConfig = isDefault;
            Document = document;
            SolidworksApp = container.Resolve<SldWorks>();
            SldConfig = sldConfig;
            if(component != null && ((SolidworksComponent)component).Feature != null) 
            {
                Feature = ((SolidworksComponent)component).Feature;
            }
            // Metadata has to exist before UpdateName runs, because every naming branch writes
            // Metadata.Name.
            Metadata = new SolidworksMetadata(((SolidworksDocument)Document).ModelDoc, container, this);
            UpdateName();
            Metadata.IsLinkedWCPN = false;
            // This is the last fallback: if naming left the name empty and a ModelDoc exists, the
            // file name without its extension is used.
            if (((SolidworksDocument)Document).ModelDoc != null && string.IsNullOrEmpty(Metadata.Name))
            {
                Metadata.Name = ((SolidworksDocument)Document).ModelDoc.GetFileNameWithoutExtension("");
            }
        }

        /// <summary>
        /// The configuration name takes precedence; the feature name is used only when SldConfig is
        /// null or has no name. If both are missing, the name is left unchanged.
        /// </summary>
        public override void UpdateName(bool updateCynovia = false)
        {
            if (((IConfiguration)SldConfig)?.Name != null)
            {
                UpdateNameLogic(((IConfiguration)SldConfig).Name);
            }
            else if (Feature != null)
            {
                // With ShouldRenameFileToCpn set, a non-empty custom property name wins over the
                // feature name.
                if (CompanySettings.ShouldRenameFileToCpn)
                {
                    if (string.IsNullOrEmpty(Metadata.CustomPropertyName))
                    {
                        var displayName = Feature.Name;
                        // The text after the last '-' is dropped. For example, "Bracket-2" gives
                        // index 7 and the name "Bracket".
                        var index = displayName.LastIndexOf('-');
                        Metadata.Name = displayName.Substring(0, index);
                    }
                    else
                    {
                        Metadata.Name = Metadata.CustomPropertyName;
                    }
                }
                else
                {
                    // Same trimming as above, without consulting the custom property. For example,
                    // "Plate-10" becomes "Plate".
                    var displayName = Feature.Name;
                    var index = displayName.LastIndexOf('-');
                    var docName = displayName.Substring(0, index);
                    Metadata.Name = docName;
                }
            }
        }

        /// <summary>
        /// Picks the name from the configuration name. A document with more than one configuration,
        /// and configurations enabled in the settings, keeps each non-default configuration's own
        /// name. Otherwise the custom property is used, then the title or the file name.
        /// </summary>
        void UpdateNameLogic(string configName)
        {
            if (((SolidworksDocument)Document).ModelDoc.GetConfigurationCount() > 1 && CompanySettings.ConfigurationsEnabled)
            {
                var defaultConfig = "Default";
                // Only a configuration named exactly "Default" falls back to the document-level
                // name. A configuration such as "Long" is named "Long".
                if (configName == defaultConfig)
                {
                    // This is a null check, not an empty check, so an empty custom property still
                    // becomes the name here.
                    if (Metadata.CustomPropertyName != null)
                    {
                        Metadata.Name = Metadata.CustomPropertyName;
                    }
                    else
                    {
                        FileNameBasedUpdateName();
                    }
                }
                else
                {
                    Metadata.Name = configName;
                }
            }
            else
            {
                if (Metadata.CustomPropertyName != null)
                {
                    Metadata.Name = Metadata.CustomPropertyName;
                }
                else if (string.IsNullOrEmpty(Document.LocalPath))
                {
                    //Check this so that image bitmap doesn't throw error
                    string title = ((SolidworksDocument)Document).ModelDoc.GetTitle();
                    Metadata.Name = title;
                }
                else
                {
                    FileNameBasedUpdateName();
                }
            }
        }

        /// <summary>
        /// Saves silently first, because the preview bitmap is read from the file at LocalPath and
        /// must match the current model. The bitmap is converted, written to a temporary JPEG,
        /// uploaded, and the file is deleted. Returns a one-element list with the image id, or null
        /// when SolidWorks gives no preview.
        /// </summary>
        public override async Task<List<string>> GenerateAndUploadImages()
        {
            ((SolidworksDocument)Document).ModelDoc.SaveSilent();
            var configName = ((IConfiguration)SldConfig).Name;
            object rObj = SolidworksApp.GetPreviewBitmap(Document.LocalPath, configName);
            if (rObj != null)
            {
                BitmapImage bitmap = PictureHelper.ToBitmapImage(PictureHelper.Convert(rObj) as System.Drawing.Bitmap);
                // The temporary file is deleted right after the upload, so it exists only for the
                // call.
                var tempPath = Path.Combine(Path.GetTempPath(), "image.jpg");
                PictureExtension.Save(bitmap, tempPath);
                var picId = await PlmApiClient.CreateImage(tempPath);
                File.Delete(tempPath);
                return new List<string>() { picId };
            }
            return null;
        }

        /// <summary>
        /// The export name comes from CompanySettings and the path from GetExportFilePath. The
        /// ".STEP" extension tells SaveAs4 which format to write.
        /// </summary>
        public override string ExportToStep(FileExportLevel exportType, string revision)
        {
            
            try
            {
                var fileName = CompanySettings.GetExportFileName(this, exportType, revision);
                int errors = 0;
                int warnings = 0;
                var filePath = GetExportFilePath(fileName, ".STEP");
                // The currently active configuration is remembered so it can be shown again on
                // both the success and the failure path.
                var activeConfig = ((SolidworksDocument)Document).ModelDoc.ConfigurationManager.ActiveConfiguration;
                var activeConfigName = ((IConfiguration)activeConfig).Name;
                // The flag is cleared again on both return paths after the save.
                ComponentRepo.ExportingFiles = true;
                ((SolidworksDocument)Document).ModelDoc.ShowConfiguration2(((IConfiguration)SldConfig).Name);
                // SaveAs4 fills errors and warnings by reference; their codes are put into the log
                // message.
                if (!((SolidworksDocument)Document).ModelDoc.SaveAs4(filePath, (int)swSaveAsVersion_e.swSaveAsCurrentVersion, (int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref errors, ref warnings))
                {
                    var message = $"Unable to create step document during release for file: {Metadata.Name}. cpn: {Metadata.Cpn}. Error: {errors}. Warning: {warnings}";
                    Logger.Error(message);
                    ((SolidworksDocument)Document).ModelDoc.ShowConfiguration2(activeConfigName);
                    ComponentRepo.ExportingFiles = false;
                    return null;
                }
                ((SolidworksDocument)Document).ModelDoc.ShowConfiguration2(activeConfigName);
                ComponentRepo.ExportingFiles = false;
                return filePath;
            }
            catch (Exception ex)
            {
                var message = $"Unable to create step document during release for component: {Metadata.Name}. cpn: {Metadata.Cpn}. Error: {ex.Message} ---- StackTrace: {ex.StackTrace}";
                Logger.Error(message);
                Logger.Error(ex);
            }
            return null;
        }

        /// <summary>
        /// Follows the same show, save and restore pattern as ExportToStep. It also changes an
        /// integer user preference before saving and writes to a ".x_t" path.
        /// </summary>
        public override string ExportToParasolid(FileExportLevel exportType, string revision)
        {
            try
            {
                var fileName = CompanySettings.GetExportFileName(this, exportType, revision);
                int previousResults = SolidworksApp.GetUserPreferenceIntegerValue(89);
                SolidworksApp.SetUserPreferenceIntegerValue(89, 4);
                // With no ModelDoc, nothing is exported and the method falls through to return
                // null.
                if (((SolidworksDocument)Document).ModelDoc != null)
                {
                    int errors = 0;
                    int warnings = 0;
                    var filePath = GetExportFilePath(fileName, ".x_t");
                    var activeConfig = ((SolidworksDocument)Document).ModelDoc.ConfigurationManager.ActiveConfiguration;
                    var activeConfigName = ((IConfiguration)activeConfig).Name;
                    ComponentRepo.ExportingFiles = true;
                    ((SolidworksDocument)Document).ModelDoc.ShowConfiguration2(((IConfiguration)SldConfig).Name);
                    // Extension.SaveAs is given no export data object, so the format follows the
                    // file extension.
                    if (!((SolidworksDocument)Document).ModelDoc.Extension.SaveAs(filePath, (int)swSaveAsVersion_e.swSaveAsCurrentVersion, (int)swSaveAsOptions_e.swSaveAsOptions_Silent, null, ref errors, ref warnings))
                    {
                        var message = $"Unable to create parasolid document during release for file: {Metadata.Name}. cpn: {Metadata.Cpn}. Error: {errors}. Warning: {warnings}";
                        Logger.Error(message);
                        ((SolidworksDocument)Document).ModelDoc.ShowConfiguration2(activeConfigName);
                        ComponentRepo.ExportingFiles = false;
                        return null;
                    }
                    ((SolidworksDocument)Document).ModelDoc.ShowConfiguration2(activeConfigName);
                    ComponentRepo.ExportingFiles = false;
                    return filePath;
                }
            }
            catch (Exception ex)
            {
                var message = $"Unable to create patasolid document during release for component: {Metadata.Name}. cpn: {Metadata.Cpn}. Error: {ex.Message} ---- StackTrace: {ex.StackTrace}";
                Logger.Error(message);
                Logger.Error(ex);
            }
            return null;
        }
        /// <summary>
        /// Exports the drawing linked through Metadata.DrawingDocumentPath, not the model itself,
        /// and returns null when that file does not exist.
        /// </summary>
        public override string ExportToPdf(FileExportLevel exportType, string revision)
        {
            try
            {
                if (!File.Exists(Metadata.DrawingDocumentPath))
                {
                    return null;
                }
                //fixes issue with associative patterns/"idw only parts" not updating unless opened in the context of the drawing
                foreach (IComponent component in ((SolidworksDocument)Document).ComponentInstances)
                {
                    // Event handlers are attached to every component instance for the duration of
                    // the export and detached after the drawing is saved and closed or left.
                    component.AttachEventHandlers();
                }
                var fileName = CompanySettings.GetExportFileName(this, exportType, revision);
                
                // The user's active document is captured so it can be brought back at the end.
                var activeDocPath = ((ModelDoc2)SolidworksApp.ActiveDoc).GetPathName();

                //Check if drawing is already open
                bool drawingAlreadyOpen = ((SolidworksDocument)Document).IsDrawingOpen(Metadata.DrawingDocumentPath);
                int errors = 0;
                int warnings = 0;
                var drawingDocName = Path.GetFileName(Metadata.DrawingDocumentPath);

                //Open the drawing if not already open
                if (!drawingAlreadyOpen)
                {
                    // Open errors and warnings are only logged; the code goes on to activate the
                    // drawing.
                    SolidworksApp.OpenDoc6(Metadata.DrawingDocumentPath, (int)swDocumentTypes_e.swDocDRAWING, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, "", ref errors, ref warnings);
                    if(errors != 0 || warnings != 0)
                    {
                        Logger.Error($"Error Opening Solidworks Drawing: {Metadata.DrawingDocumentPath} with these Errors: {errors} Warnings: {warnings}");
                    }
                    errors = 0;
                }

                //Activate the drawing
                errors = 0;
                // Activation by file name with rebuild returns the ModelDoc2 used for the rest of
                // the export.
                var swDoc = (ModelDoc2)SolidworksApp.ActivateDoc3(drawingDocName, false, (int)swRebuildOnActivation_e.swRebuildActiveDoc, ref errors);
                if (errors != 0)
                {
                    Logger.Error($"Error Activating Drawing Document during PDF export: {drawingDocName} with these Errors: {errors}");
                }
                
                //Export to PDF
                if (!swDoc.IsOpenedReadOnly())
                {
                    swDoc.ForceRebuild3(false);
                }
                var swModelDocExt = swDoc.Extension;
                swDoc.Visible = true;

                var swExportPDFData = (ExportPdfData)SolidworksApp.GetExportFileData((int)swExportDataFileType_e.swExportPdfData);
                DrawingDoc drawDoc = (DrawingDoc)swDoc;
                //specify which sheets are to be exported

                string[] vSheetNames;
                // Each sheet is activated in turn to get its Sheet object, which is wrapped in a
                // DispatchWrapper for SetSheets. For example, three sheets give three wrappers,
                // and all three are exported.
                vSheetNames = (string[])drawDoc.GetSheetNames();
                Object[] vSheetNamesArray;
                int count = 0;
                count = vSheetNames.Length;
                var i = 0;
                vSheetNamesArray = new object[count];
                var sheetDispatch = new System.Runtime.InteropServices.DispatchWrapper[count];
                var boolStatus = false;
                //Go over the sheets in the drawing and add them to the variant
                for (i = 0; i < count; i++)
                {
                    boolStatus = drawDoc.ActivateSheet(vSheetNames[i]);
                    Sheet vSheet = (Sheet)drawDoc.GetCurrentSheet();
                    vSheetNamesArray[i] = vSheet;
                    sheetDispatch[i] = new System.Runtime.InteropServices.DispatchWrapper(vSheetNamesArray[i]);
                }
                //Set which sheets are going to be exported
                boolStatus = swExportPDFData.SetSheets((int)swExportDataSheetsToExport_e.swExportData_ExportSpecifiedSheets, sheetDispatch);
                swExportPDFData.ViewPdfAfterSaving = false;

                var drawingFilePath = GetExportFilePath(fileName, ".pdf");
                // boolStatus is overwritten here, and only this save result is checked further
                // down.
                boolStatus = swModelDocExt.SaveAs(drawingFilePath, (int)swSaveAsVersion_e.swSaveAsCurrentVersion,
                    (int)swSaveAsOptions_e.swSaveAsOptions_Silent, swExportPDFData, ref errors, ref warnings);
                if (drawingAlreadyOpen)
                {
                    //Activate the original document if drawing was already open
                    errors = 0;
                    // Brings the part or assembly forward again, by its file name, without
                    // rebuilding.
                    var swDocumentChange = SolidworksApp.ActivateDoc3(Path.GetFileName(Document.LocalPath), false, (int)swRebuildOnActivation_e.swDontRebuildActiveDoc, ref errors);
                    if(errors != 0)
                    {
                        Logger.Error($"Error Activating Part/Assembly after exporting PDF of associated drawing for {Document.LocalPath} Errors: {errors}");
                    }

                }
                else
                {
                    //Close the drawing if it was not already open
                    SolidworksApp.CloseDoc(swDoc.GetTitle());
                }
                foreach (IComponent component in ((SolidworksDocument)Document).ComponentInstances)
                {
                    component.DetachEventHandlers();
                }


                // The save result only affects logging; drawingFilePath is returned either way.
                if (!boolStatus)
                {
                    var message = $"Unable to create drawing document during release for file: {Metadata.DrawingDocumentPath}. Error: {errors}.Warning: {warnings}";
                    Logger.Error(message);
                }
                
                // After the drawing is closed or the model is reactivated, the originally active
                // document is restored if another one is now in front.
                if(activeDocPath != ((ModelDoc2)SolidworksApp.ActiveDoc).GetPathName())
                {
                    errors = 0;
                    SolidworksApp.ActivateDoc3(Path.GetFileName(activeDocPath), true, (int)swRebuildOnActivation_e.swDontRebuildActiveDoc, ref errors);
                    if(errors != 0)
                    {
                        Logger.Error($"Error Reactivating doc on PDF export for: {activeDocPath} Errors: {errors}");
                    }
                }
                
                return drawingFilePath;
            }
            catch (Exception ex)
            {
                // The exception is logged and the caller receives null.
                var message = $"Unable to create drawing document during release for file: {Metadata.DrawingDocumentPath}. Error: {ex.Message} ---- StackTrace: {ex.StackTrace}";
                Logger.Error(message);
                return null;
            }
        }
    }
}
