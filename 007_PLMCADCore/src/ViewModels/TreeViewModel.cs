/*
 * Supplies tree views with the component collections they bind to, and keeps the flat list in step
 * with the header search bar. The flat and checked lists are taken from the component repository
 * at construction. A SourceChanged event re-fetches the flat list, a search result rewrites it in
 * place and adjusts each row's expanded and visible flags, and sign-out empties it. IsSearching
 * follows the search bar's status event, and SearchFoundNoResults is set from each search result.
 */
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.EventArgModels;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.ViewModels.Header;
using PLM_CAD.Core.WPF.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    /// <summary>
    /// View model that contains abstract infomration used by tree views that display pdm data.
    /// </summary>
    public class TreeViewModel : BindableBase
    {
        public IComponentRepo ComponentRepo
        {
            get { return Container.Resolve<IComponentRepo>(); }
        }

        /// <summary>
        /// Using in View
        /// </summary>
        public ICompanySettings CompanySettings
        {
            get { return Container.Resolve<ICompanySettings>(); }
        }

        public HeaderSearchBarViewModel HeaderSearchBarViewModel
        {
            get { return Container.Resolve<HeaderSearchBarViewModel>(); }
        }

        public Unity.IUnityContainer Container { get; set; }

        public IEventAggregator EventAggregator
        {
            get { return Container.Resolve<IEventAggregator>(); }
        }

        private ObservableCollection<IComponent> flatComponents = new ObservableCollection<IComponent>();

        private ObservableCollection<IComponent> checkedComponents = new ObservableCollection<IComponent>();

        private bool isSearching;

        /// <summary>
        /// Indicates if search is complete but found no results.
        /// </summary>
        private bool searchFoundNoResults;

        public TreeViewModel(IUnityContainer container)
        {
            // Must come first, because every service getter used below resolves through Container.
            Container = container;

            //Subscription for Search Bar filtering new event
            HeaderSearchBarViewModel.SearchComponentsChanged += new EventHandler<SearchComponentsChangedEventArgs>(SearchBarViewModel_SearchComponentsChanged);
            EventAggregator.GetEvent<SourceChanged>().Subscribe(HandleSourceChanged);

            // Stores the collection object the repository returns, so later Clear and AddRange
            // calls change that object rather than a copy.
            FlatComponents = ComponentRepo.FlatComponents;
            CheckedComponents = ComponentRepo.CheckedComponents;

            IsSearching = false;
            SearchFoundNoResults = false;

            HeaderSearchBarViewModel.SearchStatusChanged += (object sender, bool isSearching) =>
            {
                IsSearching = isSearching;
            };

            // Clears in place instead of replacing the collection, so bindings keep the same
            // instance.
            EventAggregator.GetEvent<Events.Signedout>().Subscribe(() =>
            {
                // Manual removal of current component list
                if (FlatComponents != null)
                {
                    FlatComponents.Clear();
                }
            });
        }

        /// <summary>
        /// The flag passed with the event is ignored. Assigning through the property raises change
        /// notification when the repository hands back a different collection.
        /// </summary>
        private void HandleSourceChanged(bool notUsed)
        {
            FlatComponents = ComponentRepo.FlatComponents;
        }

        /// <summary>
        /// Replaces the list contents with the filtered rows; an empty filter result sets
        /// SearchFoundNoResults to true.
        /// </summary>
        private void SearchBarViewModel_SearchComponentsChanged(object sender, SearchComponentsChangedEventArgs args)
        {
            FlatComponents.Clear();
            FlatComponents.AddRange(args.FilteredComponents);
            SearchFoundNoResults = !args.FilteredComponents.Any();

            // Clearing the search collapses every component and hides all but the first in
            // AllComponents. With four components, index 0 stays visible but collapsed, and
            // indices 1 to 3 are hidden.
            if (args.ClearSearch)
            {
                for (int i = 0; i < ComponentRepo.AllComponents.Count; i++)
                {
                    ComponentRepo.AllComponents[i].AssemblyRowData.IsExpanded = false;
                    if (i > 0)
                    {
                        ComponentRepo.AllComponents[i].AssemblyRowData.IsVisible = false;
                    }
                }
            }
            else
            {
                // Otherwise each row now in the list is made visible, and is expanded only when
                // one of its own children is also in the filtered results. A matching parent
                // therefore opens to show a matching child, while a match with no matching child
                // stays collapsed.
                for (int i = 0; i < FlatComponents.Count; i++)
                {
                    IComponent parent = FlatComponents[i];
                    bool searchComponentsContainsChild = parent.Children.Any(child => args.FilteredComponents.Contains(child));
                    if (parent.HasChildren && searchComponentsContainsChild)
                    {
                        parent.AssemblyRowData.IsExpanded = true;
                    }
                    else
                    {
                        parent.AssemblyRowData.IsExpanded = false;
                    }
                    parent.AssemblyRowData.IsVisible = true;
                }
            }
        }

        private bool isFocused;

        private ObservableCollection<IComponent> fillRows;

        /// <summary>
        /// Fills out the amount of rows that should fill out the form. Filled rows will just have a white background so maintain alternative row pattern.
        /// </summary>
        public ObservableCollection<IComponent> FillRows { get { return fillRows; } set { SetProperty(ref fillRows, value); } }

        public bool IsFocused { get => isFocused; set => SetProperty(ref isFocused, value); }

        public bool IsSearching { get => isSearching; set => SetProperty(ref isSearching, value); }

        public bool SearchFoundNoResults { get => searchFoundNoResults; set => SetProperty(ref searchFoundNoResults, value); }

        public ObservableCollection<IComponent> FlatComponents
        {
            get { return flatComponents; }
            set { SetProperty(ref flatComponents, value); }
        }

        public ObservableCollection<IComponent> CheckedComponents
        {
            get { return checkedComponents; }
            set { SetProperty(ref checkedComponents, value); }
        }
    }
}
