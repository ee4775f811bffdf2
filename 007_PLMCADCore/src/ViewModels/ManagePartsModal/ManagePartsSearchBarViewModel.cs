/*
 * Search bar for the manage parts modal. It runs searches through the injected search manager and
 * publishes the component and configuration results as events. Each search is bracketed by search
 * status notifications, and the starting text is taken from the container's search manager.
 */
using System;
using System.Threading.Tasks;
using Cynovia;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.EventArgModels;
using PLM_CAD.Core.Models.Settings;
using Prism.Events;
using Unity;
using Unity.Resolution;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class ManagePartsSearchBarViewModel : SearchBarViewModel
    {
        private ISearchManager searchManager;

        public ManagePartsSearchBarViewModel(IUnityContainer container, ISearchManager searchManager) : base(container)
        {
            this.searchManager = searchManager;
            // The initial text is read from the ISearchManager the container resolves, not from
            // the injected instance stored above.
            var currentSearchManager = container.Resolve<ISearchManager>();
            UserInput = currentSearchManager.CurrentSearchValue;
        }

        public override ISearchManager SearchManager => this.searchManager;

        public override async Task SearchForComponentAsync(string userInput)
        {
            //NOTE: No search is performed while the base document has no matching component.
            if (ComponentRepo.BaseComponent == null)
            {
                // Without a base component the status is reset to false and no result events are
                // raised.
                OnSearchStatusChanged(false);
                return;
            }

            // The status is set to true before searching. The finally block sets it back to false
            // even when PerformSearchAsync throws, and that exception still propagates to the
            // caller.
            OnSearchStatusChanged(true);
            try
            {
                await this.SearchManager.PerformSearchAsync(userInput);
                var components = this.SearchManager.CurrentComponentSearchResults;
                var configurations = this.SearchManager.CurrentConfigurationSearchResults;

                // The second argument flags a null or empty search text, such as a cleared search
                // box.
                OnSearchComponentsChanged(new SearchComponentsChangedEventArgs(components, string.IsNullOrEmpty(userInput)));
                OnSearchConfigurationsChanged(new SearchConfigurationsChangedEventArgs(configurations));
            }finally
            {
                OnSearchStatusChanged(false);
            }
        }
    }
}
