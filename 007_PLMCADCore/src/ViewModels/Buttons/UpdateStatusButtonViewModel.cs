/*
 * Drives the Update Status header button. It supplies the button's title and icon paths, decides
 * whether the button is enabled for the grid's checked items, and opens the update-status modal
 * when pressed. UpdateIsEnabled rebuilds DisabledReasons on each call and runs again whenever the
 * grid's component category changes. When every checked item has a PDM file, it applies PDM rules
 * first. It then requires at least one checked item, and each checked item must have a CPN, an ID
 * and metadata that is not read-only.
 */
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
    public class UpdateStatusButtonViewModel : HeaderButtonViewModel
    {
        public UpdateStatusButtonViewModel(IUnityContainer container, IManagePartsGridViewModel managePartsGrid) : base(container, managePartsGrid)
        {
            // The enabled state is recomputed only when the category changes; the constructor
            // itself never calls UpdateIsEnabled.
            managePartsGrid.ComponentCategoryChanged += (sender, args) => UpdateIsEnabled();
        }

        public override string Title => "Update Status";

        public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-update-status-active@3x.png";

        public override string DisabledIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-update-status-inactive@3x.png"; 

        public override string HoverIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-update-status-green@3x.png";

        public override void UpdateIsEnabled()
        {
            // Reasons are cleared first so that messages from an earlier evaluation don't pile up
            // in the tooltip.
            DisabledReasons.Clear();
            //Check if all items in PDM file
            if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
            {
                //If owned pdm service and readonly
                if(CompanySettings.IsCynoviaOwnedPdm)
                {
                    // If any checked item is read-only in PDM, the button is disabled and the
                    // method returns early. That one message then stands alone and the metadata
                    // checks below are skipped. Example: with three checked items and one
                    // read-only, IsEnabled becomes false and the reason names only that item.
                    if(ManagePartsGridViewModel.CheckedItems.FirstOrDefault(c => c.Config.Document.PdmFile.PdmState == Models.Pdm.ComponentPdmState.ReadOnly) != null)
                    {
                        IsEnabled = false;
                        var readonlyFiles = ManagePartsGridViewModel.CheckedItems.Where(ci => ci.Config.Document.PdmFile.PdmState == Models.Pdm.ComponentPdmState.ReadOnly);
                        string toolTipMessage = "The selected items are marked as Read Only: ";
                        string tipMessage = GetToolTipMessage(toolTipMessage, readonlyFiles.ToList());
                        DisabledReasons.Add(tipMessage);
                        return;
                    }
                }
                if(CompanySettings.PdmVersion == Models.CynoviaPdm.PdmVersion.SolidworksPdm)
                {
                    // The grid's PDM check gets this button and runs on a background thread
                    // without being awaited, so the metadata check below runs at once rather than
                    // after it.
                    Task.Run(() =>
                    {
                        ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this);
                    });
                }
            }
            // Any() is required because All() is true on an empty sequence; without it, an empty
            // selection would enable the button. Example: one item with an empty Cpn gives false.
            IsEnabled = ManagePartsGridViewModel.CheckedItems.Any() &&
                        ManagePartsGridViewModel.CheckedItems.All(item => !string.IsNullOrEmpty(item.Config.Metadata.Cpn) &&
                                                                          !string.IsNullOrEmpty(item.Config.Metadata.ID) &&
                                                                          !item.Config.Metadata.IsReadOnly);
            // Each failed requirement adds its own message, so one item missing both a CPN and an
            // ID appears in two reasons.
            if (!IsEnabled) //will determine what message to write based on what requirement caused the disablement to happen
                { 
                    // With an empty selection, the All() checks below pass trivially, so this is
                    // the only reason recorded.
                    if (!ManagePartsGridViewModel.CheckedItems.Any())
                    {
                        DisabledReasons.Add("No items selected");
                    }

                    if (!ManagePartsGridViewModel.CheckedItems.All(item => !string.IsNullOrEmpty(item.Config.Metadata.Cpn)))
                    {
                        string toolTipMessage = "The selected items do not have a CPN";
                        string tipMessage = GetToolTipMessage(toolTipMessage, ManagePartsGridViewModel.CheckedItems.Where(item => string.IsNullOrEmpty(item.Config.Metadata.Cpn)).ToList());
                        DisabledReasons.Add(tipMessage);
                    }

                    if (!ManagePartsGridViewModel.CheckedItems.All(item => !string.IsNullOrEmpty(item.Config.Metadata.ID)))
                    {
                        string toolTipMessage = "The selected items do not have an ID";
                        string tipMessage = GetToolTipMessage(toolTipMessage, ManagePartsGridViewModel.CheckedItems.Where(item => string.IsNullOrEmpty(item.Config.Metadata.ID)).ToList());
                        DisabledReasons.Add(tipMessage);
                    }

                    if (!ManagePartsGridViewModel.CheckedItems.All(item => !item.Config.Metadata.IsReadOnly))
                    {
                        string toolTipMessage = "The selected items are marked as Read Only";
                        string tipMessage = GetToolTipMessage(toolTipMessage, ManagePartsGridViewModel.CheckedItems.Where(item => item.Config.Metadata.IsReadOnly).ToList());
                        DisabledReasons.Add(tipMessage);
                    }
                }
                
        }
        /// <summary>
        /// The items passed in by the caller are forwarded to the modal as they are, not read again
        /// from the grid.
        /// </summary>
        public override async Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
        {
            //shows the modal when the button is pressed

            await ModalFactory.ShowUpdateStatusModal(checkedItems);
        }
    }
}
