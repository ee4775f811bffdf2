/*
 * Assembles the manage-parts modal. Initialize wraps each configuration in a grid row view model
 * and starts a background check for outdated children. It then builds the search bar, grid and
 * header view models around one SearchManager built from the container's. The grid's checked event
 * is forwarded as this class's ComponentCheckedChanged. The background check's cancellation token
 * lives on the component repository, so starting a new check first cancels a running one.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.ViewModels.Buttons;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class ManagePartsModalViewModel : IManagePartsModalViewModel
    {
        private readonly IApplicationSettings applicationSettings;
        private readonly ICompanySettings companySettings;

        private readonly ICynoviaGraphQlClient graphQlClient;
        private readonly IGatewayClient gatewayClient;
        private readonly IComponentRepo componentRepo;
        private readonly IEventAggregator eventAggregator;
        private readonly IUser user;

        public IUnityContainer Container { get; }
        public IModalFactory ModalFactory { get; }
        /// <summary>
        /// Resolved from the container on every read, separately from the injected componentRepo
        /// field. The background check uses this property.
        /// </summary>
        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();
        public NLog.ILogger Logger => NLog.LogManager.GetCurrentClassLogger();

        public event EventHandler ComponentCheckedChanged;
        public ManagePartsModalViewModel(
            ICompanySettings companySettings,
            IApplicationSettings applicationSettings,
            ICynoviaGraphQlClient graphQlClient,
            IGatewayClient gatewayClient,
            IComponentRepo componentRepo,
            IUnityContainer container,
            IModalFactory modalFactory,
            IEventAggregator eventAggregator,
            IUser user)
        {
            this.companySettings = companySettings;
            this.graphQlClient = graphQlClient;
            this.gatewayClient = gatewayClient;
            this.componentRepo = componentRepo;
            Container = container;
            ModalFactory = modalFactory;
            this.applicationSettings = applicationSettings;
            this.eventAggregator = eventAggregator;
            this.user = user;
        }

        /// <summary>
        /// A null argument leaves Components as it was, which is null on a first call. The grid
        /// then starts empty and no outdated check runs.
        /// </summary>
        public void Initialize(IEnumerable<IConfiguration> components)
        {

            // since we're using the Child Components tab, we need to check their revisions
            if (components != null)
            {
                CheckChildrenAreUpToDate(components.ToList());

                // We need to capture the components as ComponentGridItems so we can add the checkbox in the Grid
                var componentGridItems = components.Select(c => new ComponentGridItemViewModel(c, companySettings, applicationSettings, eventAggregator, gatewayClient)).ToList();
                Components = new ObservableCollection<IComponentGridItemViewModel>(componentGridItems);
            }

            // Initialize filtered search manager
            var filteredSearchManager = new SearchManager(Container.Resolve<ISearchManager>(), Container);

            // Use filtered search manager for all ViewModels
            ManagePartsSearchBarViewModel = new ManagePartsSearchBarViewModel(Container, filteredSearchManager);
            ManagePartsGridViewModel = new ManagePartsGridViewModel(Components, Container, filteredSearchManager, companySettings, applicationSettings);

            ManagePartsHeaderViewModel = new ManagePartsHeaderViewModel(Container, ManagePartsGridViewModel);

            // Forwards with this modal as the sender and empty event data.
            ManagePartsGridViewModel.ComponentCheckedChanged += delegate
            {
                ComponentCheckedChanged?.Invoke(this, EventArgs.Empty);
            };
        }
        /// <summary>
        /// Cancels any earlier check, then stores a fresh token source on the repository. An empty
        /// list still replaces the source but starts no task, so TaskCheckChildrenAreUpToDate keeps
        /// its previous value.
        /// </summary>
        public void CheckChildrenAreUpToDate(List<IConfiguration> configs)
        {
            StopCheckingIfComponentRepoIsUpToDate();
            ComponentRepo.CancellationTokenSourceCheckComponentRepo = new System.Threading.CancellationTokenSource();

            if (configs.Count > 0)
            {
                // The token given to Task.Run only keeps the work from starting if it is cancelled
                // first; the delegate itself does not receive it.
                TaskCheckChildrenAreUpToDate = System.Threading.Tasks.Task.Run(async () =>
                {
                    var outdatedComponents = await ComponentRepo.CheckTheseComponentsUpToDate(configs.ToList());
                    // Item1 of the returned tuple holds the outdated configurations, which are
                    // shown only when there are any.
                    if (outdatedComponents != null && outdatedComponents.Item1.Count > 0)
                    {
                        ComponentRepo.ShowOutOfDateComponents(outdatedComponents.Item1);
                    }
                    return;
                }, ComponentRepo.CancellationTokenSourceCheckComponentRepo.Token);
            }
        }

        public void StopCheckingIfComponentRepoIsUpToDate()
        {
            try
            {
                if (ComponentRepo.CancellationTokenSourceCheckComponentRepo != null)
                {
                    // A null task counts as not completed, so a stored token source is still
                    // cancelled when no task has run.
                    if (TaskCheckChildrenAreUpToDate?.IsCompleted != true)
                    {
                        if (TaskCheckChildrenAreUpToDate?.IsCanceled != true)
                        {
                            ComponentRepo.CancellationTokenSourceCheckComponentRepo?.Cancel();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Cancellation failures are logged and not rethrown, so starting a new check
                // continues.
                Logger.Error("Exception canceling CheckChildrenAreUpToDate: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        public System.Threading.Tasks.Task TaskCheckChildrenAreUpToDate { get; set; }

        public ObservableCollection<IComponentGridItemViewModel> Components { get; private set; }

        public ManagePartsSearchBarViewModel ManagePartsSearchBarViewModel { get; private set; } = null;

        public ManagePartsGridViewModel ManagePartsGridViewModel { get; private set; } = null;

        public ManagePartsHeaderViewModel ManagePartsHeaderViewModel { get; set; }

        public void NotifyCheckedComponentsChanged()
        {
            // The event carries no payload, so subscribers must read the checked state themselves.
            eventAggregator.GetEvent<CheckedComponentsUpdatedEvent>().Publish();
        }
    }
}
