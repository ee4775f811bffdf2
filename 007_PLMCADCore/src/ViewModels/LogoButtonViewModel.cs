/*
 * Gives bindings access to the application settings, resolved through the Unity container passed
 * to the constructor.
 */
using System.Windows;
using Prism.Mvvm;
using Unity;
using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD.Core.ViewModels
{
    public class LogoButtonViewModel : BindableBase
    {
        public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();

        public IUnityContainer Container { get; set; }
        public LogoButtonViewModel(IUnityContainer container)
        {
            this.Container = container;
        }
    }
}
