/*
 * Defines the Settings header button of the Manage Parts window: a title, three icon paths for
 * normal, disabled and hover display, and an action that does nothing.
 */
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.ViewModels.Buttons
{
  /// <summary>
  /// The Settings action button on the Manage Parts Window
  /// </summary>
  public class SettingsHeaderButtonViewModel : HeaderButtonViewModel
  {
    #region Lifecycle

    public SettingsHeaderButtonViewModel(
      IUnityContainer container,
      IManagePartsGridViewModel managePartsGrid) :
      base(container, managePartsGrid)
    {

    }
    #endregion

    public override string Title => "Settings";

    public override string IconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-active@3x.png";

    public override string DisabledIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-inactive@3x.png";

    public override string HoverIconLocation => "/PLM-CAD.Core;component/Images/ManageModalIcons/a-icon-settings-line-green@3x.png";

    /// <summary>
    /// Returns an already completed task without using the checked items, so choosing this button
    /// has no effect from this class.
    /// </summary>
    public override Task DoAction(IEnumerable<IComponentGridItemViewModel> checkedItems)
    {
      return Task.CompletedTask;
    }
  }
}
