/*
 * Header button in the release modal that hands the checked grid items to the modal factory to
 * show the set-workflow modal. UpdateIsEnabled always enables it. The disabled and hover states
 * reuse the settings-line icons from the manage modal images.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class SetWorkflowButtonViewModel : ReleaseHeaderButtonViewModel
    {
        public SetWorkflowButtonViewModel(ReleaseGridViewModel releaseGridViewModel, ICynoviaGraphQlClient graphQlClient, IModalFactory modalFactory, ICompanySettings companySettings) : base(releaseGridViewModel, graphQlClient, modalFactory, companySettings) { }

        public override string Title => "Set Workflow";

        public override string IconLocation => $"/PLM-CAD.Core;component/Images/ReleaseImages/a-icons-workflow-state@3x.png";
        public override string DisabledIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-inactive@3x.png";
        public override string HoverIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-green@3x.png";

        public override void UpdateIsEnabled()
        {
            IsEnabled = true;
        }

        /// <summary>
        /// No await runs, so the task is complete as soon as ShowSetWorkflowModal returns.
        /// </summary>
        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            ModalFactory.ShowSetWorkflowModal(checkedItems);
        }
    }
}
