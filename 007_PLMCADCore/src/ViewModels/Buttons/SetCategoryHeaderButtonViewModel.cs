/*
 * Drives the enabled state, tooltip reasons and action of the Set Category header button in the
 * Manage Parts grid. The constructor hooks the grid's category-change event, so UpdateIsEnabled
 * reruns whenever a category changes. UpdateIsEnabled clears DisabledReasons first. When every
 * checked item has a PDM file, it may disable the button for a non-Design status or a ReadOnly PDM
 * state and return early. Otherwise it enables the button only when at least one item is checked
 * and none is read-only in its metadata. DoAction hands the checked items to the modal factory.
 */
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
  /// <summary>
  ///   The Set Category action button on the Manage Parts Window
  /// </summary>
  public class SetCategoryHeaderButtonViewModel : HeaderButtonViewModel
  {
    #region Lifecycle

    public SetCategoryHeaderButtonViewModel(
      IUnityContainer container,
      IManagePartsGridViewModel managePartsGrid) :
      base(container, managePartsGrid)
    {
      /* Subscribe to ComponentCategoryChanged
       * this will then call UpdateIsEnabled() */
      managePartsGrid.ComponentCategoryChanged += (sender, args) =>
        {
          UpdateIsEnabled();
        };

    }

    #endregion

    public override string Title => "Set Category";

    public override string IconLocation =>
      "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-eco-active@3x.png";

    public override string DisabledIconLocation =>
      "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-eco-inactive@3x.png";

    public override string HoverIconLocation =>
      "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-eco-green@3x.png";

    /// <summary>
    /// The button is hidden, not just disabled, while the company has two-variable CPN active.
    /// </summary>
    public override bool IsVisible => !CompanySettings.TwoVariableCPNActive;

    public override void UpdateIsEnabled()
    {
      // Reasons are rebuilt on every call, so tooltip text from an earlier selection does not
      // carry over.
      DisabledReasons.Clear();
      // Any checked item without a PDM file skips this whole block, which keeps the PdmState reads
      // below from reaching a null PdmFile. All is true for an empty selection, so nothing checked
      // enters the block, finds no ReadOnly or non-Design item, and ends below with "No items
      // selected."
      if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
      {
        // && binds tighter than ||, so a non-Design status disables the button whatever the PDM
        // ownership is, while ReadOnly PDM state counts only for Cynovia-owned PDM.
        if (CompanySettings.IsCynoviaOwnedPdm &&
            ManagePartsGridViewModel.CheckedItems
                                    .FirstOrDefault(c => c.Config.Document.PdmFile
                                                          .PdmState == ComponentPdmState.ReadOnly) != null ||
            ManagePartsGridViewModel.CheckedItems.Any(c => c.Status != "Design"))
        {
          IsEnabled = false;

          // Example: with two checked items where one has status "Released", the button is
          // disabled and this adds one reason listing only that item.
          if (ManagePartsGridViewModel.CheckedItems.Any(c => c.Status != "Design"))
          {
            string statusMessage = "The selected items are not in the Design status: ";
            string toolTipMessage = GetToolTipMessage(statusMessage, ManagePartsGridViewModel.CheckedItems
                                                       .Where(c => c.Status != "Design").ToList());
            DisabledReasons.Add(toolTipMessage);
          }

          // This check does not test IsCynoviaOwnedPdm again, so once the button is disabled for
          // status alone, ReadOnly items still add their own reason.
          if (ManagePartsGridViewModel.CheckedItems.Any(c =>
                c.Config.Document.PdmFile.PdmState == ComponentPdmState.ReadOnly))
          {
            string statusMessage = "The selected item's PDM state is Read Only: ";
            string toolTipMessage = GetToolTipMessage(statusMessage, ManagePartsGridViewModel.CheckedItems
                                                       .Where(c => c.Config.Document
                                                                    .PdmFile.PdmState ==
                                                                   ComponentPdmState
                                                                     .ReadOnly).ToList());
            DisabledReasons.Add(toolTipMessage);
          }
          // Returning here keeps the general check below from overwriting IsEnabled = false.
          return;
        }

        if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
        {
          // The SolidWorks PDM check is started on the thread pool and not awaited, with this
          // button passed to it, so the method goes on at once to the assignment below.
          Task.Run(() =>
            {
              ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this);
            });
        }
      }

      // This is reached when the PDM checks pass or some item has no PDM file. From here the only
      // rules are a non-empty selection and no item whose metadata is read-only.
      IsEnabled = ManagePartsGridViewModel.CheckedItems.Any()
          && ManagePartsGridViewModel.CheckedItems.All(i => !i.Config.Metadata.IsReadOnly);

      if (!IsEnabled)
      {
        if (!ManagePartsGridViewModel.CheckedItems.Any())
        {
          DisabledReasons.Add("No items selected.");
        }
        // All read-only items are listed together in one combined reason rather than one reason
        // each.
        if (ManagePartsGridViewModel.CheckedItems.Any(ci => ci.Config.Metadata.IsReadOnly))
        {
          string statusMessage = "The selected items are marked as Read Only: ";
          string toolTipMessage = GetToolTipMessage(statusMessage, ManagePartsGridViewModel.CheckedItems
                                                     .Where(ci => ci.Config.Metadata.IsReadOnly)
                                                     .ToList());
          DisabledReasons.Add(toolTipMessage);
        }
      }
    }

    public override Task DoAction(
      IEnumerable<IComponentGridItemViewModel> checkedItems)
    {
      // The modal receives the items passed in, not the grid's CheckedItems. The method returns an
      // already completed task.
      ModalFactory.ShowSetCategoryModal(
        checkedItems);
      return Task.CompletedTask;
    }
  }
}
