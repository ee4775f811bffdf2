/*
 * Header button for the release grid that opens the release get-latest modal for all checked
 * items. UpdateIsEnabled clears and rebuilds DisabledReasons. When every checked item is uploaded
 * it applies PDM read-only checks, then enables the button when at least one item is checked and
 * each has a CPN and writable metadata. On failure it records each unmet condition, listing the
 * offending items, for the tooltip.
 */
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using PLM_CAD.Core.ViewModels.ReleaseModal;
using Cynovia.GraphQl.Client;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class ReleaseGetLatestButtonViewModel : ReleaseHeaderButtonViewModel
    {
        public ReleaseGetLatestButtonViewModel(ICynoviaGraphQlClient graphQlClient, IModalFactory modalFactory, IReleaseGridViewModel releaseGrid, ICompanySettings companySettings)
            : base(releaseGrid, graphQlClient, modalFactory, companySettings)
        {
            //Each time the category changes we need to see if this button is enabled.
            releaseGrid.ComponentCategoryChanged += (sender, args) => UpdateIsEnabled();
        }

        public override string Title => "Get Latest";

        public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-enabled@3x.png";

        public override string DisabledIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-disabled@3x.png";

        public override string HoverIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-hover@3x.png";

        public override void UpdateIsEnabled()
        {
            //reset any data we put on the tool-tip here
            DisabledReasons.Clear();


            //Check if all selected parts are uploaded to Cynovia
            var allUploaded = ReleaseGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null);
            // An empty selection also passes All here, and the Any in the read-only check then
            // returns false.
            if (allUploaded)
            {
                if (CompanySettings.IsCynoviaOwnedPdm)
                {
                    //if any parts are lock or read only 
                    var lockedOrReadOnlyPart = ReleaseGridViewModel.CheckedItems.Any(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly);
                    if (lockedOrReadOnlyPart)
                    {
                        IsEnabled = false;
                        var tooltipString = "The selected items are marked as Read Only.";
                        string toolTipMessage = GetToolTipMessage(tooltipString, ReleaseGridViewModel.CheckedItems.Where(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly).ToList());
                        DisabledReasons.Add(toolTipMessage);
                        return;
                    }
                }

                if (CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
                {
                    // The check is started without being awaited, and the synchronous rule below
                    // still sets IsEnabled straight away.
                    _ = Task.Run(() => ReleaseGridViewModel.SolidworksPDMCheckIsEnabledAsync(this));
                }
            }

            // Unlike linking, every item must already have a CPN. Three checked items with CPNs
            // and writable metadata enable the button, while one item missing a CPN disables it.
            IsEnabled = ReleaseGridViewModel.CheckedItems.Any()
                        && ReleaseGridViewModel.CheckedItems.All(ci => !string.IsNullOrEmpty(ci.Cpn) && !ci.Config.Metadata.IsReadOnly);

            // With two items, one lacking a CPN and the other read-only, both the CPN reason and
            // the read-only reason are added.
            if (!IsEnabled)
            {
                if (!ReleaseGridViewModel.CheckedItems.Any())
                    DisabledReasons.Add("No items selected.");
                if (!ReleaseGridViewModel.CheckedItems.All(ci => !string.IsNullOrEmpty(ci.Cpn)))
                {
                    var tooltipString = "The selected items do not have a CPN: ";
                    // Only the items with an empty CPN are passed, so the tooltip names just
                    // those.
                    List<IComponentGridItemViewModel> settedItems = ReleaseGridViewModel.CheckedItems.ToList().Where(ci => string.IsNullOrEmpty(ci.Cpn)).ToList();
                    string toolTipMessage = GetToolTipMessage(tooltipString, settedItems);
                    DisabledReasons.Add(toolTipMessage);
                }
                if (!ReleaseGridViewModel.CheckedItems.All(ci => !ci.Config.Metadata.IsReadOnly))
                {
                    var tooltipString = "The selected items are marked as Read Only.";
                    string toolTipMessage = GetToolTipMessage(tooltipString, ReleaseGridViewModel.CheckedItems.ToList().Where(ci => ci.Config.Metadata.IsReadOnly).ToList());
                    DisabledReasons.Add(toolTipMessage);
                }
            }
        }

        public override Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {

            //Open the release and get latest modal.
            ModalFactory.ShowReleaseGetLatestModal(checkedItems);
            return Task.CompletedTask;
        }
    }
}
