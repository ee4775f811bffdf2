/*
 * Prepares the variants modal from a set of CAD documents. Initialize loads each document's
 * configurations, turns them into grid rows, aligns the rows on one category and wraps them in one
 * tab per document; all tabs share a single SearchManager. When no tabs result, the user is told
 * to add parameter tables for NX or configurations otherwise. The tab control is still created
 * over the possibly empty collection. Settings, clients and the event aggregator come from the
 * constructor and are passed to the rows and tabs.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Unity;

namespace PLM_CAD.Core.ViewModels.VariantsModal
{
    public class VariantsModalViewModel : IVariantsModalViewModel
    {
        private readonly IApplicationSettings applicationSettings;
        private readonly ICompanySettings companySettings;
        private readonly ICynoviaGraphQlClient graphQlClient;
        private readonly IGatewayClient gatewayClient;
        private readonly IComponentRepo componentRepo;
        private readonly IEventAggregator eventAggregator;
        private readonly IUser user;

        public VariantsModalViewModel(
            ICompanySettings companySettings,
            IApplicationSettings applicationSettings,
            ICynoviaGraphQlClient graphQlClient,
            IGatewayClient gatewayClient,
            IComponentRepo componentRepo,
            IUnityContainer container,
            IModalFactory modalFactory,
            IEventAggregator eventAggregator,
            IUser user
            )
        {
            this.companySettings = companySettings;
            this.graphQlClient = graphQlClient;
            this.gatewayClient = gatewayClient;
            this.componentRepo = componentRepo;
            this.Container = container;
            this.ModalFactory = modalFactory;
            this.applicationSettings = applicationSettings;
            this.eventAggregator = eventAggregator;
            this.user = user;
        }

        public ObservableCollection<VariantsGridTabControlItem> ComponentGridItemViewModels { get; set; }

        public IUnityContainer Container { get; }

        public IModalFactory ModalFactory { get; }

        public ManagePartsSearchBarViewModel ManagePartsSearchBarViewModel { get; private set; }

        public ManagePartsGridViewModel ManagePartsGridViewModel { get; private set; }

        public ManagePartsHeaderViewModel ManagePartsHeaderViewModel { get; set; }

        public VariantsGridTabControl VariantsGridTabControl { get; private set; }

        public void Initialize(IEnumerable<IDocument> documents)
        {
            // One SearchManager, wrapping the container's ISearchManager, is shared by all tabs
            // built in this call.
            SearchManager searchManager = new SearchManager(this.Container.Resolve<ISearchManager>(), this.Container);
            // A new collection is made on each call, so calling Initialize again replaces the
            // earlier tabs rather than adding to them.
            this.ComponentGridItemViewModels = new ObservableCollection<VariantsGridTabControlItem>();
            // A null documents argument is treated like an empty one: no tabs are built and the
            // message is shown.
            if (documents != null)
            {
                foreach (IDocument document in documents)
                {
                    // Runs before Configurations is read, so the rows cover every configuration
                    // the document reports.
                    document.GetAllConfigurations();
                    List<ComponentGridItemViewModel> items = document.Configurations.Select(c => new ComponentGridItemViewModel(c, companySettings, applicationSettings, this.eventAggregator, this.gatewayClient)).ToList();
                    // The first non-null category wins; for example, rows with categories null, A
                    // and B all become A, and rows that are all null are left as they are.
                    if (items.Any(c => c.Category != null))
                    {
                        Category category = items.First(c => c.Category != null).Category;
                        items.ForEach(c => c.Category = category);
                    }
                    var viewModelItems = new ObservableCollection<IComponentGridItemViewModel>();
                    viewModelItems.AddRange(items);
                    this.ComponentGridItemViewModels.Add(new VariantsGridTabControlItem(document, viewModelItems, Container, searchManager, companySettings, applicationSettings));
                }
            }
            // The count is of tabs, one per document, so the message appears only when documents
            // is null or yields nothing.
            if (this.ComponentGridItemViewModels.Count == 0)
            {
                if (applicationSettings.CADProgram == CADProgram.NX)
                {
                    MessageBox.Show("Add multiple parameter tables to your files to use the Variants Modal.", "No Eligible Files Detected");
                }
                else
                {
                    MessageBox.Show("Add multiple configurations to your files to use the Variants Modal.", "No Eligible Files Detected");
                }
            }
            // Built even when there are no tabs, so the view always has a tab control to bind to.
            this.VariantsGridTabControl = new VariantsGridTabControl(this.ComponentGridItemViewModels);
        }
    }
}
