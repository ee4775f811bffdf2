/*
 * Shell view model that adds nothing and forwards its region manager and event aggregator to
 * ViewModelBase.
 */
using Prism.Regions;
using Prism.Events;

namespace PLM_CAD_NX.ViewModels
{
    class ShellViewModel : ViewModelBase
    {
        public ShellViewModel(IRegionManager regionManager, IEventAggregator eventaggregator) 
            : base(regionManager, eventaggregator)
        { }
    }
}
