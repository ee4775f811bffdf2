/*
 * The release dialog's view model wraps each configuration in a grid row and builds one filtered
 * search manager, which the search bar and the grid both use, with the header sitting over the
 * grid. Check changes in the grid raise CanRelease and CanSave again so that bindings follow.
 * Release and Save both read the grid's checked rows and fill the same input with the vendor, file
 * flags and export types. They then send it through the release manager and show a message box on
 * failure. Initialize must run first, because the grid and the row collection are null until it
 * does.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Unity;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    /// <summary>
    /// Builds the release dialog like the parts dialog: a search bar, the release grid and its
    /// header over one row per configuration. Release saves the checked rows as a new revision at
    /// their next revision and status; Save uploads them at their current revision.
    /// </summary>
    public class ReleaseModalViewModel : BindableBase, IReleaseModalViewModel
    {
        /// <summary>
        /// These are captured from the constructor and handed to each row and sub view model that
        /// Initialize creates.
        /// </summary>
        private readonly ICompanySettings companySettings;
        private readonly IApplicationSettings applicationSettings;
        private readonly ICynoviaGraphQlClient graphQlClient;
        private readonly IGatewayClient gatewayClient;
        private readonly IModalFactory modalFactory;
        private readonly IEventAggregator eventAggregator;
        private readonly IReleaseManager releaseManager;

        public IUnityContainer Container { get; }

        public ReleaseModalViewModel(
            ICompanySettings companySettings,
            IApplicationSettings applicationSettings,
            ICynoviaGraphQlClient graphQlClient,
            IGatewayClient gatewayClient,
            IModalFactory modalFactory,
            IEventAggregator eventAggregator,
            IReleaseManager releaseManager,
            IUnityContainer container)
        {
            this.companySettings = companySettings;
            this.applicationSettings = applicationSettings;
            this.graphQlClient = graphQlClient;
            this.gatewayClient = gatewayClient;
            this.modalFactory = modalFactory;
            this.eventAggregator = eventAggregator;
            this.releaseManager = releaseManager;
            Container = container;
        }

        public ObservableCollection<IComponentGridItemViewModel> Components { get; private set; }

        public ReleaseSearchBarViewModel ReleaseSearchBarViewModel { get; private set; }

        public ReleaseGridViewModel ReleaseGridViewModel { get; private set; }

        public ReleaseHeaderViewModel ReleaseHeaderViewModel { get; private set; }

        /// <summary>
        /// Set by Initialize; FillSaveInput reads it to decide whether production files go into the
        /// upload.
        /// </summary>
        bool fullRelease;
        public bool FullRelease
        {
            get => fullRelease;
            set => SetProperty(ref fullRelease, value);
        }

        /// <summary>
        /// Rows are checked and the server accepted each one's next revision.
        /// </summary>
        public bool CanRelease => CanSave && ReleaseGridViewModel.CheckedItems.All(i => i.IsNextRevisionValid);

        /// <summary>
        /// Before Initialize the grid is null, so this is false, and CanRelease short-circuits to
        /// false without touching the grid.
        /// </summary>
        public bool CanSave => ReleaseGridViewModel?.CheckedItems.Any() == true;

        DelegateCommand releaseCommand;
        /// <summary>
        /// Each command is built on first access and reused after that; neither is given a
        /// can-execute check.
        /// </summary>
        public DelegateCommand ReleaseCommand => releaseCommand ?? (releaseCommand = new DelegateCommand(Release));

        DelegateCommand saveCommand;
        public DelegateCommand SaveCommand => saveCommand ?? (saveCommand = new DelegateCommand(Save));

        /// <summary>
        /// This public wrapper lets code holding this view model refresh a binding by name, since
        /// RaisePropertyChanged itself is protected.
        /// </summary>
        public void RaisePropertyChangedExternal(string name)
        {
            RaisePropertyChanged(name);
        }

        public void Initialize(IEnumerable<IConfiguration> components, bool fullRelease)
        {
            FullRelease = fullRelease;
            // There is one row per configuration, in the order given.
            Components = new ObservableCollection<IComponentGridItemViewModel>(components.Select(c => new ComponentGridItemViewModel(c, companySettings, applicationSettings, eventAggregator, gatewayClient)));

            // A single instance is passed to both the search bar and the grid, so they share one
            // search state.
            var filteredSearchManager = new SearchManager(Container.Resolve<ISearchManager>(), Container);
            ReleaseSearchBarViewModel = new ReleaseSearchBarViewModel(Container, filteredSearchManager);
            ReleaseGridViewModel = new ReleaseGridViewModel(Components, Container, filteredSearchManager, companySettings, applicationSettings, this, fullRelease);
            ReleaseHeaderViewModel = new ReleaseHeaderViewModel(graphQlClient, ReleaseGridViewModel, modalFactory, companySettings, Container, fullRelease);

            // CanRelease and CanSave are computed and have no setters, so bindings only learn of
            // new values when this handler raises them after a row's check changes.
            ReleaseGridViewModel.ComponentCheckedChanged += delegate
            {
                RaisePropertyChanged(nameof(CanRelease));
                RaisePropertyChanged(nameof(CanSave));
            };
        }

        /// <summary>
        /// Saves the checked rows as a new revision at their next revision and status, under a
        /// release name built from their components.
        /// </summary>
        private async void Release()
        {
            // The release name is built from the components of every checked configuration, with
            // an empty string as the second argument.
            var items = ReleaseGridViewModel.CheckedItems;
            var response = await releaseManager.SaveAsRevision(FillSaveInput(new SaveAsRevisionInput
            {
                Name = releaseManager.GetReleaseName(items.SelectMany(i => i.Config.Components), string.Empty),
                Description = string.Empty,
            }, items.Select(i => new DocumentReleaseInfo { Config = i.Config, Revision = i.NextRevision, Status = i.NextStatus.ToCynoviaStatus() })));
            // Only a failure gives feedback here; a successful release shows nothing.
            if (!response.WasSuccessful)
            {
                MessageBox.Show(response.FailureMessage, "Release Error");
            }
        }

        /// <summary>
        /// Uploads the checked rows' files at their current revision and status.
        /// </summary>
        private async void Save()
        {
            // Unlike Release, each row keeps the revision and status already in its metadata.
            var response = await releaseManager.Save(FillSaveInput(new SaveInput(),
                ReleaseGridViewModel.CheckedItems.Select(i => new DocumentReleaseInfo { Config = i.Config, Revision = i.Config.Metadata.Revision, Status = i.Config.Metadata.Status })));
            if (!response.WasSuccessful)
            {
                MessageBox.Show(response.FailureMessage, "Save Error");
            }
        }

        /// <summary>
        /// A full release includes the production files; the file types come from the company.
        /// </summary>
        private T FillSaveInput<T>(T input, IEnumerable<DocumentReleaseInfo> revisions) where T : SaveInput
        {
            // The same settings apply to Save and Release; only the derived input type and the
            // revisions differ.
            input.Vendor = applicationSettings.CADProgram;
            input.ShouldIncludeProductionFiles = FullRelease;
            input.ShouldIncludeSourceFiles = companySettings.ShouldUploadSourceFilesOnCheckin;
            // The export level is Release for both commands.
            input.FileExportLevel = FileExportLevel.Release;
            input.FileExportTypes = companySettings.ReleaseFileTypes.ToList();
            // ToList runs the lazy Select here, so each row's revision and status are read at fill
            // time, before the request is sent.
            input.DocumentRevisions = revisions.ToList();
            return input;
        }
    }
}
