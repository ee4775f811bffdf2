/*
 * Controls when the Unlink header button is enabled, which reasons its tooltip shows, and which
 * items it unlinks. UpdateIsEnabled clears DisabledReasons. When every checked item has a PDM file
 * and the PDM is Cynovia-owned, it disables the button and returns if any item is ReadOnly in PDM.
 * Otherwise it enables the button when at least one checked item has a CPN and no checked item is
 * read-only in its metadata. DoAction passes only the items with a CPN to the unlink modal, which
 * matches the enabling rule.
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
  /// The Unlink action button on the Manage Parts Window
  /// </summary>
  public class UnlinkHeaderButtonViewModel : HeaderButtonViewModel
  {
    #region Lifecycle

    public UnlinkHeaderButtonViewModel(
      IUnityContainer container,
      IManagePartsGridViewModel managePartsGrid) :
      base(container, managePartsGrid)
    {

    }
    #endregion

    /******************************
     * Abstract implementations
    ******************************/

    public override string Title => "Unlink";

    public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-unlink-line-active@3x.png";

    public override string DisabledIconLocation =>
      "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-unlink-line-inactive@3x.png";

    public override string HoverIconLocation =>
      "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-unlink-line-green@3x.png";

    public override void UpdateIsEnabled()
    {
      DisabledReasons.Clear();
      // Any item without a PDM file makes this false, skipping all PDM checks. An empty selection
      // makes it true, but then nothing can be ReadOnly.
      if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
      {
        // ReadOnly PDM state blocks unlinking only when the PDM is Cynovia-owned.
        if (CompanySettings.IsCynoviaOwnedPdm)
        {
          // Unlike Set Category, status is not checked here; only a ReadOnly PDM state disables
          // the button.
          if (ManagePartsGridViewModel.CheckedItems
                                      .FirstOrDefault(c => c.Config.Document.PdmFile
                                                            .PdmState == ComponentPdmState.ReadOnly) != null)
          {
            IsEnabled = false;
            string statusMessage = "The selected item's PDM state are marked as Read Only: ";
            string toolTipMessage = GetToolTipMessage(statusMessage, ManagePartsGridViewModel.CheckedItems
                                                        .Where(c =>
                                                          c.Config.Document.PdmFile.PdmState ==
                                                          ComponentPdmState.ReadOnly).ToList());
            DisabledReasons.Add(toolTipMessage);
            // The early return keeps the assignment below from re-enabling the button.
            return;
          }
        }

        if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
        {
          // Started on the thread pool and not awaited, so the CPN and read-only check below runs
          // straight after.
          Task.Run(() =>
            {
              ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this);
            });
        }
      }

      // Only one item needs a CPN, but every item must be writable. Example: three checked items,
      // one with a CPN and none read-only, enable the button; if any of the three is read-only,
      // the button stays disabled even though a CPN exists.
      IsEnabled = ManagePartsGridViewModel.CheckedItems.Any(ci => !string.IsNullOrEmpty(ci.Cpn)) &&
                  ManagePartsGridViewModel.CheckedItems.All(ci => !ci.Config.Metadata.IsReadOnly);


      if (!IsEnabled)
      {
        // An empty selection also lands here and gets this message, as no separate "no items"
        // reason exists.
        if (!ManagePartsGridViewModel.CheckedItems.Any(ci => !string.IsNullOrEmpty(ci.Cpn)))
        {
          string statusMessage = "Please select at least one item with a CPN.";
          DisabledReasons.Add(statusMessage);
        }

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

    public override Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
    {
      // Items without a CPN are dropped, so in the three-item example the modal gets only the one
      // item with a CPN.
      IEnumerable<IComponentGridItemViewModel> models = checkedItems.Where(c => !string.IsNullOrEmpty(c.Cpn));
      ModalFactory.ShowUnlinkModal(models);
      return Task.CompletedTask;
    }
  }
}
