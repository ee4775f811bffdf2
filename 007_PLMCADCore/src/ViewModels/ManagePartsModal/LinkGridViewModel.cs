/*
 * Holds the results of the link search and keeps a single one of them selected. The constructor
 * subscribes to the search bar's SearchResultsChanged event, and each new result set replaces the
 * collection's contents. Every result's IsSelectedChanged is hooked, so selecting one result
 * deselects all the others.
 */
using PLM_CAD.Core.Models.Settings;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using Unity;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class LinkGridViewModel : BindableBase, ILinkGridViewModel
    {
        public IUnityContainer container { get; }

        public ObservableCollection<ILinkModalSearchResultViewModel> SearchResults { get; set; }

        private ILinkSearchBarViewModel linkSearchBarViewModel;

        public LinkGridViewModel(IUnityContainer Container,
                                 ILinkSearchBarViewModel linkSearchBarViewModel)
        {
            container = Container;
            this.linkSearchBarViewModel = linkSearchBarViewModel;
            this.linkSearchBarViewModel.SearchResultsChanged += LinkSearchBarViewModel_SearchResultsChanged;
            SearchResults = new ObservableCollection<ILinkModalSearchResultViewModel>();
        }

        /// <summary>
        /// The same collection instance is cleared and refilled, so bindings to SearchResults stay
        /// attached.
        /// </summary>
        private void LinkSearchBarViewModel_SearchResultsChanged(object sender, LinkSearchResultsChangedEventArgs e)
        {
            SearchResults.Clear();
            SearchResults.AddRange(e.Results);

            foreach (var result in SearchResults)
            {
                result.IsSelectedChanged += HandleSelectionChanged;
            }
        }

        /// <summary>
        /// This runs only when a result becomes selected. The deselect calls go through
        /// SetProgrammaticSelection to get past the user-only guard, and because deselection raises
        /// no event, the loop never re-enters here.
        /// </summary>
        private void HandleSelectionChanged(ILinkModalSearchResultViewModel selectedResult)
        {
            // Deselect all other items
            foreach (var result in SearchResults)
            {
                if (result != selectedResult)
                {
                    result.SetProgrammaticSelection(false); // Ensure no infinite recursion
                }
            }
        }

    }
}
