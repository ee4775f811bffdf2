/*
 * Header button that opens the link modal for a single checked part that has no CPN yet.
 * UpdateIsEnabled rebuilds DisabledReasons on each call. When all checked items are uploaded it
 * first applies PDM checks, then a synchronous rule requiring exactly one saved, writable,
 * unlinked item. When that rule fails it records every reason that applies so the tooltip can
 * explain the disabled state. DoAction passes the first item's configuration to the modal factory.
 */
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class LinkHeaderButtonViewModel : HeaderButtonViewModel
    {
        public LinkHeaderButtonViewModel(IUnityContainer container, ManagePartsModal.IManagePartsGridViewModel managePartsGrid) : base(container, managePartsGrid)
        {
        }

        public override string Title
        {
            get
            {
                return "Link";
            }
        }

        public override string IconLocation
        {
            get
            {
                return "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-link-line-active@3x.png";
            }
        }

        public override string DisabledIconLocation
        {
            get
            {
                return "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-link-line-inactive@3x.png";
            }
        }

        public override string HoverIconLocation
        {
            get
            {
                return "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-link-line-green@3x.png";
            }
        }

        public override void UpdateIsEnabled()
        {
            // Cleared first so reasons from a previous selection do not pile up in the tooltip.
            DisabledReasons.Clear();
            //Check if all selected parts are uploaded to Cynovia
            var allUploaded = ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null);
            // All returns true on an empty selection, so zero checked items also enter this block;
            // FirstOrDefault then returns null and the read-only branch is skipped.
            if (allUploaded) {
                if (CompanySettings.IsCynoviaOwnedPdm) {
                    //if any parts are lock or read only 
                    var lockedOrReadOnlyPart = ManagePartsGridViewModel.CheckedItems.FirstOrDefault(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly);
                    // Reading PdmFile.PdmState is valid here because allUploaded established that
                    // every checked item has a PDM file. A read-only item disables the button and
                    // returns before the general rule runs.
                    if (lockedOrReadOnlyPart != null)
                    {
                        IsEnabled = false;
                        var tooltipString = "The selected item's PDM state are marked as Read Only.";
                        string toolTipMessage = GetToolTipMessage(tooltipString, ManagePartsGridViewModel.CheckedItems.Where(c => c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly).ToList());
                        DisabledReasons.Add(toolTipMessage);
                        return;
                    }
                }

                if(CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
                {
                    // The SOLIDWORKS PDM check is started on a thread-pool task with this button
                    // as its argument and is not awaited. Execution goes straight on to the
                    // synchronous rule below, which assigns IsEnabled at once.
                    _ = Task.Run(() => ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this));
                }
            }

            // For example, one checked item with an empty CPN, a local path and writable metadata
            // enables the button, while two such items, or one that already has a CPN, leave it
            // disabled.
            IsEnabled = ManagePartsGridViewModel.CheckedItems.Count == 1
                && ManagePartsGridViewModel.CheckedItems.All(ci => string.IsNullOrEmpty(ci.Cpn))
                && ManagePartsGridViewModel.CheckedItems.All(i => !string.IsNullOrEmpty(i.Config.Document.LocalPath)
                    && (!i.Config.Metadata.IsReadOnly));
            //If not enabled add some more information as to why not.
            if (!IsEnabled)
            {
                // The reason checks are independent, so several can be added together; two unsaved
                // items produce both the one-at-a-time reason and the not-saved reason.
                if(ManagePartsGridViewModel.CheckedItems.Count > 1)
                    DisabledReasons.Add("Only one item can be linked at a time.");
                if (ManagePartsGridViewModel.CheckedItems.Count == 0)
                    DisabledReasons.Add("No items selected.");

                if (ManagePartsGridViewModel.CheckedItems.Any(ci => !string.IsNullOrEmpty(ci.Cpn)))
                {
                    var tooltipString = "The selected item(s) already have a CPN linked: ";
                    string toolTipMessage = GetToolTipMessage(tooltipString, ManagePartsGridViewModel.CheckedItems.Where(ci => !string.IsNullOrEmpty(ci.Cpn)).ToList());
                    DisabledReasons.Add(toolTipMessage);
                }
                if (ManagePartsGridViewModel.CheckedItems.Any(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath)))
                {
                    var notSavedItems = ManagePartsGridViewModel.CheckedItems.Where(ci => string.IsNullOrEmpty(ci.Config.Document.LocalPath));
                    if(notSavedItems.Any())
                    {
                        var tooltipString = "The selected item(s) have not been saved: ";
                        string toolTipMessage = GetToolTipMessage(tooltipString, notSavedItems.ToList());
                        DisabledReasons.Add(toolTipMessage);
                    }

                }
                if (ManagePartsGridViewModel.CheckedItems.Any(ci => ci.Config.Metadata.IsReadOnly))
                {
                    var readOnlyItems = ManagePartsGridViewModel.CheckedItems.Where(ci => ci.Config.Metadata.IsReadOnly);
                    if (readOnlyItems.Any())
                    {
                        var tooltipString = "The selected item(s) are Read Only: ";
                        string toolTipMessage = GetToolTipMessage(tooltipString, readOnlyItems.ToList());
                        DisabledReasons.Add(toolTipMessage);
                    }
                }
            }
        }

        public override Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            // First throws on an empty sequence; the synchronous rule in UpdateIsEnabled enables
            // the button only when exactly one item is checked.
            ModalFactory.ShowLinkModal(checkedItems.Select(i => i.Config).First());
            return Task.CompletedTask;
        }
    }
}
