/*
 * Wraps one open SOLIDWORKS model document (part or assembly) for the PLM layer and keeps its
 * path, configurations, load state and companion drawing in step with SOLIDWORKS. Most operations
 * go through the live IModelDoc2 handle in ModelDoc; when that handle is null, the lightweight
 * state, path-based fallbacks and early returns take over. The IsComponentLightWeight setter
 * drives the switch between the two states by clearing or restoring ModelDoc and the typed
 * document references on every component instance. SaveAsLocal is the longest flow: it renames and
 * saves the model, then calls SaveAndCloseOpenDrawing, RenameDrawing and OpenDrawing so the
 * sibling .slddrw file follows the new name, and finally puts back the document that was active
 * before.
 */
using EdmLib;
using Microsoft.VisualBasic.FileIO;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD_SWX.Events;
using PLM_CAD_SWX.Extensions;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using Unity;
using IConfiguration = PLM_CAD.Core.Models.Components.IConfiguration;
using Configuration = SolidWorks.Interop.sldworks.Configuration;

namespace PLM_CAD_SWX.Models.Documents
{
    public class SolidworksDocument : PLM_CAD.Core.Models.Components.Document, ISolidworksDocument
    {
        /// <summary>
        /// Status codes compared against the result of RenameDocument in SaveAsLocal; only these
        /// three are told apart, and every other non-zero code gets the generic error message.
        /// </summary>
        private const int RenameNoError = 0;
        private const int RenameNewNameExists = 8;
        private const int RenameReadOnly = 14;

        public override IConfiguration ActiveConfiguration { get; protected set; }

        public override List<IConfiguration> Configurations { get; }

        /// <summary>
        /// Resolved from the container on every access and cast to the concrete manager, so the
        /// registered IComponentManager must be a SolidworksComponentManager or this throws
        /// InvalidCastException.
        /// </summary>
        public SolidworksComponentManager ComponentManager => (SolidworksComponentManager)Container.Resolve<IComponentManager>();
        /// <summary>
        /// Same folder and base name as the model, with only the extension swapped, e.g.
        /// C:\W\Bracket.SLDPRT gives C:\W\Bracket.slddrw; because LocalPath is read live, this
        /// already points at the new name once a rename has gone through.
        /// </summary>
        public string DrawingDocumentPath => System.IO.Path.ChangeExtension(LocalPath, ".slddrw");

        private bool isComponentLightWeight;

        public override bool IsComponentLightWeight
        {
            get => isComponentLightWeight;
            set
            {
                //If status changed from light weight to resolved.
                //If status changed from resolved to light weight.

                var previousValue = isComponentLightWeight;

                // The backing field is updated before the state change runs, so code called from
                // the transition methods already sees the new value.
                SetProperty(ref isComponentLightWeight, value); //Set here to avoid light weight properties stopping the models save when opening this document during the flow.

                // Only a real change does anything: false to true unloads, true to false reloads,
                // and setting the current value again leaves ModelDoc and the instances untouched.
                if (value == true && previousValue == false)
                {
                    //Set status to lightweight.
                    SetStatusToLightWeightFromResolved();
                    return;
                }

                if (value == false)
                {
                    if (previousValue == true)
                    {
                        SetStatusToResolvedFromLightweight();
                        return;
                    }
                }
            }
        }

        private string localPath = string.Empty;
        public override string LocalPath
        {
            get
            {
                try
                {
                    // While a handle exists, the cached path is refreshed from SOLIDWORKS on each
                    // read, so a rename done inside SOLIDWORKS shows up here; without a handle,
                    // the path given to the constructor or the setter is returned.
                    if (ModelDoc != null)
                    {
                        localPath = ModelDoc.GetPathName();
                    }
                }
                catch (COMException)
                {
                    // A failing COM call, for example on a handle that is no longer valid, falls
                    // back to the last path that was read.
                    return localPath;
                }

                return localPath;
            }

            set { SetProperty(ref localPath, value); }
        }

        public Logger Logger { get; }

        public IModelDoc2 ModelDoc { get; set; }

        private SldWorks SolidworksApp { get; }

        public SolidworksDocument(IModelDoc2 modelDoc, DocumentType type, Unity.IUnityContainer container, string path = "") : base(container)
        {
            // The SldWorks application object must be registered in the container before any
            // document is built.
            SolidworksApp = container.Resolve<SldWorks>();
            Logger = LogManager.GetCurrentClassLogger();
            this.ModelDoc = modelDoc;
            this.localPath = path;
            this.Type = type;
            this.Configurations = new List<IConfiguration>();
            // When the first PDM setting is on, a PDM file wrapper is built directly; for
            // SOLIDWORKS PDM, an event carrying this document is published instead, so setting up
            // the PDM side is left to whoever subscribes.
            if (CompanySettings.IsCynoviaOwnedPdm)
            {
               this.PdmFile = new CynoviaPdmFile(this, this.PdmManager);
            }
            else if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
            {
                EventAggregator.GetEvent<SOLIDWORKSPdmFileOpened>().Publish(this);
            }
        }

        public override string FileNameWithoutExtension => System.IO.Path.GetFileNameWithoutExtension(LocalPath);

        public override int ConfigurationCount => GetConfigurationCount();

        /// <summary>
        /// Prefers the loaded document, then asks SOLIDWORKS by file path for a document that is
        /// not loaded, and gives 0 when there is neither a handle nor a path.
        /// </summary>
        private int GetConfigurationCount()
        {
            if (this.ModelDoc != null)
            {
                return this.ModelDoc.GetConfigurationCount();
            }
            else
            {
                if (!string.IsNullOrEmpty(LocalPath))
                {
                    return SolidworksApp.GetConfigurationCount(LocalPath);
                }
                return 0;
            }
        }

        /// <summary>
        /// Adds any configuration of the loaded document not yet in Configurations and returns
        /// false only when there is no handle. The one named "Default" is stored under a display
        /// name: the name of an existing default entry, otherwise the resolved name property (when
        /// file renaming to that property is enabled) or the file name. For Bracket.SLDPRT holding
        /// "Default" and "Long", with renaming off, the list becomes "Bracket" and "Long", and a
        /// second call adds nothing because both names are then found.
        /// </summary>
        public override bool GetAllConfigurations()
        {
            if (this.ModelDoc != null)
            {
                // Both COM reads here go through ExecuteWithRetry, so a transient COMException
                // costs a delay rather than failing the whole load.
                var configNames = this.ExecuteWithRetry(() => (string[])this.ModelDoc.GetConfigurationNames()).ToList();
                foreach (string configName in configNames)
                {
                    if (!string.IsNullOrEmpty(configName)) //Can be null if we get a light weight component but have resolved document
                    {
                        string actualConfigName = configName;
                        var defaultConfig = false;
                        if (configName == "Default")
                        {
                            defaultConfig = true;
                            if (Configurations.FirstOrDefault(c => ((SolidworksConfiguration)c).DefaultConfig) != null)
                            {
                                actualConfigName = Configurations.FirstOrDefault(c => ((SolidworksConfiguration)c).DefaultConfig).Metadata.Name;
                            }
                            else
                            {
                                //Look for 'Comp Part Name' custom property on default configuration and if it exists use that as the name
                                if (CompanySettings.ShouldRenameFileToCpn)
                                {
                                    actualConfigName = GetConfigNameFromPropertiesIfPresent(configName);
                                }
                                else
                                {
                                    actualConfigName = FileNameWithoutExtension;
                                }
                            }
                        }

                        var configExists = Configurations.FirstOrDefault(c => c.Metadata.Name == actualConfigName) != null;
                        if (!configExists)
                        {
                            // The lookup uses the SOLIDWORKS name from the document, not
                            // actualConfigName, since only the former exists in the model.
                            var solidworksConfig = this.ExecuteWithRetry(() => (Configuration)this.ModelDoc.GetConfigurationByName(configName));
                            Configurations.Add(new SolidworksConfiguration(Container, this, null, solidworksConfig, defaultConfig));
                        }
                    }
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs a loaded ModelDoc. Reads the resolved name property from the given configuration
        /// with the cache bypassed; when the property is absent the file name is used instead, and
        /// when it is present its resolved value is returned as is, even if empty.
        /// </summary>
        public string GetConfigNameFromPropertiesIfPresent(string configName)
        {
            var resolvedConfigName = configName;
            var swConfig = (Configuration)this.ModelDoc.GetConfigurationByName(configName);
            var compPartName = CustomPropertiesManager.GetResolvedPropertyName(CustomPropertyField.Name);
            var val = string.Empty;
            var resVal = string.Empty;
            int status = swConfig.CustomPropertyManager.Get6(compPartName, false, out val, out resVal, out _, out _);
            // The rebuild comes after the read, so it does not change the value returned.
            this.ModelDoc.ForceRebuild3(true);
            if (status != (int)swCustomInfoGetResult_e.swCustomInfoGetResult_NotPresent)
            {
                resolvedConfigName = resVal;
            }
            else
            {
                resolvedConfigName = FileNameWithoutExtension;
            }

            return resolvedConfigName;
        }

        /// <summary>
        /// An ID not found in Configurations leaves ActiveConfiguration unchanged.
        /// </summary>
        public void SetActiveConfigurationById(string id)
        {
            var newConfig = Configurations.Find(c => c.Metadata.ID == id);
            if (newConfig != null)
            {
                ActiveConfiguration = newConfig;
            }
        }

        /// <summary>
        /// Disconnect the document from it's hard reference and set to light weight status.
        /// </summary>
        public void SetStatusToLightWeightFromResolved()
        {
            // After this, ModelDoc-based members fall back or return early: LocalPath returns the
            // cached path, Save returns false and Close does nothing.
            ModelDoc = null;

            foreach (var instance in ComponentInstances)
            {
                // Handlers are detached before the typed document is cleared; the casts below
                // assume every instance of a part document is a SolidworksPart and every instance
                // of an assembly document is a SolidworksAssembly.
                instance.DetachEventHandlers();

                if (this.Type == DocumentType.Part) //Set to null if we unload to allow garbage collection.
                {
                    ((SolidworksPart)instance).PartDoc = null;
                }

                if (this.Type == DocumentType.Assembly)
                {
                    ((SolidworksAssembly)instance).AssemblyDoc = null;
                }
            }
        }

        /// <summary>
        /// Takes the handle from the COM component of the first instance, so at least one instance
        /// must exist; First throws on an empty list. Each instance then gets its typed document
        /// back before its active configuration is filled in and its event handlers are attached
        /// again, the reverse of the unload.
        /// </summary>
        public void SetStatusToResolvedFromLightweight()
        {
            //Set document and all references (Parts, Assemblies and Component Instances) to be resolved.
            this.ModelDoc = (IModelDoc2)((SolidworksComponent)this.ComponentInstances.First()).ComComponent.GetModelDoc2();

            foreach (var instance in ComponentInstances)
            {
                if (this.Type == DocumentType.Part)
                {
                    ((SolidworksPart)instance).PartDoc = ModelDoc as PartDoc;
                }

                if (this.Type == DocumentType.Assembly)
                {
                    ((SolidworksAssembly)instance).AssemblyDoc = ModelDoc as AssemblyDoc;
                }

                // Which population method runs depends on whether configurations are enabled in
                // the company settings.
                if (CompanySettings.ConfigurationsEnabled)
                {
                    instance.PopulateActiveConfiguration();
                }
                else
                {
                    instance.PopulateActiveConfigurationDisabledConfigs();
                }

                instance.AttachEventHandlers();
            }
        }

        /// <summary>
        /// Rebuilds all levels, not just the top level, then saves silently. Returns true only when
        /// Save3 reports success; a missing handle, a failed save or any thrown exception yields
        /// false, and the last two are logged with the error and warning counts.
        /// </summary>
        public override bool Save()
        {
            if (this.ModelDoc != null)
            {
                try
                {
                    this.ModelDoc.ForceRebuild3(false);
                    var errors = 0;
                    var warnings = 0;
                    //Saving as Save3 instead of Save2 Save2 doesn't actually reload external references and can cause corruption
                    //see SaveAsLocal function for more details
                    var result = ModelDoc.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref errors, ref warnings);
                    if (!result)
                    {
                        Logger.Error($"Error Saving {LocalPath} Errors: {errors} Warnings: {warnings}");
                        return false;
                    }
                    return true;
                }
                catch(Exception ex)
                {
                    Logger.Error($"Exception trying to save {LocalPath} Message: {ex.Message} StackTrace: {ex.StackTrace}");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Renames the loaded model in place to the base name of newPath and saves it with its
        /// references. A drawing that is not yet open is opened first and saved and closed at the
        /// end, then the drawing file is renamed to match. The document that was active at the
        /// start is activated again. Failures are logged and most are shown in a message box.
        /// </summary>
        public override bool SaveAsLocal(string newPath)
        {
           if (this.ModelDoc != null) //If I don't have a doc handle can't save as, will throw an exception.
            {
                var errors = 0;
                var warnings = 0;

                try
                {
                    //Store original file name for comparison
                    string originalPathName = string.Empty;
                    // The active document is recorded so it can be restored at the end; if it is
                    // this model, its path changes with the rename, which isRenamingOpenActiveDoc
                    // handles below.
                    var activeDoc = SolidworksApp.ActiveDoc;
                    if (activeDoc != null)
                    {
                        originalPathName = ((IModelDoc2)activeDoc).GetPathName();
                    }
                    var originalModelPath = this.LocalPath;

                    // Detect if active document is the one being renamed
                    bool isRenamingOpenActiveDoc = (originalPathName == originalModelPath);
                    var originalDrawingPath = this.DrawingDocumentPath;
                    var closeDrawingWhenFinished = false;
                    if (File.Exists(originalDrawingPath) && this.IsDrawingOpen(originalDrawingPath) == false) //Only open drawing if its not already open
                    {
                        //Open drawing
                        closeDrawingWhenFinished = true;
                        this.OpenDrawing(originalDrawingPath);
                    }
                    // RenameDocument takes only a base name, so the folder and extension of
                    // newPath are dropped, e.g. C:\W\Bracket-2.SLDPRT gives Bracket-2; the old
                    // base name is kept in componentName, which is used both to select the
                    // component and to locate the old drawing later.
                    var newName = System.IO.Path.GetFileNameWithoutExtension(newPath); //Solidworks name is path without extension and doesn't use full path or contain extension
                    var componentName = System.IO.Path.GetFileNameWithoutExtension(this.LocalPath);
                    ModelDoc.Extension.SelectByID2(componentName, "COMPONENT", 0, 0, 0, false, 0, null, 0);
                    var result = ModelDoc.Extension.RenameDocument(newName);
                    if (result != RenameNoError)
                    {
                        // Codes 8 and 14 get their own messages; every other non-zero code falls
                        // to the last message.
                        string errorMessage = result == RenameNewNameExists 
                            ? $"Failed to rename: {originalModelPath} to {newName}, a file with the new name already exists at this location."
                            : result == RenameReadOnly
                            ? $"Failed to rename: {originalModelPath} to {newName}, the file is read-only and cannot be edited."
                            : $"Failed to rename: {originalModelPath} to {newName}, please check the log file for more info.";
                            
                        MessageBox.Show(errorMessage, "Local Save Error");
                        Logger.Error($"Error renaming file: {this.LocalPath} to name: {newName} \n Error: {result}");
                    }
                    //Update references (fixes part numbers with "-" character)
                    var hasRenamedDocs = ModelDoc.Extension.HasRenamedDocuments();
                    ModelDoc.ForceRebuild3(false);

                    //Saving as Save3 instead of Save2 Save2 doesn't actually reload external references and can cause corruption
                    //PopulateActiveConfigurationDisabledConfigs was causing issues before as it was looking for old references because configurations weren't reloading
                    //It uses ReferencedConfigurations to get the configuration so the value was not being refreshed
                    //Save3 is the new standard for Solidworks save as operations apparently so use this from now on.
                    bool saveResult = ModelDoc.Save3((int)swSaveAsOptions_e.swSaveAsOptions_SaveReferenced, ref errors, ref warnings);
                    // Non-zero error or warning counts are only logged here; the steps below run
                    // anyway.
                    if (!saveResult || errors != 0 || warnings != 0)
                    {
                        Logger.Error($"Issue saving solidworks document {this.LocalPath} \n SaveResult: {saveResult} \n Errors: {errors} \n warnings {warnings}");
                    }
                    ModelDoc.ClearSelection2(true);
                   
                    // After the save, the top-level document is rebuilt if one is known; otherwise
                    // the parent of the first instance is rebuilt.
                    if (ComponentRepo.BaseComponent != null) 
                    {
                        if (((SolidworksDocument)ComponentRepo.BaseComponent.Document).ModelDoc != null)
                            ((SolidworksDocument)ComponentRepo.BaseComponent.Document).ModelDoc.ForceRebuild3(false);
                    }
                    else if (ComponentInstances.First()?.Parent != null)
                    {
                        (((SolidworksDocument)ComponentInstances.First()?.Parent.Document).ModelDoc).ForceRebuild3(false);
                    }

                    // Only a drawing opened by this method is closed, so a drawing the user
                    // already had open stays open.
                    if (closeDrawingWhenFinished)
                    {
                        SaveAndCloseOpenDrawing(originalDrawingPath);
                    }

                    //Rename Drawing
                    var originalDrawingFolder = System.IO.Path.GetDirectoryName(originalModelPath);
                    // componentName still holds the old base name, so this is the path of the
                    // existing drawing; RenameDrawing reads the target name from
                    // DrawingDocumentPath, which now reflects the renamed model.
                    var newDrawingPath = System.IO.Path.Combine(originalDrawingFolder, componentName + ".SLDDRW");
                    this.RenameDrawing(newDrawingPath);

                    //Restore Original Active Document if it changed
                    if (SolidworksApp.ActiveDoc != null)
                    {
                        // When this model was the active one, its expected path is now newPath, so
                        // the comparison below does not mistake the rename for a change of active
                        // document.
                        if (isRenamingOpenActiveDoc)
                        {
                            originalPathName = newPath;
                        }

                        if (((IModelDoc2)SolidworksApp.ActiveDoc).GetPathName() != originalPathName)
                        {
                            errors = 0;
                            // Activation is by file name only and skips the rebuild; an error code
                            // and a null result are logged separately.
                            var doc = SolidworksApp.ActivateDoc3(System.IO.Path.GetFileName(originalPathName), true, (int)swRebuildOnActivation_e.swDontRebuildActiveDoc, ref errors);
                            if (errors != 0)
                            {
                                Logger.Error($"Error switching back to originally active document: {originalPathName} when renaming solidworks document. Errors: {errors}");
                            }
                            else if (doc == null)
                            {
                                Logger.Error($"Error switching back to originally active document: {originalPathName} when renaming solidworks document. ActivateDoc3 returned null. Errors: {errors}");
                            }

                        }
                    }



                }
                catch (IOException ex)
                {
                    Logger.Error($"IOException during SaveAs operation, Path: {newPath}, Message: {ex.Message} \n StackTrace: {ex.StackTrace}");
                    MessageBox.Show($"Unable to save the file to the new location: {newPath} \n Error: {ex.Message}", "Local Save Error");
                    return false;
                }
                catch (UnauthorizedAccessException ex)
                {
                    Logger.Error($"UnauthorizedAccessException during SaveAs operation, Path: {newPath}, Message: {ex.Message} \n StackTrace: {ex.StackTrace}");
                    MessageBox.Show($"Permission error while saving to the new location: {newPath} \n Error: {ex.Message}", "Local Save Error");
                    return false;
                }
                catch(Exception ex)
                {
                    Logger.Error($"Exception during SaveAs operation, Path: {newPath}, Message: {ex.Message} \n StackTrace: {ex.StackTrace}");
                    MessageBox.Show($"Unable to save the file to the new location: {newPath} \n Error: {ex.Message}", "Local Save Error");
                    return false;
                }
            }
            else
            {
                Logger.Error($"Save as Failed because modeldoc was null for new path {newPath}");
            }
            return false;
        }

        /// <summary>
        /// Checks the documents open in SOLIDWORKS for the drawing, 
        /// This works with files not opened via PLM tools too
        /// </summary>
        /// <param name="drawingPath"></param>
        /// <returns></returns>
        public bool IsDrawingOpen(string drawingPath)
        {
            // The extension is normalised first, then three spellings of it are checked, because
            // GetPathName may return any of them; e.g. C:\W\Part1.sldprt checks Part1.SLDDRW,
            // Part1.slddrw and Part1.Slddrw. The rest of the path must match exactly, case
            // included.
            drawingPath = System.IO.Path.ChangeExtension(drawingPath, ".SLDDRW"); //Make sure it's the standard drawing file extension
            var openDocs = ((object[])ComponentManager.SOLIDWORKS.GetDocuments()).Select(c => ((ModelDoc2)c).GetPathName());
            return openDocs.Contains(drawingPath) || openDocs.Contains(System.IO.Path.ChangeExtension(drawingPath, ".slddrw")) || openDocs.Contains(System.IO.Path.ChangeExtension(drawingPath, ".Slddrw"));
        }

        public void SaveAndCloseOpenDrawing(string drawingPath)
        {
            // The drawing is closed even when it cannot be found or the save fails; those cases
            // are only logged, so unsaved changes may be lost.
            var doc = ComponentManager.SOLIDWORKS.IGetOpenDocumentByName2(drawingPath);
            if (doc != null)
            {
                int errs = 0;
                int warns = 0;
                var result = doc.Save3((int)swSaveAsOptions_e.swSaveAsOptions_Silent, ref errs, ref warns);
                if (!result)
                {
                    Logger.Error($"Failed to save drawing file: {drawingPath} With these Errors: {errs} Warnings: {warns}");
                }
            }
            else
            {
                Logger.Warn($"Failed to get drawing document and could not save before closing: {drawingPath}");
            }

            ComponentManager.SOLIDWORKS.CloseDoc(drawingPath);
        }

        /// <summary>
        /// drawingPath is the existing drawing and the target is DrawingDocumentPath. An open
        /// drawing is saved and closed first so the file can be renamed, and reopened afterwards.
        /// Any exception is logged and shown in a message box, and nothing is rethrown.
        /// </summary>
        public void RenameDrawing(string drawingPath)
        {
            //We use sw operations instead of unload/rename  because unloading caused performance issues with project command and didn't work with light weight files
            //which was a pre-existing issue
            try
            {
                if (File.Exists(drawingPath))
                {
                    var isDrawingOpen = IsDrawingOpen(drawingPath);
                    if (isDrawingOpen)
                    {
                        SaveAndCloseOpenDrawing(drawingPath);
                    }
                    else
                    {
                        Logger.Info($"Drawing Is not open: {drawingPath}");
                    }
                    var newDrawingPath = this.DrawingDocumentPath;
                    // When the target already exists the method returns here, before the reopen
                    // step, so a drawing closed above stays closed.
                    if (File.Exists(newDrawingPath))
                    {
                        MessageBox.Show($"Drawing file {drawingPath} could not be renamed to: {newDrawingPath} A file with this name exists already.");
                        Logger.Error($"Drawing file {drawingPath} could not be renamed to: {newDrawingPath} A file with this name exists already.");
                        return;
                    }

                    try
                    {
                        // Under SOLIDWORKS PDM the rename is done through the vault so the server
                        // record follows; otherwise the file is renamed on disk, where RenameFile
                        // takes only the new file name, not a full path.
                        if (this.CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                        {
                            //Try renaming on the server first.
                            IEdmVault8 vault1 = (IEdmVault8)new EdmVault5Class();

                            // If not already logged in, the vault name is derived from the
                            // configured PDM base directory and an automatic login is made with
                            // the SOLIDWORKS window handle.
                            if (!vault1.IsLoggedIn)
                            {
                                // This gets the name of the current vault from the file
                                var basedirectory = this.PdmManager.CynoviaPdmConfig.CynoviaPdmBaseDirectory;
                                var vaultName = vault1.GetVaultNameFromPath(basedirectory);
                                // Now login
                                vault1.LoginAuto(vaultName, ComponentManager.SWXHandle);
                            }

                            IEdmFolder5 fld;
                            IEdmFile6 serverFile = (IEdmFile6)vault1.GetFileFromPath(drawingPath, out fld);
                            string newName = System.IO.Path.GetFileName(newDrawingPath);
                            serverFile.RenameEx(ComponentManager.SWXHandle, newName, 0);
                        }
                        else
                        {
                            var newName = Path.GetFileName(newDrawingPath);
                            FileSystem.RenameFile(drawingPath, newName);
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failed rename is only logged, so the reopen below still runs and picks
                        // whichever file exists.
                        Logger.Error($"Exception Renaming and Deleting file: {ex.Message} StackTrace: {ex.StackTrace}");
                    }
                    // The drawing is reopened at its new path, or at the old one when the rename
                    // failed.
                    if (isDrawingOpen)
                    {
                        OpenDrawing(File.Exists(newDrawingPath) ? newDrawingPath : drawingPath);
                    }
                }
                else
                {
                    Logger.Info($"No Drawing Found for path: {drawingPath} cannot rename drawing");
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show($"Exception trying to rename drawing: {drawingPath} \n Please check the log file for more information.", "Local Save Error");
                Logger.Error($"Exception trying to rename drawing: {drawingPath} \n Message: {ex.Message} \n StackTrace: {ex.StackTrace}");
            }

        }

        /// <summary>
        /// Opens the drawing silently and then activates the top-level component's document again
        /// by file name, so the drawing does not stay in front. ComponentRepo.BaseComponent must be
        /// set. An open failure is logged and null may be returned.
        /// </summary>
        public ModelDoc2 OpenDrawing(string drawingPath)
        {
            var originatingFileName = System.IO.Path.GetFileName(this.ComponentRepo.BaseComponent.Document.LocalPath);
            var openErrors = 0;
            var openWarnings = 0;
            var updatedModel = ComponentManager.SOLIDWORKS.OpenDoc6(drawingPath, (int)swDocumentTypes_e.swDocDRAWING, (int)swOpenDocOptions_e.swOpenDocOptions_Silent, null, ref openErrors, ref openWarnings);
            if (updatedModel == null || openErrors != 0)
            {
                Logger.Error($"Could not Reopen drawing Path: {drawingPath} Errors: {openErrors} Warnings: {openWarnings}");
            }
            int activateError = 0;
            ComponentManager.SOLIDWORKS.IActivateDoc3(originatingFileName, true, ref activateError);
            if (activateError != 0)
            {
                Logger.Error($"Activate Doc returned these errors: {activateError} for this file {originatingFileName}");
            }
            return updatedModel;
        }

        public override void SetFileToReadOnly()
        {
            try
            {
                // All exceptions from setting the read-only state are swallowed, unlike
                // RemoveReadOnly below, where they propagate to the caller.
                ModelDoc?.SetReadOnlyState(true);
            }
            catch
            {
            }
        }

        public override void RemoveReadOnly()
        {
            ModelDoc?.SetReadOnlyState(false);
        }

        /// <summary>
        /// Closes the document's window in SOLIDWORKS; a document that is not loaded is left alone.
        /// </summary>
        public void Close()
        {
            if (ModelDoc != null)
            {
                // The document is closed by its window title, not by its full path.
                SolidworksApp.CloseDoc(ModelDoc.GetTitle());
            }
        }

        
        /// <summary>
        /// Runs action up to maxRetries times, retrying only on COMException and waiting 500 ms
        /// times the attempt number between tries. With the default 10, that is 500, 1000 … 4500
        /// ms, 22.5 s in total, and the calling thread is blocked while it waits.
        /// </summary>
        private T ExecuteWithRetry<T>(Func<T> action, int maxRetries = 10)
        {
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                try
                {
                    return action();
                }
                catch (COMException ex)
                {
                    // On the last attempt the original COMException is rethrown instead of being
                    // wrapped; any other exception type leaves at once, on the first try.
                    if (attempt == maxRetries - 1) throw;
                    Logger.Warn($"COM operation failed, attempt {attempt + 1} of {maxRetries}: {ex.Message}");
                    // Wait before retry
                    System.Threading.Tasks.Task.Delay(500 * (attempt + 1)).Wait();
                }
            }
            // Reached only when maxRetries is zero or negative, because every other path returns
            // or throws inside the loop.
            throw new InvalidOperationException("Retry attempts exceeded");
        }
    }
}
