/*
 * A view model for the main view that holds the application settings passed to its constructor.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Settings;
using Prism.Events;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public IApplicationSettings ApplicationSettings { get; set; }

        public MainViewModel(IApplicationSettings applicationSettings)
        {
            this.ApplicationSettings = applicationSettings;
        }
    }
}
