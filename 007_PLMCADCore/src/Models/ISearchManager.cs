    namespace PLM_CAD.Core.Models
    {
        using System;
        using System.Collections.Generic;
        using System.Threading.Tasks;
        using PLM_CAD.Core.Models.Components;

        /// <summary>
        /// Interface for MyDataGridControl_ViewModel.
        /// </summary>
        public interface ISearchManager
        {
            /// <summary>
            /// Gets or sets a string holding the value that is currently searched.
            /// </summary>
            string CurrentSearchValue { get; set; }

            /// <summary>
            /// Gets or sets a list of strings holding the results of the current search.
            /// </summary>
            IEnumerable<IComponent> CurrentComponentSearchResults { get; set; }

            /// <summary>
            /// Gets or sets configuration search results.
            /// </summary>
            IEnumerable<IConfiguration> CurrentConfigurationSearchResults { get; set; }

            /// <summary>
            /// An event to notify that a clear has been requested
            /// through new string being added as an input.
            /// </summary>
            event EventHandler CurrentSearchValueChanged;

            /// <summary>
            /// An event to notify that currentSearchResults have updated.
            /// </summary>
            event EventHandler CurrentComponentSearchResultsChanged;

            /// <summary>
            /// An event to notify that CurrentConfigurationSearchResults have updated.
            /// </summary>
            event EventHandler CurrentConfigurationSearchResultsChanged;

            /// <summary>
            /// Searches for a component based on user input.
            /// </summary>
            /// <param name="userInput">The user given input.</param>
            Task PerformSearchAsync(string userInput);
        }
    }
