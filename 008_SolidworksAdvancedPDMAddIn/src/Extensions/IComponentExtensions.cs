/*
 * Extension methods on components that compare each component's first change order and status in
 * the service with its vault state, then bring the files up to date.
 * CheckCOsAndUpdateComponentAndChildren is the entry point. It makes sure the document has a
 * PdmFile and sets the manager's shared SWXPDMBusy flag. It then gathers child IDs with
 * GetUniqueChildren, fetches the matching service records, and asks the manager which
 * configurations to transition. Those configurations are checked out, updated on their current
 * revision and checked in, in that order. CheckCO builds the action key for one component, and
 * UpdateAndSaveComponent writes service data into a file and saves it and its drawing.
 */
using EdmLib;
using GraphQLCodeGen.Types;
using Newtonsoft.Json;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using PLM_CAD_SWX;
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Component = GraphQLCodeGen.Types.Component;
using DocumentType = PLM_CAD.Core.Models.Components.DocumentType;
using IConfiguration = PLM_CAD.Core.Models.Components.IConfiguration;

namespace SolidworksAdvancedPDMAdd_In.Extensions
{
    public static class IComponentExtensions
    {
        /// <summary>
        /// Returns the type's default value with validAction false unless the first change order is
        /// open or archived. It throws KeyNotFoundException when the file still has no PdmFile or
        /// vault state after the opened handler has run.
        /// </summary>
        public static CynoviaEcoActionKey CheckCO(this IComponent file, Component component, SolidworksPdmManager solidworksPdmManager, out bool validAction)
        {
            validAction = false;
            solidworksPdmManager.Logger.Info($"SolidworksPdmFileRepository Component Info: id:{component.id} status:{component.status} prev status:{component.previousStatus}");
            // Only the first change order in the list is considered, and an empty list counts as
            // having no change order.
            ChangeOrder co = component.changeOrders.FirstOrDefault();
            if (co != null && (co.status == ChangeOrderStatus.OPEN || co.archived == true))
            // There is a valid change order
            {
                solidworksPdmManager.Logger.Info(
                    $"SolidworksPdmFileRepository First CO Info: id:{co.id} name:{co.name} archived:{co.archived} resolution:{co.resolution} status:{co.status}");
                if (file.Document.PdmFile == null)
                {
                    solidworksPdmManager.Logger.Warn($"PdmFile is null for: {file.Document.LocalPath} During CheckCO method, attempting to get PdmFile Object");
                    // This handler is expected to attach the PdmFile, and the result is read back
                    // on the next line.
                    solidworksPdmManager.SolidworksPDMFileOpenedHandler(file.Document);
                }
                IPdmFile pdm = file.Document.PdmFile;
                if (pdm == null || pdm.State == null)
                {
                    throw new KeyNotFoundException("File not retrieved after query.");
                }
                else
                {
                    solidworksPdmManager.Logger.Info($"Swx File Info: id:{file.ActiveConfiguration.Metadata.ID} state:{pdm.State}");
                    // The key combines whether the CO is approved, the vault state and the service
                    // status, and IsValidAction decides from that combination.
                    CynoviaEcoActionKey actionKey = new CynoviaEcoActionKey(
                        co.resolution == ChangeOrderResolution.APPROVED,
                        pdm.State,
                        component.status.ToString());
                    // The key is returned whether or not the manager accepts it, so callers get it
                    // back along with the validAction flag.
                    if (solidworksPdmManager.IsValidAction(actionKey))
                    {
                        validAction = true;
                    }
                    solidworksPdmManager.Logger.Info($"Is Valid Action: {validAction} for id: {file.ActiveConfiguration.Metadata.ID} Path: {file.Document.LocalPath}");
                    return actionKey;
                }
            }
            return default;
        }

        

        public static async Task CheckCOsAndUpdateComponentAndChildren(this IComponent component, SolidworksPdmManager solidworksPdmManager)
        {
            // A null component is only logged and nothing else happens.
            if (component != null)
            {
                if (component.Document.PdmFile == null)
                {
                    solidworksPdmManager.SolidworksPDMFileOpenedHandler(component.Document);
                }
                // While another run holds the busy flag, the call returns silently; the warning
                // below is logged only when the PdmFile is still missing.
                if (component.Document.PdmFile != null && !solidworksPdmManager.SolidworksComponentManager.SWXPDMBusy)
                {
                    solidworksPdmManager.SolidworksComponentManager.SWXPDMBusy = true;
                    solidworksPdmManager.Logger.Info($"SolidworksPDMFileFinishedOpening being handled for: {component.Document.LocalPath}");
                    List<IComponent> files;
                    List<string> ids = component.GetUniqueChildren(out files);
                    // The fetch runs on the thread pool, and .Result blocks the current thread
                    // until the records arrive.
                    List<Component> components = Task.Run(() => solidworksPdmManager.GetCynoviaComps(ids)).Result;

                    // The busy flag is cleared before this early return; otherwise it would stay
                    // set and every later call would be skipped.
                    if (components == null)
                    {
                        solidworksPdmManager.SolidworksComponentManager.SWXPDMBusy = false;
                        solidworksPdmManager.Logger.Error($"GetCynoviaComps returned null, cannot proceed with checking CO's for: {component.Document.LocalPath}");
                        return;
                    }
                    List<IConfiguration> configs = solidworksPdmManager.GetFilesToTransition(components, files);
                    solidworksPdmManager.Logger.Info($"Found {configs.Count} files that are valid for transition");
                    if (configs.Count > 0)
                    {
                        // Files are checked out before their metadata is updated, and checked in
                        // only after the update.
                        await solidworksPdmManager.CheckOut(configs);
                        await solidworksPdmManager.UpdateDocsOnCurrentRevision(configs);
                        await solidworksPdmManager.CheckIn(configs);
                    }
                    solidworksPdmManager.SolidworksComponentManager.SWXPDMBusy = false;
                    configs = null;
                }
                else if (component.Document.PdmFile == null)
                {
                    solidworksPdmManager.Logger.Warn(
                        $"PdmFile was null during SolidworksPDMFileFinishedOpening event for: {component.Document.LocalPath}");
                }
            }
            else
            {
                solidworksPdmManager.Logger.Warn("Component was null During CheckCOsAndUpdateComponentAndChildren, unable to check");
            }
        }

        public static List<string> GetUniqueChildren(this IComponent component, out List<IComponent> files)
        {
            List<string> localIds = new List<string>();
            files = new List<IComponent>();
            // For an assembly, IDs come from the unique children, and empty IDs are removed only
            // from the ID list while every component stays in files. For example, 5 children with
            // one empty ID give 4 IDs but 5 files.
            if (component.Document.Type == DocumentType.Assembly)
            {
                IEnumerable<IComponent> comps = component.GetAllChildrenUnique();
                var retrievedConfigs = comps.Select(c => c.ActiveConfiguration.Metadata.ID);
                localIds.AddRange(retrievedConfigs);
                localIds.RemoveAll(s => string.IsNullOrEmpty(s));
                files.AddRange(comps);
            }
            else
            {
                // A non-assembly adds its own ID even when that ID is empty.
                localIds.Add(component.ActiveConfiguration.Metadata.ID);
                files.Add(component);
            }
            return localIds;
        }

        /// <summary>
        /// Returns false when an exception is thrown or the model save fails, while drawing
        /// failures are only logged. With no ModelDoc it does nothing and returns true.
        /// </summary>
        public static async Task<bool> UpdateAndSaveComponent(this IComponent file, Component component)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            bool wasSaveSuccessfull = true;
            try
            {
                logger.Info($"SWX File id: {file.ActiveConfiguration.Metadata.ID}, Path: {file.Document.LocalPath} is being updated due to a CO transition in Cynovia");
                if (((SolidworksDocument)file.Document).ModelDoc != null)
                {
                    // The metadata is updated before the save so that the saved file carries the
                    // service values.
                    await file.ActiveConfiguration.Metadata.Update(component);
                    // A document opened read-only is switched to writable first; if the switch
                    // fails, this is only logged and the save is still attempted.
                    if (((SolidworksDocument)file.Document).ModelDoc.IsOpenedReadOnly())
                    {
                        if (!((SolidworksDocument)file.Document).ModelDoc.SetReadOnlyState(false))
                        {
                            logger.Error("File is checked out but failed to set to read-write");
                        }
                    }
                    int Errors = 0, Warnings = 0;
                    // The save is silent, and Errors and Warnings are filled by reference. A
                    // failed save sets the result to false but the drawing is still processed.
                    if (!((SolidworksDocument)file.Document).ModelDoc.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref Errors, ref Warnings))
                    {
                        wasSaveSuccessfull = false;
                        logger.Error($"Solidworks PDM File failed to save after check out update, path: {file.Document.LocalPath} with these errors: {Errors} warnings: {Warnings}");
                    }
                    // The drawing is handled only when its path exists on local disk.
                    if (System.IO.File.Exists(file.ActiveConfiguration.Metadata.DrawingDocumentPath))
                    {
                        // A drawing that is not open is opened, force-rebuilt if opening returned
                        // a document, and then saved and closed.
                        if (!((SolidworksDocument)file.Document).IsDrawingOpen(file.ActiveConfiguration.Metadata.DrawingDocumentPath))
                        {
                            ((SolidworksDocument)file.Document).OpenDrawing(file.ActiveConfiguration.Metadata.DrawingDocumentPath)?.ForceRebuild3(true);
                            ((SolidworksDocument)file.Document).SaveAndCloseOpenDrawing(file.ActiveConfiguration.Metadata.DrawingDocumentPath);
                        }
                        else
                        {
                            int err = 0;
                            // ActivateDoc3 takes the document's file name rather than its full
                            // path, and it rebuilds the drawing on activation.
                            string name = Path.GetFileName(file.ActiveConfiguration.Metadata.DrawingDocumentPath);
                            IComponentManager manager = file.Container.Resolve<IComponentManager>();
                            object retrieved = ((SolidworksComponentManager)manager).SOLIDWORKS.ActivateDoc3(name, false, (int)swRebuildOnActivation_e.swRebuildActiveDoc, ref err);
                            if (err != 0 || retrieved == null)
                            {
                                logger.Error($"Failed to activate solidworks drawing that was already open SWX PDM Path:{file.ActiveConfiguration.Metadata.DrawingDocumentPath} Errors: {err}");
                            }
                            ModelDoc2 doc = (ModelDoc2)retrieved;
                            if (doc.IsOpenedReadOnly())
                            {
                                if (!doc.SetReadOnlyState(false))
                                {
                                    logger.Error("Drawing is checked out but failed to set to read-write");
                                }
                            }
                            // Passing true rebuilds only the top level before the drawing is
                            // saved.
                            doc.ForceRebuild3(true);
                            int drawErr = 0, drawWarn = 0;
                            if (!doc.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref drawErr, ref drawWarn))
                            {
                                logger.Error($"Failed to save drawing file: {file.ActiveConfiguration.Metadata.DrawingDocumentPath} With these Errors: {drawErr} Warnings: {drawWarn}");
                            }
                            // After the drawing is saved, the component's own document is
                            // activated again by its file name.
                            name = Path.GetFileName(file.Document.LocalPath);
                            err = 0;
                            ((SolidworksComponentManager)manager).SOLIDWORKS.ActivateDoc3(name, false,
                                    (int)swRebuildOnActivation_e.swRebuildActiveDoc, ref err);
                            if (err != 0)
                            {
                                logger.Error($"Failed to activate solidworks component after updating and saving drawing in SWX PDM Path:{file.Document.LocalPath} Errors: {err}");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged with its stack trace and makes the method return false.
                logger.Error($"Exception updating and saving component from SWX PDM: {file.Document.LocalPath} Message: {e.Message} Stack Trace: {e.StackTrace}");
                return false;
            }
            return wasSaveSuccessfull;
        }
    }
}
