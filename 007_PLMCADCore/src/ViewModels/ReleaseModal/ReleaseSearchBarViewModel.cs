/*
 * Search bar for the release modal that passes its container and search manager to
 * ManagePartsSearchBarViewModel and adds nothing of its own.
 */
using PLM_CAD.Core.Models;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Unity;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class ReleaseSearchBarViewModel : ManagePartsSearchBarViewModel
    {
        public ReleaseSearchBarViewModel( IUnityContainer container, ISearchManager searchManager) : base(container, searchManager)
        {
        }
    }
}
