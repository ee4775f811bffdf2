/*
 * Settings button for the release modal header. It supplies a title and pack-URI icon paths from
 * the PLM-CAD.Core assembly, but it stays disabled and does nothing. UpdateIsEnabled always clears
 * IsEnabled, and DoAction returns without touching the checked items.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class ReleaseSettingsButtonViewModel : ReleaseHeaderButtonViewModel
    {
        public ReleaseSettingsButtonViewModel(ReleaseGridViewModel releaseGridViewModel, ICynoviaGraphQlClient graphQlClient, IModalFactory modalFactory, ICompanySettings companySettings) : base(releaseGridViewModel, graphQlClient, modalFactory, companySettings) { }

        public override string Title => "Settings";

        public override string IconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-active@3x.png";
        public override string DisabledIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-inactive@3x.png";
        public override string HoverIconLocation => $"/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-green@3x.png";

        /// <summary>
        /// Grid state is ignored, so the button is disabled every time this runs.
        /// </summary>
        public override void UpdateIsEnabled()
        {
            IsEnabled = false;
        }

        /// <summary>
        /// Nothing is awaited, so the returned task is already complete and the checked items are
        /// unused.
        /// </summary>
        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            return;
        }
    }
}
