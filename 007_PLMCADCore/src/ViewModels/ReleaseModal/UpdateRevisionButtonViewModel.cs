/*
 * Header button in the release modal that opens the update-revision modal for the checked grid
 * items. It re-runs UpdateIsEnabled whenever the release grid raises ComponentCategoryChanged.
 * That method always sets IsEnabled to true, so a category change leaves the button enabled.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class UpdateRevisionButtonViewModel : ReleaseHeaderButtonViewModel
    {
        public UpdateRevisionButtonViewModel(ReleaseGridViewModel releaseGridViewModel, ICynoviaGraphQlClient graphQlClient, IModalFactory modalFactory, ICompanySettings companySettings) : base(releaseGridViewModel, graphQlClient, modalFactory, companySettings)
        {
            // Subscribing here means enabling is re-evaluated on every category change after
            // construction.
            releaseGridViewModel.ComponentCategoryChanged += (sender, args) => { UpdateIsEnabled(); };
        }

        public override string Title => "Update Revision";

        public override string IconLocation => $"/PLM-CAD.Core;component/Images/ReleaseImages/a-icon-revision-line@3x.png";
        public override string DisabledIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-inactive@3x.png";
        public override string HoverIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-green@3x.png";

        public override void UpdateIsEnabled()
        {
            IsEnabled = true;
        }

        /// <summary>
        /// This is synchronous despite being async, and it returns after the factory call.
        /// </summary>
        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            ModalFactory.ShowUpdateRevisionModal(checkedItems);
        }
    }
}
