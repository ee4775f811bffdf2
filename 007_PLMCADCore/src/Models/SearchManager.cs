/*
 * Searches the component tree rooted at the repository's base component for text in component
 * names or CPN metadata, ignoring case. PerformSearchAsync runs the tree search and the
 * configuration search in parallel, then stores both result sets and the search text, and each
 * setter raises its change event. The second constructor copies these three values from another
 * manager without raising events, so a new instance can start from an existing search.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.Models
{
    public class SearchManager : ISearchManager
    {
        #region Constructor(s)

        public SearchManager(IUnityContainer container)
        {
            this.Container = container;
        }

        public SearchManager(ISearchManager initializingSearchManager, IUnityContainer container)
        {
            this._currentSearchValue = initializingSearchManager.CurrentSearchValue;
            this._currentComponentSearchResults = initializingSearchManager.CurrentComponentSearchResults;
            this._currentConfigurationSearchResults = initializingSearchManager.CurrentConfigurationSearchResults;
            this.Container = container;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Resolved from the container on every access, so each search uses whatever registration
        /// the container holds at that time.
        /// </summary>
        public IComponentRepo ComponentRepo => this.Container.Resolve<IComponentRepo>();

        public IUnityContainer Container { get; }


        private string _currentSearchValue;
        public string CurrentSearchValue
        {
            get => this._currentSearchValue;
            set
            {
                // Strings compare by value, so searching the same text again raises no event.
                if (this._currentSearchValue != value)
                {
                    this._currentSearchValue = value;
                    this.OnCurrentSearchValueChanged();
                }
            }
        }
        public event EventHandler CurrentSearchValueChanged;

        private IEnumerable<IComponent> _currentComponentSearchResults;
        public IEnumerable<IComponent> CurrentComponentSearchResults
        {
            get => this._currentComponentSearchResults;
            set
            {
                // This compares references. Each search builds a new collection, so the event
                // fires after every search even when the contents are identical.
                if (this._currentComponentSearchResults != value)
                {
                    this._currentComponentSearchResults = value;
                    this.OnCurrentComponentSearchResultsChanged();
                }
            }
        }
        public event EventHandler CurrentComponentSearchResultsChanged;


        private IEnumerable<IConfiguration> _currentConfigurationSearchResults;
        public IEnumerable<IConfiguration> CurrentConfigurationSearchResults
        {
            get => this._currentConfigurationSearchResults;
            set
            {
                if (this._currentConfigurationSearchResults != value)
                {
                    this._currentConfigurationSearchResults = value;
                    this.OnCurrentConfigurationSearchResultsChanged();
                }
            }
        }
        public event EventHandler CurrentConfigurationSearchResultsChanged;


        protected virtual void OnCurrentSearchValueChanged() => this.CurrentSearchValueChanged?.Invoke(this, EventArgs.Empty);
        protected virtual void OnCurrentComponentSearchResultsChanged() => this.CurrentComponentSearchResultsChanged?.Invoke(this, EventArgs.Empty);
        protected virtual void OnCurrentConfigurationSearchResultsChanged() => this.CurrentConfigurationSearchResultsChanged?.Invoke(this, EventArgs.Empty);

        #endregion


        #region Method(s)

        public async Task PerformSearchAsync(string userInput)
        {
            // Both searches run on thread-pool threads, and neither changes the tree.
            var componentSearchTask = Task.Run(() => this.TreeViewSearch(userInput));
            var configSearchTask = Task.Run(() => this.ConfigurationSearch(userInput));
            await Task.WhenAll(componentSearchTask, configSearchTask);
            // If either task throws, WhenAll rethrows before this point and none of the properties
            // change. The search text is set last, so handlers of its event see both result sets
            // already updated.
            this.CurrentComponentSearchResults = componentSearchTask.Result;
            this.CurrentConfigurationSearchResults = configSearchTask.Result;
            this.CurrentSearchValue = userInput;
        }


        public IEnumerable<IComponent> TreeViewSearch(string userInput)
        {
            // A null input becomes empty, and an empty string is found at index 0 of every name,
            // so every component is returned.
            userInput = userInput ?? "";
            List<IComponent> result = new List<IComponent>();
            this.PreOrderSearch(this.ComponentRepo.BaseComponent, userInput, result);
            return result;
        }

        public IEnumerable<IConfiguration> ConfigurationSearch(string userInput)
        {
            // As above, a null or empty input matches every component that has an active
            // configuration.
            userInput = userInput ?? "";
            return this.GridViewSearch(this.ComponentRepo.BaseComponent, userInput);
        }


        /// <summary>
        /// Collects the active configuration of each matching component in a depth-first walk. The
        /// HashSet keeps a configuration shared by several components only once and gives no
        /// ordering guarantee.
        /// </summary>
        private HashSet<IConfiguration> GridViewSearch(IComponent component, string userInput)
        {
            HashSet<IConfiguration> result = new HashSet<IConfiguration>();
            if (component is null)
            {
                return result;
            }

            // A component without an active configuration never matches, even when its name
            // contains the text.
            var nameMetadataIsMatch = component.ActiveConfiguration != null && component.Name.IndexOf(userInput, StringComparison.InvariantCultureIgnoreCase) >= 0;
            var cpnMetadataIsMatch = component.ActiveConfiguration != null && component.ActiveConfiguration.Metadata.Cpn != null
                                  && component.ActiveConfiguration.Metadata.Cpn.IndexOf(userInput, StringComparison.InvariantCultureIgnoreCase) >= 0;

            if (nameMetadataIsMatch
             || cpnMetadataIsMatch)
            {
                result.Add(component.ActiveConfiguration);
            }

            if (component.Children != null)
            {
                foreach (var part in component.Children)
                {
                    var childResult = this.GridViewSearch(part, userInput);
                    result.UnionWith(childResult);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns whether this component or any descendant matches. Matches are added to result in
        /// pre-order, together with every ancestor on the path to a match. Example: in A &gt; B
        /// &gt; C where only C matches, C yields [C], B yields [B, C] and A yields [A, B, C].
        /// </summary>
        private bool PreOrderSearch(IComponent component, string userInput, List<IComponent> result)
        {
            var nameMetadataIsMatch = component.Name.IndexOf(userInput, StringComparison.InvariantCultureIgnoreCase) >= 0;
            var cpnMetadataIsMatch = component.ActiveConfiguration != null && component.ActiveConfiguration.Metadata.Cpn != null
                                  && component.ActiveConfiguration.Metadata.Cpn.IndexOf(userInput, StringComparison.InvariantCultureIgnoreCase) >= 0;
            bool childrenContainsUserInput = false;
            // The children's matches are buffered here so they can be appended after this
            // component, which is added only once the children's outcome is known.
            List<IComponent> temporaryResult = new List<IComponent>();

            if (component.HasChildren)
            {
                foreach (var currentChildNode in component.Children)
                {
                    if (PreOrderSearch(currentChildNode, userInput, temporaryResult))
                    {
                        childrenContainsUserInput = true;
                    }
                }
            }

            if (nameMetadataIsMatch
             || cpnMetadataIsMatch
             || childrenContainsUserInput)
            {
                result.Add(component);
                result.AddRange(temporaryResult);
                return true;
            }

            return false;
        }
        #endregion
    }
}
