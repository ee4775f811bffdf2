/*
 * Keeps the injected Unity container and resolves IApplicationSettings from it each time
 * ApplicationSettings is read, so bindings always get whatever registration the container
 * currently holds.
 */
using Prism.Mvvm;
using Prism.Commands;
using Unity;
using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD.Core.ViewModels
{
    public class MainHeaderViewModel : BindableBase
    {
        public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();
        public IUnityContainer Container { get; set; }

        public MainHeaderViewModel(
            IUnityContainer container)
        {
            Container = container;    
        }
    }
}
