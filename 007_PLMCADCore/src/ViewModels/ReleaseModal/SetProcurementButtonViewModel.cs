/*
 * Header button in the release modal that opens the set-procurement modal for the checked grid
 * items through the modal factory. It is enabled whenever UpdateIsEnabled runs. Its main icon
 * comes from the release images, while the disabled and hover icons reuse the settings-line
 * images.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class SetProcurementButtonViewModel : ReleaseHeaderButtonViewModel
    {
        public SetProcurementButtonViewModel(ReleaseGridViewModel releaseGridViewModel, ICynoviaGraphQlClient graphQlClient, IModalFactory modalFactory, ICompanySettings companySettings) : base(releaseGridViewModel, graphQlClient, modalFactory, companySettings) { }

        public override string Title => "Set Procurement";

        public override string IconLocation => $"/PLM-CAD.Core;component/Images/ReleaseImages/a-icon-procurement@3x.png";
        public override string DisabledIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-inactive@3x.png";
        public override string HoverIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-green@3x.png";

        public override void UpdateIsEnabled()
        {
            IsEnabled = true;
        }

        /// <summary>
        /// This runs synchronously with no await, so the task completes once the factory call
        /// returns.
        /// </summary>
        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            ModalFactory.ShowSetProcurementModal(checkedItems);
        }
    }
}
