/*
 * Decides whether the release grid's Update Status button can be pressed, gathers tooltip reasons
 * when it cannot, and opens the status-update modal for the checked rows. The constructor re-runs
 * the check on every category change. UpdateIsEnabled rebuilds DisabledReasons each time. It
 * applies PDM-state rules when every checked row has a PDM file, then metadata rules on CPN, ID
 * and the read-only flag.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using PLM_CAD.Core.ViewModels.ReleaseModal;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class ReleaseUpdateStatusButtonViewModel : ReleaseHeaderButtonViewModel
    {
        public ReleaseUpdateStatusButtonViewModel(ICynoviaGraphQlClient graphQlClient, 
            IModalFactory modalFactory, 
            IReleaseGridViewModel releaseGrid, 
            ICompanySettings companySettings) : base(releaseGrid, graphQlClient, modalFactory, companySettings)
        {
            // Re-evaluates whenever the grid reports a category change, so the button state and
            // reasons follow the current selection.
            releaseGrid.ComponentCategoryChanged += (sender, args) => UpdateIsEnabled();
        }

        public override string Title => "Update Status";

        public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-update-status-active@3x.png";

        public override string DisabledIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-update-status-inactive@3x.png";

        public override string HoverIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-update-status-green@3x.png";

        public override void UpdateIsEnabled()
        {
            // Reasons are rebuilt on every evaluation, so messages from an earlier selection do
            // not linger.
            DisabledReasons.Clear();

            // All returns true for an empty selection, so this block also runs when nothing is
            // checked.
            if (ReleaseGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
            {
                if (CompanySettings.IsCynoviaOwnedPdm)
                {
                    // When IsCynoviaOwnedPdm is set, any checked row with a ReadOnly PDM file
                    // disables the button with one reason naming those rows. The return skips the
                    // metadata checks below.
                    if (ReleaseGridViewModel.CheckedItems.FirstOrDefault(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly) != null)
                    {
                        IsEnabled = false;

                        const string toolTipString = "The selected items are marked as Read Only: ";
                        var readOnlyComps = ReleaseGridViewModel.CheckedItems
                            .Where(ci => ci.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly);
                        var toolTipMessage = GetToolTipMessage(toolTipString, readOnlyComps.ToList());
                        DisabledReasons.Add(toolTipMessage);

                        return;
                    }
                }
                if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                {
                    // The SOLIDWORKS PDM check starts on a background task and is not awaited, so
                    // the metadata evaluation below still runs and sets IsEnabled straight away.
                    // The grid method receives this button as its argument.
                    Task.Run(() =>
                    {
                        ReleaseGridViewModel.SolidworksPDMCheckIsEnabledAsync(this);
                    });
                }
            }

            // Enabled only when at least one row is checked and every row has a non-empty CPN and
            // ID and is not read-only in its metadata.
            IsEnabled = ReleaseGridViewModel.CheckedItems.Any() &&
                ReleaseGridViewModel.CheckedItems.All(
                    item => !string.IsNullOrEmpty(item.Config.Metadata.Cpn)
                && !string.IsNullOrEmpty(item.Config.Metadata.ID)
                && !item.Config.Metadata.IsReadOnly
                );

            // Each failing rule adds its own reason, so several can accumulate. For example, three
            // rows where one lacks a CPN and another is read-only give two reasons, each naming
            // only its offending rows.
            if (!IsEnabled)
            {
                if (!ReleaseGridViewModel.CheckedItems.Any())
                {
                    DisabledReasons.Add("No items selected");
                }
                if (!ReleaseGridViewModel.CheckedItems.All(item => !string.IsNullOrEmpty(item.Config.Metadata.Cpn)))
                {
                    const string cpnToolTipString = "The selected items do not have a CPN";
                    var itemsWithoutCPN = ReleaseGridViewModel.CheckedItems.Where(item => string.IsNullOrEmpty(item.Config.Metadata.Cpn)).ToList();
                    var ToolTipMessage = GetToolTipMessage(cpnToolTipString, itemsWithoutCPN);
                    DisabledReasons.Add(ToolTipMessage);
                }
                if (!ReleaseGridViewModel.CheckedItems.All(item => !string.IsNullOrEmpty(item.Config.Metadata.ID)))
                {
                    const string idToolTipString = "The selected items do not have an ID";
                    var itemsWithoutID = ReleaseGridViewModel.CheckedItems.Where(item => string.IsNullOrEmpty(item.Config.Metadata.ID)).ToList();
                    var IDToolTipMessage = GetToolTipMessage(idToolTipString, itemsWithoutID);
                    DisabledReasons.Add(IDToolTipMessage);
                }
                if (!ReleaseGridViewModel.CheckedItems.All(item => !item.Config.Metadata.IsReadOnly))
                {
                    const string readOnlyToolTipString = "The selected items are marked as Read Only";
                    var readOnlyItems = ReleaseGridViewModel.CheckedItems.Where(item => item.Config.Metadata.IsReadOnly).ToList();
                    var readOnlyToolTipMessage = GetToolTipMessage(readOnlyToolTipString, readOnlyItems);
                    DisabledReasons.Add(readOnlyToolTipMessage);
                }
            }
        }

        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            await ModalFactory.ShowReleaseUpdateStatusModal(checkedItems);
        }
    }
}
