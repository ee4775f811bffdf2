/*
 * Builds the header toolbar of the manage parts grid. The container constructor creates six button
 * view models, each given the container and the grid it acts on, in this order: pull part, set
 * category, auto link, link, unlink, get latest. The parameterless constructor leaves Buttons
 * null.
 */
using GraphQLCodeGen.GatewayTypes;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.ViewModels.Buttons;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using Unity;
using Unity.Resolution;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class ManagePartsHeaderViewModel
    {
        public ManagePartsHeaderViewModel()
        { 
        }

        public ManagePartsHeaderViewModel(IUnityContainer container, ManagePartsGridViewModel managePartsGrid)
        {
            this.Buttons = new ObservableCollection<HeaderButtonViewModel>()
            { 
                new PullPartHeaderButtonViewModel(container, managePartsGrid),

                new SetCategoryHeaderButtonViewModel(container, managePartsGrid),

                new AutoLinkHeaderButtonViewModel(container, managePartsGrid),

                new LinkHeaderButtonViewModel(container, managePartsGrid),

                new UnlinkHeaderButtonViewModel(container, managePartsGrid),

                new GetLatestHeaderButtonViewModel(container, managePartsGrid)
            };
        }

        public ObservableCollection<HeaderButtonViewModel> Buttons { get; set; }
    }
}
