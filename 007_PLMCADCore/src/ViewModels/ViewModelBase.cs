/*
 * Base view model that gives derived classes container-resolved services, a logger, navigation
 * commands and version-update flags. The container constructor wires NavigateCommand to navigate
 * "ContentRegion" to a view name and NavigateToUrlCommand to pass the string to Process.Start. The
 * parameterless constructor sets none of these, so Container, Logger and both commands stay null
 * until they are assigned.
 */
using Cynovia.GraphQl.Client;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System.Diagnostics;
using System.Windows;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class ViewModelBase : BindableBase, IViewModelBase
    {
        private string version;
        private bool mustUpdateVersion;

        public ViewModelBase()
        {

        }
        /// <summary>
        /// Each of these is resolved on every read, so Container must be set before any of them is
        /// used.
        /// </summary>
        protected ICynoviaGraphQlClient Client => Container.Resolve<ICynoviaGraphQlClient>();
        protected IRegionManager RegionManager => Container.Resolve<IRegionManager>();
        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();
        public ViewModelBase(IUnityContainer container)
        {
            Container = container;
            Logger = LogManager.GetCurrentClassLogger();

            NavigateCommand = new DelegateCommand<string>(viewName =>
            {
                // RegionManager is resolved when the command runs, not when the command is built.
                RegionManager.RequestNavigate("ContentRegion", viewName);
            });

            NavigateToUrlCommand = new DelegateCommand<string>(url => Process.Start(url));


        }

        protected ILogger Logger { get; set; }

        public string Version { get => version; set => SetProperty(ref version, value); }
        public bool MustUpdateVersion { get => mustUpdateVersion; set => SetProperty(ref mustUpdateVersion, value); }

        public DelegateCommand<string> NavigateCommand { get; set; }
        public DelegateCommand<string> NavigateToUrlCommand { get; set; }

        public IUnityContainer Container { get; set; }

        public Window Window { get; set; }
    }
}
