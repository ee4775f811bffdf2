/*
 * Opens the component management modal with the part and assembly configurations that are active
 * under the repository's base component. The command is rebuilt on each property read and resolves
 * the repository lazily through the container.
 */
using System.Linq;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using Prism.Commands;
using Prism.Mvvm;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class ManagePartsButtonViewModel : BindableBase
    {
        readonly IModalFactory modalFactory;
        private readonly TreeViewModel treeViewModel;
        private IUnityContainer container;

        private IComponentRepo componentRepo => container.Resolve<IComponentRepo>();

        public MainViewTabControlViewModel MainViewTabContrl => container.Resolve<MainViewTabControlViewModel>();


        public ManagePartsButtonViewModel(IModalFactory modalFactory, TreeViewModel treeViewModel, IUnityContainer container)
        {
            this.modalFactory = modalFactory;
            this.treeViewModel = treeViewModel;
            this.container = container;
        }

        public DelegateCommand OpenModalCommand => new DelegateCommand(ExecuteOpenModalCommand);

        private void ExecuteOpenModalCommand()
        {
            // Only assembly and part configurations are passed on. With no base component the ?.
            // yields null, and null is what reaches ShowComponentManagementModal.
            var activeChildren = componentRepo.BaseComponent?.GetAllActiveChildConfigurationsUnique().Where(config => config.Document.Type == DocumentType.Assembly || config.Document.Type == DocumentType.Part);
            // run modal
            modalFactory.ShowComponentManagementModal(activeChildren);
        }
    }
}
