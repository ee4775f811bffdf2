    namespace PLM_CAD.Core.Factories
    {
        using System.Collections.Generic;
        using System.Threading.Tasks;
        using PLM_CAD.Core.Models;
        using PLM_CAD.Core.Models.Components;
        using PLM_CAD.Core.ViewModels.ManagePartsModal;
        using PLM_CAD.Core.Views.EventModals;

        /// <summary>
        /// For interfacing with opening modal windows.
        /// </summary>
        public interface IModalFactory
        {
            /// <summary>
            /// Open component mgmt modal.
            /// </summary>
            /// <param name="components">The components.</param>
            void ShowComponentManagementModal(IEnumerable<IConfiguration> components);

            /// <summary>
            /// Opens the set category modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            void ShowSetCategoryModal(IEnumerable<IComponentGridItemViewModel> checkedItems);

            /// <summary>
            /// Opens the CybeLia CPN modal.
            /// </summary>
            /// <param name="components">The components selected via Solidworks.</param>
            void ShowSpaceXCPNModal(IEnumerable<IComponentGridItemViewModel> components);

            /// <summary>
            /// Opens the CybeLia CPN modal.
            /// </summary>
            /// <param name="components">The components selected via Solidworks.</param>
            void ShowVariantsSpaceXCPNModal(IEnumerable<IComponentGridItemViewModel> components);

            /// <summary>
            /// Opens the update status modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            Task ShowUpdateStatusModal(IEnumerable<IComponentGridItemViewModel> checkedItems);

            /// <summary>
            /// Open release the update status modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            Task ShowReleaseUpdateStatusModal(IEnumerable<IComponentGridItemViewModel> checkedItems);

            /// <summary>
            /// Opens the unlink modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            void ShowUnlinkModal(IEnumerable<IComponentGridItemViewModel> checkedItems);

            /// <summary>
            /// Opens the Get Latest modal.
            /// </summary>
            /// <param name="components">The components.</param>
            void ShowGetLatestModal(IEnumerable<IComponentGridItemViewModel> components);

            /// <summary>
            /// Opens the link modal.
            /// </summary>
            /// <param name="components">The components selected via Solidworks.</param>
            void ShowLinkModal(IConfiguration components);

            /// <summary>
            /// Opens the release modal.
            /// </summary>
            /// <param name="components">The components selected via Solidworks.</param>
            void ShowReleaseModal(IEnumerable<IConfiguration> components);

            /// <summary>
            /// Open variants modal.
            /// </summary>
            /// <param name="documents">Checked items.</param>
            void ShowVariantsModal(IEnumerable<IDocument> documents);

            /// <summary>
            /// Opens the Pdm Sync modal.
            /// </summary>
            /// <param name="message">Message to display on the modal.</param>
            bool ShowPdmSyncModal(string message);

            /// <summary>
            /// Opens the Progress modal.
            /// </summary>
            /// <param name="message">Message to display on the modal.</param>
            ProgressModal ShowProgressModal(string message);

            /// <summary>
            /// Opens the Completed modal.
            /// </summary>
            /// <param name="message">Message to display on the modal.</param>
            void ShowProgressCompleteModal(string message);

            /// <summary>
            /// Opens update revision modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            void ShowUpdateRevisionModal(IEnumerable<IComponentGridItemViewModel> checkedItems);

            /// <summary>
            /// Opens set workflow modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            void ShowSetWorkflowModal(IEnumerable<IComponentGridItemViewModel> checkedItems);

            /// <summary>
            /// Opens set procurement modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            void ShowSetProcurementModal(IEnumerable<IComponentGridItemViewModel> checkedItems);

            /// <summary>
            /// Opens set get latest modal.
            /// </summary>
            /// <param name="checkedItems">Checked items.</param>
            void ShowReleaseGetLatestModal(IEnumerable<IComponentGridItemViewModel> checkedItems);
        }
    }
