/*
 * Debounces typing in the link search box and turns each settled query into search result view
 * models. Every change to UserInput restarts a half-second DispatcherTimer. When the timer ticks,
 * it stops itself and searches components by name using the text current at that moment. The
 * results are published through SearchResultsChanged; empty input or no matches publish an empty
 * list.
 */
using Cynovia.GraphQl.Client;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Unity;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class LinkSearchBarViewModel : BindableBase, ILinkSearchBarViewModel 
    {

        private DispatcherTimer searchTimer;

        private string userInput = "";

        public LinkSearchBarViewModel(IUnityContainer container, ICynoviaGraphQlClient gatewayClient)
        {
            Container = container;
            GraphQlClient = gatewayClient;
            searchTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(0.5) // 500 ms delay for searching
            };
            // Stopping first makes the timer fire once per pause, and it fires again only after
            // the next input change restarts it.
            searchTimer.Tick += async (sender, e) => {
                searchTimer.Stop();
                await SearchForComponentAsync(userInput);
            };
        }

        public string UserInput
        {
            get { return userInput; }
            set
            {
                // Stop followed by Start resets the interval. For example, typing "bolt" quickly
                // triggers one search for "bolt" 500 ms after the last change, not four searches.
                SetProperty(ref userInput, value);
                // Restart the timer on every keystroke
                searchTimer.Stop();
                searchTimer.Start();

            }
        }

        public IUnityContainer Container { get; }
        public ICynoviaGraphQlClient GraphQlClient { get; }
        public event EventHandler<LinkSearchResultsChangedEventArgs> SearchResultsChanged;

        protected void OnSearchComponentsChanged(LinkSearchResultsChangedEventArgs args)
        {
            SearchResultsChanged?.Invoke(this, args);
        }


        public async Task SearchForComponentAsync(string userInput)
        {
            // Clear previous search results
            if (string.IsNullOrEmpty(userInput))
            {
                // Empty input sends an empty result set without calling the API, which empties the
                // subscriber's list.
                OnSearchComponentsChanged(new LinkSearchResultsChangedEventArgs(new List<ILinkModalSearchResultViewModel>()));
                return;
            }

            var foundComps = await GraphQlClient.GetComponentsByName(userInput);

            // This matches only when the edges are a List of ComponentEdge with at least one
            // entry. A null anywhere in the chain, or no edges, falls through to the empty result
            // below.
            if (foundComps?.Data?.components?.connection?.edges is List<GraphQLCodeGen.Types.ComponentEdge> componentEdges
                && componentEdges.Any())
            {
                // The Select is deferred, so view models are created when a subscriber enumerates
                // Results, and fresh ones are created on each enumeration.
                IEnumerable<LinkModalSearchResultViewModel> viewModels = componentEdges.Select(edge => new LinkModalSearchResultViewModel(edge.node));

                OnSearchComponentsChanged(new LinkSearchResultsChangedEventArgs(viewModels));
            }
            else
            {
                OnSearchComponentsChanged(new LinkSearchResultsChangedEventArgs(new List<ILinkModalSearchResultViewModel>()));

            }
        }
    }
}
