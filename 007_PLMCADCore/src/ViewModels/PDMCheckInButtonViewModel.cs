/*
 * Implements the PDM check-in button. GetIsEnabled decides from the checked configurations whether
 * check-in is allowed. ExecuteCommand runs the whole check-in behind a progress modal. That run
 * has several steps in order: it validates every selected document and writes its metadata to
 * file, compares components with the server, and pulls the latest data for stale ones. It then
 * optionally saves through the release manager, closes open CAD files, checks in, applies pending
 * syncs, and reopens the files. Finally it refreshes PDM states, publishes PDMStateChanged and
 * clears all tree checkboxes. Selection, repository, PDM manager, user and modal access come from
 * the inherited PdmButtonViewModel members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NLog;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using PLM_CAD.Core.ViewModels.Header.PDMButtons;
using Path = System.IO.Path;
using System.Threading.Tasks;
using PLM_CAD.Core.Views.EventModals;
using GraphQLCodeGen.Types;
using Logger = NLog.Logger;

namespace PLM_CAD.Core.ViewModels
{
    public class PDMCheckInButtonViewModel : PdmButtonViewModel
    {
        public Logger Logger { get; }
        public IReleaseManager ReleaseManager { get; }
        public IApplicationSettings ApplicationSettings { get; }

        public PDMCheckInButtonViewModel(
            ICompanySettings companySettings,
            IComponentRepo componentRepo,
            IPdmManager pdmManager,
            IUser user,
            IEventAggregator eventAggregator,
            MainViewTabControlViewModel tabControl,
            IModalFactory modalFactory,
            IReleaseManager releaseManager,
            IApplicationSettings applicationSettings
            ) : base(
                companySettings,
                componentRepo,
                pdmManager,
                user,
                eventAggregator,
                tabControl,
                modalFactory
                )
        {
            Logger = LogManager.GetCurrentClassLogger();
            ReleaseManager = releaseManager;
            ApplicationSettings = applicationSettings;
        }

        /// <summary>
        /// Returns true only when at least one configuration is checked and every one of them
        /// passes all five checks. The file must have a PdmFile, a metadata ID, and be a real PDM
        /// file. It must not be ReadOnly or CheckedIn. It may be Locked only if the user is a PDM
        /// admin. For example, two checked items where one is Locked for a non-admin gives false.
        /// </summary>
        protected override bool GetIsEnabled(IEnumerable<IConfiguration> checkedDocs)
        {
            var any = checkedDocs.Any();

            // An empty selection returns false here, before the loop.
            if (!any)
            {
                return any;
            }

            foreach (var document in checkedDocs)
            {
                // Checked before IsPdmFile is read below, since that later check dereferences
                // PdmFile without a null guard.
                if (document.Document.PdmFile == null)
                {
                    return false;
                }

                if (document.Metadata?.ID == null)
                {
                    return false;
                }

                if (!document.Document.PdmFile.IsPdmFile)
                {
                    return false;
                }

                if (document.Document.PdmFile?.PdmState == ComponentPdmState.ReadOnly || document.Document.PdmFile?.PdmState == ComponentPdmState.CheckedIn)
                {
                    return false;
                }

                // Locked files are still allowed for PDM admins, so an admin can check in over a
                // lock.
                if (document.Document.PdmFile?.PdmState == ComponentPdmState.Locked && !document.Document.PdmFile.IsPdmAdmin)
                {
                    return false;
                }
            }

            return any;
        }

        /// <summary>
        /// As an async void override, the caller cannot await it. Every failure is therefore caught
        /// inside and shown in a modal rather than propagated.
        /// </summary>
        protected async override void ExecuteCommand()
        {
            // Created before the try block so the catch and finally blocks can always close it.
            var progressForm = ModalFactory.ShowProgressModal("Checking in files...");
            try
            {
                Logger.Info("Starting PDM check-in process");
                progressForm.Show();
                var selectedConfigurations = GetSelectedConfigurations();

                Logger.Info($"Processing {selectedConfigurations.Count()} documents for check-in");

                // Validation runs over all documents before any metadata is written, so one bad
                // document aborts the whole check-in with nothing written yet.
                foreach (var config in selectedConfigurations)
                {
                    // Throws when the document cannot load its configurations; the outer catch
                    // turns this into the error modal.
                    if (!config.Document.GetAllConfigurations())
                    {
                        throw new InvalidOperationException($"Failed to load configurations for document {config.Document.LocalPath}");
                    }
                    // Passes if at least one configuration has a non-blank metadata ID. A document
                    // with zero configurations makes All return true, so it also throws.
                    if (config.Document.Configurations.All(c => string.IsNullOrWhiteSpace(c.Metadata?.ID)))
                    {
                        throw new InvalidOperationException($"Invalid configuration IDs for document {config.Document.LocalPath}");
                    }
                }
                foreach (var config in selectedConfigurations)
                {
                    try
                    {
                        // The true argument is passed straight to WriteToFile. On failure the
                        // error is logged and rethrown, which stops the check-in. Documents
                        // earlier in the loop have already been written by then.
                        config.Metadata.WriteToFile(true);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Error writing metadata for document: {config.Metadata?.ID}, Error: {ex.Message}");
                        throw;
                    }
                }
                // Item1 holds the stale components; a null result or an empty list skips the
                // update step.
                var checkedDocsOutOfDate = await ComponentRepo.CheckTheseComponentsUpToDate(selectedConfigurations);
                //checkout from cynovia to make cynovia the source of truth if metadata doesn't match cynovia
                if (checkedDocsOutOfDate != null && checkedDocsOutOfDate.Item1.Count > 0)
                {
                    string box = "Cynovia is the source of truth for component data.\n\nComponents are not up to date with Cynovia.\nGet Latest will be automatically performed to update the following components. If modications are required please check the file out and apply the modifications.\n";
                    int count = 0;
                    foreach (var component in checkedDocsOutOfDate.Item1)
                    {
                        box = box + "\nName: " + component.Metadata.Name + " CPN: " + component.Metadata.Cpn;
                        // The list stops after 17 names; example: with 20 stale components the
                        // message adds "and 3 more components...".
                        if (count > 15)
                        {
                            box += string.Format("\n\n and {0} more components...", (checkedDocsOutOfDate.Item1.Count - count - 1));
                            break;
                        }
                        count++;
                    }
                    // The message box only informs: there is no cancel, and Get Latest always runs
                    // afterwards for every stale component, not just the ones listed.
                    MessageBox.Show(box, "Components are not up to date with Cynovia.");

                    progressForm.Close();
                    // A fresh progress modal replaces the closed one for the Get Latest and the
                    // rest of the run.
                    progressForm = ModalFactory.ShowProgressModal("Checking in files...");
                    progressForm.Show();
                    await ComponentRepo.GetLatestFromCynovia(checkedDocsOutOfDate.Item1);
                }

                // If settings check save before the checkin
                if (ApplicationSettings.IsSaveOnPDMOneCheckInEnabled)
                {
                    // Save errors are handled inside SaveDocumentsBeforeCheckin and never
                    // rethrown, so a failed save shows its own message box and the check-in still
                    // continues.
                    await SaveDocumentsBeforeCheckin(selectedConfigurations);
                }

                // Pending syncs are read before files are closed; they are applied only after the
                // check-in succeeds.
                var PdmSync = await PdmManager.GetPendingSyncs();
                Logger.Info($"Found {PdmSync.FilesToDownload.Count()} files to download and {PdmSync.MetadataToUpdate.Count()} metadata updates");
                
                
                // Close All Files
                var filesToReopen = new CloseDocumentItems();    
                // filesToReopen starts as a freshly constructed instance, so the finally block has
                // an object to inspect even if CloseAllComponentsFiles throws.
                try
                {
                    filesToReopen = ComponentRepo.CloseAllComponentsFiles();

                    // Check-in runs while every component file is closed. Sync is called only when
                    // there is at least one file to download or one metadata update.
                    await PdmManager.CheckIn(selectedConfigurations, User);

                    if (PdmSync.FilesToDownload.Any() || PdmSync.MetadataToUpdate.Any())
                    {
                        await PdmManager.Sync(PdmSync.FilesToDownload, PdmSync.MetadataToUpdate);
                    }
                }
                finally
                {
                    // Reopen failures are only logged. They neither fail a successful check-in nor
                    // replace an exception already thrown by the check-in or sync.
                    try 
                    {
                        if (filesToReopen.ActiveDocumentPath != null || filesToReopen.OtherDocumentPaths.Any()) 
                        {
                            Logger.Info("Attempting to reopen files");
                            await ComponentRepo.ReopenClosedComponents(filesToReopen);
                        }
                    }
                    catch (Exception ex) 
                    {
                        Logger.Error($"Error reopening files: {ex.Message}");
                    }
                }

                // States are refreshed after files are reopened. PDMStateChanged is published with
                // an empty list, so subscribers get the notification but no specific
                // configurations.
                ComponentRepo.UpdateDocumentPdmFileStates();
                EventAggregator.GetEvent<PDMStateChanged>().Publish(new List<IConfiguration>());

                // Clear Checkbox after check in 
                ComponentRepo.BaseComponent.UncheckAllChildren();
                // Children are unchecked first, then the root row, which clears the whole
                // selection and with it the select-all count.
                ComponentRepo.BaseComponent.AssemblyRowData.IsChecked = false;

                progressForm.Close();
                Logger.Info("Check-in process completed successfully");
                // The completion modal appears only when every step above finished without
                // throwing.
                ModalFactory.ShowProgressCompleteModal("Check In completed");
            }
            catch (Exception e)
            {
                // Any exception from validation, metadata writing, update checks, check-in or sync
                // ends here. It logs the stack trace and shows the message in the completion
                // modal.
                Logger.Error($"Error during check-in process: {e.Message}\nStack trace: {e.StackTrace}");
                progressForm.Close();
                ModalFactory.ShowProgressCompleteModal("Error during check in\n" + e.Message);
            }
            finally
            {
                progressForm.Close();
            }
        }

        /// <summary>
        /// Builds one SaveInput from application and company settings at the Release export level.
        /// The input carries one DocumentReleaseInfo per document, each holding the document's
        /// current metadata status and revision. Neither a reported failure nor an exception is
        /// rethrown. Both are logged and shown in an error message box, and control returns to the
        /// caller as if the save had finished.
        /// </summary>
        protected async Task SaveDocumentsBeforeCheckin(IEnumerable<IConfiguration> documents)
        {
            try
            {
                Logger.Info($"Saving {documents.Count()} items.");
                var response = await ReleaseManager.Save(new SaveInput()
                {
                    Vendor = ApplicationSettings.CADProgram,              
                    ShouldIncludeProductionFiles = CompanySettings.ShouldCreateDocumentsOnCheckin,
                    ShouldIncludeSourceFiles = CompanySettings.ShouldUploadSourceFilesOnCheckin,
                    FileExportLevel = FileExportLevel.Release,
                    FileExportTypes = CompanySettings.ReleaseFileTypes.ToList(),
                    DocumentRevisions = documents.Select(doc => new DocumentReleaseInfo()
                    {
                        Config = doc,
                        Status = doc.Metadata.Status,
                        Revision = doc.Metadata.Revision,
                    }
                    )
                });
                
                // A null or empty FailureMessage counts as success; only a non-empty string is
                // reported.
                if(response.FailureMessage is string error && !string.IsNullOrEmpty(error))
                {
                    Logger.Error($"Error saving before checkin: {error}");
                    MessageBox.Show(response.FailureMessage, "Error Saving Documents Before Check In", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception During SaveDocumentsBeforeCheckin: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                MessageBox.Show("An error occurred while saving before checkin. Error Log: " + ex.Message, "Error Saving Documents Before Check In", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
