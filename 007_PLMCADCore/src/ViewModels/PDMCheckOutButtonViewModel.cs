/*
 * Implements the PDM check-out button. GetIsEnabled allows check-out only for checked, catalogued
 * PDM files that are currently checked in or read-only. ExecuteCommand first applies any pending
 * syncs, then checks out the selected configurations, refreshes PDM states and publishes
 * PDMStateChanged. After that it gets the latest data for the selection and clears all tree
 * checkboxes, all behind a progress modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using PLM_CAD.Core.ViewModels.Header.PDMButtons;
using PLM_CAD.Core.Views.EventModals;
using System.Windows;
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.ViewModels
{
    public class PDMCheckOutButtonViewModel : PdmButtonViewModel
    {
        public PDMCheckOutButtonViewModel(
            ICompanySettings companySettings,
            IComponentRepo componentRepo,
            IPdmManager pdmManager,
            IUser user,
            IEventAggregator eventAggregator,
            MainViewTabControlViewModel tabControl,
            IModalFactory modalFactory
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

        }

        /// <summary>
        /// Returns true only if every checked configuration passes each test. It must have a
        /// PdmFile and a non-empty Cpn, be CheckedIn or ReadOnly, and be a PDM file. An empty
        /// selection is false. For example, one CheckedIn item plus one Locked item gives false.
        /// </summary>
        protected override bool GetIsEnabled(IEnumerable<IConfiguration> checkedConfigs)
        {
            var any = checkedConfigs.Any() && checkedConfigs.All(d => d.Document.PdmFile != null) && checkedConfigs.All(d => !string.IsNullOrEmpty(d.Metadata.Cpn));
            if (!any)
            {
                return any;
            }

            return
                checkedConfigs.All(c => c.Document.PdmFile?.PdmState == ComponentPdmState.CheckedIn || c.Document.PdmFile?.PdmState == ComponentPdmState.ReadOnly)
                && !checkedConfigs.Any(c => !(c.Document.PdmFile.IsPdmFile));
        }

        /// <summary>
        /// As an async void override it is never awaited, so every failure is caught here and
        /// reported through the completion modal.
        /// </summary>
        protected async override void ExecuteCommand()
        {
            var progressForm = ModalFactory.ShowProgressModal("Checking out files...");
            try
            {
                progressForm.Show();
                var selectedDocuments = GetSelectedConfigurations();
                var PdmSync = await PdmManager.GetPendingSyncs();
                // Three paths. With files to download, open files are closed, files and metadata
                // are synced, check-out runs, and the files are reopened. With only metadata, it
                // is synced with an empty file list and no files are closed. Otherwise the
                // check-out runs alone.
                if (PdmSync.FilesToDownload.Any())
                {
                    var filesToReopen = ComponentRepo.CloseAllComponentsFiles();
                    await PdmManager.Sync(PdmSync.FilesToDownload, PdmSync.MetadataToUpdate);
                    await PdmManager.CheckOut(selectedDocuments, User);

                    await ComponentRepo.ReopenClosedComponents(filesToReopen);
                }
                else if (PdmSync.MetadataToUpdate.Any())
                {
                    await PdmManager.Sync(new List<SyncFiles>(), PdmSync.MetadataToUpdate);
                    await PdmManager.CheckOut(selectedDocuments, User);
                } else
                {
                    await PdmManager.CheckOut(selectedDocuments, User);
                }
                // States are refreshed and the change is published before Get Latest, so it runs
                // against the new checked-out states.
                ComponentRepo.UpdateDocumentPdmFileStates();   
                EventAggregator.GetEvent<PDMStateChanged>().Publish(new List<IConfiguration>());

                // Get Latest after Updating States
                await ComponentRepo.GetLatestFromCynovia(selectedDocuments);

                // Clear Checkbox after check out 
                ComponentRepo.BaseComponent.UncheckAllChildren();
                // Clearing the root row after its children leaves no checked components.
                ComponentRepo.BaseComponent.AssemblyRowData.IsChecked = false;

                progressForm.Close();
                ModalFactory.ShowProgressCompleteModal("Check Out completed");
            }
            catch (Exception e)
            {
                // Logs the stack trace and shows the exception message in the completion modal;
                // the finally block closes the progress modal again.
                Logger.Error("Exception During PDM One Check Out: " + e.Message + " StackTrace: " + e.StackTrace);
                progressForm.Close();
                ModalFactory.ShowProgressCompleteModal("Error during check out\n" + e.Message);
            }
            finally
            {
                progressForm.Close();
            }
        }
    }
}
