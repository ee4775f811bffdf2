/*
 * Opens the release modal with the unique active part and assembly configurations found under the
 * repository's base component. The command object is created anew on every read of
 * OpenModalCommand.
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
    public class ReleasesButtonViewModel : BindableBase
    {
        readonly IModalFactory modalFactory;

        private IUnityContainer container;

        private IComponentRepo componentRepo => container.Resolve<IComponentRepo>();

        private ICompanySettings companySettings => container.Resolve<ICompanySettings>();

        public MainViewTabControlViewModel MainViewTabContrl => container.Resolve<MainViewTabControlViewModel>();


        public ReleasesButtonViewModel(IModalFactory modalFactory, IUnityContainer container)
        {
            this.modalFactory = modalFactory;
            this.container = container;
        }

        public DelegateCommand OpenModalCommand => new DelegateCommand(ExecuteOpenModalCommand);

        private void ExecuteOpenModalCommand()
        {
            // run modal
            var visibleConfigs = componentRepo.BaseComponent?.GetAllActiveChildConfigurationsUnique().Where(config => config.Document.Type == DocumentType.Assembly || config.Document.Type == DocumentType.Part);
            // With no base component, visibleConfigs is null and is passed to ShowReleaseModal as
            // null.
            modalFactory.ShowReleaseModal(visibleConfigs);
        }
    }
}
