/*
 * Decides when the Update Revision header button is enabled, while its action does nothing.
 * UpdateIsEnabled applies the same PDM checks as the other header buttons and disables the button
 * for a ReadOnly PDM state under Cynovia-owned PDM. It then requires a non-empty selection in
 * which each item has a metadata CPN and is not read-only. Unlike the other buttons, it sets only
 * IsEnabled and adds no DisabledReasons.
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
  /// The Update Revision action button on the Manage Parts Window
  /// </summary>
  public class UpdateRevisionHeaderButtonViewModel : HeaderButtonViewModel
  {
    #region Lifecycle

    public UpdateRevisionHeaderButtonViewModel(
      IUnityContainer container,
      ManagePartsGridViewModel managePartsGridViewModel) :
      base(container, managePartsGridViewModel)
    {

    }

    #endregion

    public override string Title => "Update Revision";

    public override string IconLocation => 
      "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-revision-line@3x.png";

    public override string DisabledIconLocation =>
      "/PLM-CAD.Core;component/Images/ManageModalIcons/revision-grey.png";

    public override string HoverIconLocation =>
      "/PLM-CAD.Core;component/Images/ManageModalIcons/revision-hover.png";

    public override void UpdateIsEnabled()
    {
      if (ManagePartsGridViewModel.CheckedItems.All(c => c.Config.Document.PdmFile != null))
      {
        if (CompanySettings.IsCynoviaOwnedPdm)
        {
          if (ManagePartsGridViewModel.CheckedItems
                                      .FirstOrDefault(c => c.Config.Document.PdmFile
                                                            .PdmState == ComponentPdmState.ReadOnly) != null)
          {
            // Returning keeps the assignment below from re-enabling the button.
            IsEnabled = false;
            return;
          }
        }

        if (CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
        {
          // The SolidWorks check is started on the thread pool and not awaited, so the assignment
          // below runs at once.
          Task.Run(() =>
          {
              ManagePartsGridViewModel.SolidworksPDMCheckIsEnabledAsync(this);
          });
        }
      }

      // This is stricter than Unlink, because every checked item needs a CPN, so one item without
      // one disables the button.
      IsEnabled = ManagePartsGridViewModel.CheckedItems.Any() &&
                  ManagePartsGridViewModel.CheckedItems
                                          .All(item => !string.IsNullOrEmpty(
                                            item.Config.Metadata.Cpn) && !item.Config.Metadata.IsReadOnly);
    }

    public override Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
    {
      // Returns a completed task without acting on the checked items.
      return Task.CompletedTask;
    }
  }
}
