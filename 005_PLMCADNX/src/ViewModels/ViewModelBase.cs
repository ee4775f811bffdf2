/*
 * Base view model. Its constructor publishes the region manager and event aggregator to static
 * BootStrapper fields. It also builds two commands: one navigates ContentRegion to a view by name,
 * and the other opens a URL through Process.Start.
 */
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System.Diagnostics;

namespace PLM_CAD_NX.ViewModels
{
    public class  ViewModelBase : BindableBase
    {
        public DelegateCommand<string> NavigateCommand { get; set; }
        public DelegateCommand<string> NavigateToUrlCommand { get; set; }

        internal readonly IRegionManager RegionManager;
        internal readonly IEventAggregator eventaggregator;

        /// <summary>
        /// Leaves both commands and both readonly fields null.
        /// </summary>
        public ViewModelBase()
        {
        }

        public ViewModelBase(IRegionManager regionManager, IEventAggregator eventaggregator)
        {
            // Each construction overwrites these static fields, so the last view model built
            // supplies them.
            Application.BootStrapper.eventAggregator = eventaggregator;
            Application.BootStrapper.regionManager = regionManager;
            RegionManager = regionManager;
            this.eventaggregator = eventaggregator;

            NavigateCommand = new DelegateCommand<string>(name =>
            {
                regionManager.RequestNavigate("ContentRegion", name);
            });

            NavigateToUrlCommand = new DelegateCommand<string>(url =>
            {
                Process.Start(url);
            });
        }
    }
}
