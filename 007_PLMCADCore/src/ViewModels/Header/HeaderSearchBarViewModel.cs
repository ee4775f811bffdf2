/*
 * Runs the header's component search through the search manager and reports the outcome through
 * the search status, components-changed and configurations-changed events of the base search bar
 * model. The search runs only when a base component is loaded. Results are read back from the
 * manager after the awaited search, and the finally block clears the searching status even when
 * the search throws.
 */
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.EventArgModels;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace PLM_CAD.Core.ViewModels.Header
{
    /*Header Search Bar Databinding*/
    public class HeaderSearchBarViewModel : SearchBarViewModel
    {
        public HeaderSearchBarViewModel(IUnityContainer container) : base(container) { }

        public override ISearchManager SearchManager { get { return Container.Resolve<ISearchManager>(); } }

        public async override Task SearchForComponentAsync(string userInput)
        {
            // With no base component, the status is reported as not searching and no query is
            // sent.
            if (ComponentRepo.BaseComponent == null)
            {
                OnSearchStatusChanged(false);
                return;
            }

            OnSearchStatusChanged(true);
            try
            {
                await SearchManager.PerformSearchAsync(userInput);

                var componentResults = SearchManager.CurrentComponentSearchResults;
                var configResults = SearchManager.CurrentConfigurationSearchResults;

                OnSearchComponentsChanged(new SearchComponentsChangedEventArgs(componentResults, string.IsNullOrEmpty(userInput)));
                OnSearchConfigurationsChanged(new SearchConfigurationsChangedEventArgs(configResults));
            }
            finally
            {
                OnSearchStatusChanged(false);
            }
        }
    }
}
