/*
 * Implements the PDM sync button, which is always enabled. After the user confirms, it downloads
 * pending files and applies pending metadata updates behind a progress modal. Component files are
 * closed around file downloads and reopened after them. PDM file states are then refreshed and the
 * result is shown in a completion modal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using PLM_CAD.Core.ViewModels.Header.PDMButtons;
using PLM_CAD.Core.Views.EventModals;
using GraphQLCodeGen.Types;

namespace PLM_CAD.Core.ViewModels
{
    public class PDMSyncButtonViewModel : PdmButtonViewModel
    {
        public PDMSyncButtonViewModel(
            ICompanySettings companySettings,
            IComponentRepo componentRepo,
            IPdmManager pdmManager,
            IUser user,
            IEventAggregator eventAggregator,
            MainViewTabControlViewModel tabControl,
            IModalFactory modalFactory) : base(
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
        /// The selection is ignored; sync is available whether or not anything is checked.
        /// </summary>
        protected override bool GetIsEnabled(IEnumerable<IConfiguration> checkedDocs)
        {
            return true;
        }

        protected async override void ExecuteCommand()
        {
            // Declining the confirmation leaves the method without showing a progress modal or
            // making any changes.
            var result = ModalFactory.ShowPdmSyncModal("Sync will download the latest files from cloud to your computer.\nAny unsaved work will be closed.\n\nContinue with sync?");
            if (result)
            {
                var progressForm = ModalFactory.ShowProgressModal("Syncing files...");
                try
                {
                    progressForm.Show();
                    var PdmSync = await PdmManager.GetPendingSyncs();
                    // Files are closed only when something must be downloaded. Metadata-only
                    // updates are applied while files stay open.
                    if (PdmSync.FilesToDownload.Any())
                    {
                        var filesToReopen = ComponentRepo.CloseAllComponentsFiles();
                        await PdmManager.Sync(PdmSync.FilesToDownload, PdmSync.MetadataToUpdate);
                        await ComponentRepo.ReopenClosedComponents(filesToReopen);
                    }
                    if (PdmSync.MetadataToUpdate.Any())
                    {
                        await PdmManager.Sync(Enumerable.Empty<SyncFiles>(), PdmSync.MetadataToUpdate);
                    }
                    ComponentRepo.UpdateDocumentPdmFileStates();
                    progressForm.Close();
                    ModalFactory.ShowProgressCompleteModal("Sync completed");
                    // The return inside try still runs the finally block, so the progress modal is
                    // closed on both the success and error paths.
                    return;
                }
                catch (Exception e)
                {
                    Logger.Error("Exception During PDM One Sync: " + e.Message + " StackTrace: " + e.StackTrace);
                    progressForm.Close();
                    ModalFactory.ShowProgressCompleteModal("Error during sync\n" + e.Message);
                    return;
                }
                finally
                {
                    progressForm.Close();
                }
            }
        }
    }
}
