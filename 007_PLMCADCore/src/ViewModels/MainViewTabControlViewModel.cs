/*
 * Tracks which of three main tabs is selected through three bool flags and switches tabs through
 * NavigateToTabCommand. Each tab choice drives either Prism region navigation, an event publish,
 * or both. The constructor subscribes to SwitchToPartViewRequested and BaseComponentLoadedEvent.
 * Loading a new base component always returns the view to the Assembly (tree) tab. EventAggregator
 * and RegionManager are resolved from Container on every access, so Container has to be assigned
 * before either is touched.
 */
using System;
using PLM_CAD.Core.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using Unity;


namespace PLM_CAD.Core.ViewModels
{
    public class MainViewTabControlViewModel : BindableBase
    {
        public bool isTreeViewReady { get; set; } = false;

        private bool isTreeViewTabSelected = true;
        /// <summary>
        /// Starts true, so the tree view tab is the initial selection; the other two flags start
        /// false.
        /// </summary>
        public bool IsTreeViewTabSelected
        {
            get { return isTreeViewTabSelected; }
            set
            {
                SetProperty(ref isTreeViewTabSelected, value);
            }
        }

        private bool isGridViewTabSelected = false;
        public bool IsGridViewTabSelected
        {
            get { return isGridViewTabSelected; }
            set
            {
                SetProperty(ref isGridViewTabSelected, value);
            }
        }

        private bool isPartTabSelected = false;
        public bool IsPartTabSelected
        {
            get { return isPartTabSelected; }
            set
            {
                SetProperty(ref isPartTabSelected, value);
            }
        }

        public IUnityContainer Container { get; set; }
        public IRegionManager RegionManager => Container.Resolve<IRegionManager>();
        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        public MainViewTabControlViewModel(IUnityContainer container)
        {
            // Must come first: the EventAggregator property on the next lines resolves through
            // Container and would fail while it is still null.
            Container = container;
            EventAggregator.GetEvent<SwitchToPartViewRequested>().Subscribe(OnSwitchToPartViewRequested);
            EventAggregator.GetEvent<BaseComponentLoadedEvent>().Subscribe(HandleBaseComponentLoaded);
        }

        private DelegateCommand<MainViewTabs_e?> navigateToTabCommand;
        /// <summary>
        /// The command is created lazily on first read and then reused; its CanExecute always
        /// returns true, so the bound tab buttons are never disabled.
        /// </summary>
        public DelegateCommand<MainViewTabs_e?> NavigateToTabCommand => navigateToTabCommand ?? (navigateToTabCommand = new DelegateCommand<MainViewTabs_e?>(ExecuteNavigateToTabCommand, CanExecuteNavigateToTabCommand));

        private void ExecuteNavigateToTabCommand(MainViewTabs_e? parameter)
        {
            // Reading .Value on a null parameter throws InvalidOperationException. An enum value
            // outside the three cases falls to default and leaves all flags unchanged.
            switch (parameter.Value)
            {
                // Each case sets exactly one selection flag to true, so a view bound to the three
                // flags shows a single selected tab. For example, Library clears Part and Tree and
                // sets Grid.
                case MainViewTabs_e.Part:
                    IsPartTabSelected = true;
                    IsGridViewTabSelected = false;
                    IsTreeViewTabSelected = false;
                    NavigateToPartTab();
                    break;
                case MainViewTabs_e.Assembly:
                    IsPartTabSelected = false;
                    IsGridViewTabSelected = false;
                    IsTreeViewTabSelected = true;
                    // The Assembly tab does no region navigation; it only publishes
                    // SwitchToTreeView, which SelectAllCheckBoxViewModel uses to switch its
                    // select-all target back to components.
                    EventAggregator.GetEvent<SwitchToTreeView>().Publish();
                    break;
                case MainViewTabs_e.Library:
                    IsPartTabSelected = false;
                    IsTreeViewTabSelected = false;
                    IsGridViewTabSelected = true;
                    NavigateToGridViewTab();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The loaded component itself is ignored; only the tab reset matters.
        /// </summary>
        private void HandleBaseComponentLoaded(IComponent component)
        {
            // restore tab when new configuration is loaded
            ExecuteNavigateToTabCommand(MainViewTabs_e.Assembly);
        }

        private void NavigateToPartTab()
        {
            // Builds a relative URI from the view name followed by the string form of an empty
            // parameter set, then asks the region manager to show it in PartViewRegion.
            var navUri = new Uri("PartView" + new NavigationParameters(), UriKind.Relative);
            RegionManager.RequestNavigate("PartViewRegion", navUri);
        }

        private void NavigateToGridViewTab()
        {
            // The event is published before navigation, so subscribers such as the select-all view
            // model switch to configuration mode even if the region navigation is still pending.
            EventAggregator.GetEvent<SwitchToGridView>().Publish();
            RegionManager.RequestNavigate("GridViewRegion", "GridView");
        }

        private bool CanExecuteNavigateToTabCommand(MainViewTabs_e? parameter)
        {
            return true;
        }

        /// <summary>
        /// Navigates the part region only; the tab selection flags are not changed, so the
        /// highlighted tab stays as it was.
        /// </summary>
        private void OnSwitchToPartViewRequested(object obj)
        {
            NavigateToPartTab();
        }
    }
}
