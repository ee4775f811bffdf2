/*
 * Keeps the grid's list of visible configurations in sync with the component repository, the
 * header search bar and the aggregated load, close, source-change and sign-out events, and handles
 * check toggling on rows. The constructor wires every subscription, so the view model only reacts
 * once it is built with a container. Search results replace VisibleConfigurations with a new
 * filtered copy. Loaded and closed components then add or remove entries in whichever collection
 * is current, until a source change points VisibleConfigurations back at the repository's
 * Configurations. HandleMultiSelect keeps an anchor row between calls to support range checking.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PLM_CAD.Core.Models.Components;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;
using PLM_CAD.Core.Models.EventArgModels;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.ViewModels.Header;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Unity;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.WPF.Events;

namespace PLM_CAD.Core.ViewModels
{
    public class GridViewViewModel : BindableBase, INavigationAware
    {
        private ObservableCollection<IConfiguration> checkedConfigurations = new ObservableCollection<IConfiguration>();
        private ObservableCollection<IConfiguration> configurations = new ObservableCollection<IConfiguration>();
        private ObservableCollection<IComponent> fillRows;
        private bool isFocused;
        private bool isSearching;
        private bool searchFoundNoResults;
        private bool initiallyLoaded = false;
        /// <summary>
        /// Anchor row for modifier-click range checking; null means the next modifier click starts
        /// a new range rather than completing one.
        /// </summary>
        private IConfiguration firstCheckedItem = null;
        /// <summary>
        /// Check state taken from the anchor's toggle; every row in the completed range is set to
        /// this value.
        /// </summary>
        private bool firstCheckedState = false;

        /// <summary>
        /// Resolved from the container on every access, like the other container-backed properties
        /// here.
        /// </summary>
        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();

        public IUnityContainer Container { get; set; }

        public HeaderSearchBarViewModel HeaderSearchBarViewModel => Container.Resolve<HeaderSearchBarViewModel>();

        /// <summary>
        /// Replaces the visible list with a new collection built from the filtered results, so
        /// later Add/Remove calls act on this copy, not on the repository's list. An empty result
        /// sets SearchFoundNoResults to true.
        /// </summary>
        private void SearchBarViewModel_SearchConfigurationsChanged(object sender, SearchConfigurationsChangedEventArgs args)
        {
            // See if the search found no results (used for the no results message overlay)
            SearchFoundNoResults = args.FilteredConfigurations.Any() == false;
            // Set the visible configurations to be the filtered list passed in through the event
            VisibleConfigurations = new ObservableCollection<IConfiguration>(args.FilteredConfigurations);
        }

        public ObservableCollection<IComponent> FillRows
        {
            get { return this.fillRows; }
            set { this.SetProperty(ref fillRows, value); }
        }

        public bool IsFocused
        {
            get { return this.isFocused; }
            set { this.SetProperty(ref isFocused, value); }
        }

        public IComponentManager ComponentManager => Container.Resolve<IComponentManager>();

        public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

        public MainViewTabControlViewModel MainViewTabControlViewModel =>
            Container.Resolve<MainViewTabControlViewModel>();

        public ObservableCollection<IConfiguration> CheckedConfigurations
        {
            get { return this.checkedConfigurations; }
            set { this.SetProperty(ref checkedConfigurations, value); }
        }

        public ObservableCollection<IConfiguration> VisibleConfigurations
        {
            get { return this.configurations; }
            set { this.SetProperty(ref configurations, value); }
        }

        public bool IsSearching
        {
            get { return this.isSearching; }
            set { SetProperty(ref isSearching, value); }
        }

        /// <summary>  
        /// Used to maintain a true/false value of whether the search found no results to display a message in the grid view
        /// </summary>
        public bool SearchFoundNoResults
        {
            get { return this.searchFoundNoResults; }
            set { SetProperty(ref searchFoundNoResults, value); }
        }

        /// <summary>
        /// Constructor for the grid view
        /// </summary>
        /// <param name="container"></param>
        public GridViewViewModel(IUnityContainer container)
        {
            this.Container = container;
            // Starts unfiltered with the repository's configurations; search and source-change
            // events replace this later.
            this.VisibleConfigurations = ComponentRepo.Configurations;
            this.IsSearching = false;
            // Both search bar subscriptions are attached to whatever HeaderSearchBarViewModel the
            // container returns at construction time.
            this.HeaderSearchBarViewModel.SearchConfigurationsChanged += SearchBarViewModel_SearchConfigurationsChanged;
			this.HeaderSearchBarViewModel.SearchStatusChanged += (sender, isSearching) =>
			{
				this.IsSearching = isSearching;
			};
			this.CheckedConfigurations = ComponentRepo.CheckedConfigurations;
            this.EventAggregator.GetEvent<ComponentLoaded>().Subscribe(ComponentLoadedHandler);
            this.EventAggregator.GetEvent<ComponentClosed>().Subscribe(ComponentClosedHandler);
            this.EventAggregator.GetEvent<SourceChanged>().Subscribe(HandleSourceChanged);
            // On sign-out the current visible list is emptied in place; the null check covers a
            // list that was never assigned.
            this.EventAggregator.GetEvent<Signedout>().Subscribe(() =>
            {
                if (VisibleConfigurations != null)
                {
                    VisibleConfigurations.Clear();
                }
            });

        }

        private void LoadAllUnloadedChildren(System.Collections.Generic.IEnumerable<IComponent> children)
        {
            foreach (IComponent unloadedChild in children.Where(x =>
                         x.ChildrenLoaded == false && x.Document.Type == DocumentType.Assembly))
            {
                var cmpConfigs = unloadedChild.Children;
            }

            // Asks the base component to check the given children; with no base component nothing
            // is checked.
            ComponentRepo.BaseComponent?.CheckChildrenAreUpToDate(children);
        }

        /// <summary>
        /// Works out whether any part of the structure still has unloaded children. With no base
        /// component, both sides of the condition come out false (null == false and null == true),
        /// so nothing is loaded.
        /// </summary>
        private void CheckIfChildrenNeedToBeLoaded()
        {
            var childrenList = ComponentRepo.BaseComponent?.GetAllChildren();
            //Load children for those that are not loaded
            if (ComponentRepo.BaseComponent?.ChildrenLoaded == false || childrenList?.Any(x=> x?.ChildrenLoaded == false) == true)
            {
                this.LoadAllUnloadedChildren(childrenList);
            }
        }


        /// <summary>
        /// The bool payload is ignored. Children are only checked while the grid tab is showing,
        /// but the visible list is always reset to the repository's configurations, which drops any
        /// search filter.
        /// </summary>
        private void HandleSourceChanged(bool notUsed)
        {
            if (this.MainViewTabControlViewModel.IsGridViewTabSelected)
            {
                CheckIfChildrenNeedToBeLoaded();
            }

            this.VisibleConfigurations = ComponentRepo.Configurations;
        }

        /// <summary>
        /// Adds each active child configuration of a newly loaded component unless one with the
        /// same Metadata.Name is already visible. For example, if two configurations are both named
        /// "Base", only the first one reached is added.
        /// </summary>
        private void ComponentLoadedHandler(IComponent loadedComponent)
        {
            var allChildConfigs = loadedComponent.GetAllActiveChildConfigurationsUnique();
            foreach (IConfiguration config in allChildConfigs)
            {
                var existingItem = this.VisibleConfigurations.FirstOrDefault(c => c.Metadata.Name == config.Metadata.Name);
                if (existingItem == null)
                {
                    this.VisibleConfigurations.Add(config);
                }
            }
        }

        /// <summary>
        /// When the repository is closing all files the list is simply cleared. Otherwise entries
        /// are removed only if the closed component's active configuration row is not visible. For
        /// a component with loaded children, that one test is applied to every child, so either all
        /// matching children are removed or none are.
        /// </summary>
        private void ComponentClosedHandler(IComponent loadedComponent)
        {
            if (ComponentRepo.ClosingAllFiles)
            {
                VisibleConfigurations.Clear();
                return;
            }
            if (loadedComponent.ChildrenLoaded)
            {
                var allChildConfigs = loadedComponent.GetAllActiveChildConfigurationsUnique();
                foreach (IConfiguration config in allChildConfigs)
                {
                    if (VisibleConfigurations.Contains(config) && loadedComponent.ActiveConfiguration.AssemblyRowData.IsVisible == false)
                    {
                        VisibleConfigurations.Remove(config);
                    }
                }
            }
            else if (VisibleConfigurations.Contains(loadedComponent.ActiveConfiguration) && loadedComponent.ActiveConfiguration.AssemblyRowData.IsVisible == false)
            {
                VisibleConfigurations.Remove(loadedComponent.ActiveConfiguration);
            }
        }


        /// <summary>
        /// Each navigation into this view re-runs the child-loading check, so the grid reflects
        /// children that became due while another tab was shown.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.CheckIfChildrenNeedToBeLoaded();
        }

        /// <summary>
        /// Returning true lets Prism reuse this existing instance for every navigation request to
        /// the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        
        /// <summary>
        /// A shift or ctrl click sets an anchor; the next one checks a range. E.g. anchor at index
        /// 2 given true, then clicking index 5, leaves 2 through 5 true.
        /// </summary>
        public void HandleMultiSelect(IConfiguration clickedItem, bool isShiftPressed, bool isCtrlPressed)
        {
            // Shift and Ctrl behave the same here: both take part in anchor and range handling.
            if (isShiftPressed || isCtrlPressed)
            {
                // If this is the first item being selected, just set variables and return
                if (firstCheckedItem == null || firstCheckedItem == clickedItem)
                {
                    // The first modifier click, or a repeat on the anchor itself, toggles that row
                    // and records the new state. For example, an unchecked anchor gives
                    // firstCheckedState true.
                    firstCheckedItem = clickedItem;
                    firstCheckedState = !clickedItem.AssemblyRowData.IsChecked;
                    clickedItem.AssemblyRowData.IsChecked = firstCheckedState;
                    RaisePropertyChanged(nameof(VisibleConfigurations));
                    return;
                }
                // Find the indices of the previously selected item and the selected dataRow to see which way they go
                int firstselectedIndex = VisibleConfigurations.IndexOf(firstCheckedItem);
                int secondselectedIndex = VisibleConfigurations.IndexOf(clickedItem);
                // Check to ensure the indices are valid
                if (firstselectedIndex == -1 || secondselectedIndex == -1)
                {
                        // If either row is no longer visible, nothing changes and the anchor is
                        // kept for the next modifier click.
                        return;
                }
                // If not correct order, flip the indices
                if (firstselectedIndex > secondselectedIndex)
                {
                    int temp = secondselectedIndex;
                    secondselectedIndex = firstselectedIndex;
                    firstselectedIndex = temp;
                }
                // Loop through all the indices and either check or uncheck (depending on the firstselected state)
                for (int index = firstselectedIndex; index <= secondselectedIndex; index++)
                {
                    // The anchor's recorded state wins for every row, including the clicked one,
                    // whatever each row held before.
                    VisibleConfigurations[index].AssemblyRowData.IsChecked = firstCheckedState;
                }

                RaisePropertyChanged(nameof(VisibleConfigurations));
                // Clearing the anchor means the next modifier click starts a fresh range.
                firstCheckedItem = null;
                return;
            }

            // Clicking (not shift/ctrl) an item should reset the previously checked index and some variables
            firstCheckedItem = null;
            // A plain click toggles only that row and forgets any pending anchor.
            firstCheckedState = false;
            clickedItem.AssemblyRowData.IsChecked = !clickedItem.AssemblyRowData.IsChecked;
            RaisePropertyChanged(nameof(VisibleConfigurations));
        }
    }
}
