/*
 * Exposes the Unity container and the observable search-result rows for the link grid.
 */
using System.Collections.ObjectModel;
using Unity;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public interface ILinkGridViewModel
    {
        IUnityContainer container { get; }
        ObservableCollection<ILinkModalSearchResultViewModel> SearchResults { get; set; }
    }
}
