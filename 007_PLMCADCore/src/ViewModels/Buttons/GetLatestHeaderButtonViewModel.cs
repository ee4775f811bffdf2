/*
 * Decides when the "Get Latest" header button of the manage-parts grid may be used and, when
 * clicked, opens the get-latest modal for the checked items. The constructor subscribes to the
 * grid's ComponentCategoryChanged event so that every category change re-runs UpdateIsEnabled.
 * UpdateIsEnabled rebuilds IsEnabled and DisabledReasons from the grid's CheckedItems. Each reason
 * text comes from GetToolTipMessage, which pairs a prefix with the offending items.
 */
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.CynoviaPdm;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class GetLatestHeaderButtonViewModel : HeaderButtonViewModel
    {
        public GetLatestHeaderButtonViewModel(IUnityContainer container, IManagePartsGridViewModel managePartsGrid) : base(container, managePartsGrid)
        {
            // No initial evaluation happens in this constructor, so the button state is first
            // computed when the grid raises this event.
            managePartsGrid.ComponentCategoryChanged += (sender, args) =>
            {
                UpdateIsEnabled();
            };
        }

        public override string Title => "Get Latest";

        public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-enabled@3x.png";

        public override string DisabledIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-disabled@3x.png";

        public override string HoverIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-download-line-hover@3x.png";

        public override bool IsVisible => true;

        public override void UpdateIsEnabled()
        {
            // Cleared first so reasons from an earlier evaluation don't linger, because every
            // branch below only adds to the list.
            DisabledReasons.Clear();

            // The PDM checks run only when every checked item has a PdmFile, since the lambdas
            // inside dereference PdmFile. With no checked items, All returns true, so this block
            // is also entered for an empty selection.
            if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
            {
                if (CompanySettings.IsCynoviaOwnedPdm)
                {
                    // Any checked item in the ReadOnly PDM state disables the button and returns
                    // early, so the CPN and metadata reasons below are not added.
                    if (ManagePartsGridViewModel.CheckedItems.FirstOrDefault(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly) != null)
                    {
                        IsEnabled = false;
                        string prefixText = "The selected items are marked as Read Only.";
                        string readOnlyItemsToolTip = GetToolTipMessage(prefixText, ManagePartsGridViewModel.CheckedItems.Where(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly).ToList());

                        DisabledReasons.Add(readOnlyItemsToolTip);
                        return;
                    }
                }

                if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                {
                    // Started on the thread pool and not awaited, with this button passed to the
                    // grid's check; the method carries on and sets IsEnabled below without waiting
                    // for it.
                    Task.Run(() => { ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this); });
                }
            }

            // For example, with two checked items where one has an empty Cpn, this is false and
            // the CPN reason below lists just that item.
            IsEnabled = ManagePartsGridViewModel.CheckedItems.Any() && ManagePartsGridViewModel.CheckedItems.All(ci => !string.IsNullOrEmpty(ci.Cpn) && !ci.Config.Metadata.IsReadOnly);

            // Each failing condition adds its own reason, so several reasons can appear together.
            if (!IsEnabled)
            {
                if (!ManagePartsGridViewModel.CheckedItems.Any())
                {
                    DisabledReasons.Add("No items selected.");
                }

                if (!ManagePartsGridViewModel.CheckedItems.All(ci => !string.IsNullOrEmpty(ci.Cpn)))
                {
                    string cpnText = "The selected items do not have a CPN: ";
                    string cpnTextTooltip = GetToolTipMessage(cpnText, ManagePartsGridViewModel.CheckedItems.Where(ci => string.IsNullOrEmpty(ci.Cpn)).ToList());

                    DisabledReasons.Add(cpnTextTooltip);
                }

                if (!ManagePartsGridViewModel.CheckedItems.All(ci => !ci.Config.Metadata.IsReadOnly))
                {
                    string readOnlyText = "The selected items are marked as Read Only.";
                    string readOnlyTextTooltip = GetToolTipMessage(readOnlyText, ManagePartsGridViewModel.CheckedItems.Where(ci => ci.Config.Metadata.IsReadOnly).ToList());

                    DisabledReasons.Add(readOnlyTextTooltip);
                }
            }
        }

        public override Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            // Opening the modal is the whole action; nothing is awaited here, so an already
            // completed task is returned.
            ModalFactory.ShowGetLatestModal(checkedItems);
            return Task.CompletedTask;
        }
    }
}
