/*
 * Tests the core view models by building each one directly over a Unity container and a mocked
 * component repository, then driving it through the header search bar, settings button, grid
 * clicks, tab command, PDM buttons, link search and release modal. The constructor registers one
 * instance or singleton of each shared service, so view models built separately in a test reach
 * the same event aggregator, search manager and header search bar. Each test fills the repository
 * before constructing the view models over it. The link search test is the only one that talks to
 * the fixture's server; the others use Moq objects alone.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GraphQLCodeGen.GatewayTypes;
using Moq;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.ViewModels;
using PLM_CAD.Core.ViewModels.Header;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using PLM_CAD.Core.ViewModels.ReleaseModal;
using PLM_CAD.Tests.Libs;
using Prism.Events;
using Prism.Regions;
using Unity;
using Xunit;

namespace PLM_CAD.Tests.Core
{
    /// <summary>
    /// The view models that load without WPF, in a container joined as the core and UI modules join
    /// it: one event aggregator, search manager, header search bar and tab control.
    /// </summary>
    public class ViewModelTests : IClassFixture<CloudApiFixture>
    {
        /// <summary>
        /// xUnit creates one fixture for the whole class, so parts pulled here stay on its server
        /// for later tests, while the class itself is built anew for each test, giving every test a
        /// fresh container and repository.
        /// </summary>
        private readonly CloudApiFixture cloud;
        private readonly UnityContainer container = new UnityContainer();
        private readonly Mock<IComponentRepo> repo = new Mock<IComponentRepo>();

        public ViewModelTests(CloudApiFixture cloud)
        {
            this.cloud = cloud;
            // SetupAllProperties makes the mocked repository keep the values the tests assign to
            // BaseComponent, FlatComponents, AllComponents and Configurations; without it those
            // assignments would be lost and the view models would see defaults.
            repo.SetupAllProperties();
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance(repo.Object);
            // Registered as one instance, so every view model that resolves ISearchManager from
            // this container shares it.
            container.RegisterInstance<ISearchManager>(new SearchManager(container));
            // Singletons so that each Resolve in a test returns the same object: the search test
            // resolves the search bar twice, and the tab test reads the tab control's state back
            // through a new GridViewViewModel.
            container.RegisterSingleton<HeaderSearchBarViewModel>();
            container.RegisterSingleton<MainViewTabControlViewModel>();
        }

        /// <summary>A tree row with its active configuration, document and PDM state.</summary>
        private static IComponent Row(string name, string cpn = null, ComponentPdmState? pdm = null, bool isChecked = false, params IComponent[] children)
        {
            // The configuration and the component share this one row data object, so a row checked
            // through a configuration in the grid reads as checked on the component too.
            var rowData = Mock.Of<IAssemblyRowData>(r => r.IsChecked == isChecked);
            var config = Mock.Of<IConfiguration>(c => c.Metadata == Mock.Of<IMetadata>(m => m.Cpn == cpn) && c.AssemblyRowData == rowData);
            // PdmFile stays null when no state is given; Row("C", "910-3", CheckedOut) gets a PDM
            // file whose state is CheckedOut.
            var document = Mock.Of<IDocument>(d => d.LocalPath == name && d.PdmFile == (pdm == null ? null : Mock.Of<IPdmFile>(f => f.PdmState == pdm.Value)));
            // Children wraps the params array, and HasChildren is true exactly when at least one
            // child is passed.
            return Mock.Of<IComponent>(c => c.Name == name && c.ActiveConfiguration == config && c.AssemblyRowData == rowData && c.Document == document
                && c.Children == new ObservableCollection<IComponent>(children) && c.HasChildren == children.Any());
        }

        [Fact]
        public async Task SearchFiltersTheTreeAndTheGridThroughTheOneHeaderSearchBar()
        {
            // Frame is the root over Bracket and Bolt, and only Bolt has a part number.
            IComponent bracket = Row("Bracket"), bolt = Row("Bolt", "910-00042"), root = Row("Frame", children: new[] { bracket, bolt });
            repo.Object.BaseComponent = root;
            repo.Object.FlatComponents = new ObservableCollection<IComponent> { root, bracket, bolt };
            repo.Object.AllComponents = repo.Object.FlatComponents;
            // The grid's configurations are the active configurations of the same three rows.
            repo.Object.Configurations = new ObservableCollection<IConfiguration>(repo.Object.FlatComponents.Select(c => c.ActiveConfiguration));
            var tree = new TreeViewModel(container);
            var grid = new GridViewViewModel(container);

            // "00042" matches only Bolt's part number, so the tree must keep Frame as its ancestor
            // and drop Bracket, while the grid keeps Bolt's configuration alone.
            await container.Resolve<HeaderSearchBarViewModel>().SearchForComponentAsync("00042");

            // The tree keeps the hit's ancestors and expands them; the grid lists the hit alone.
            Assert.Equal(new[] { root, bolt }, tree.FlatComponents);
            Assert.True(root.AssemblyRowData.IsExpanded);
            Assert.Equal(new[] { bolt.ActiveConfiguration }, grid.VisibleConfigurations);

            // "washer" matches no name or number, and both views report it though only the search
            // bar was called.
            await container.Resolve<HeaderSearchBarViewModel>().SearchForComponentAsync("washer");
            Assert.True(tree.SearchFoundNoResults);
            Assert.True(grid.SearchFoundNoResults);
        }

        [Fact]
        public void LoggingOutFromTheSettingsButtonEmptiesTheTreeAndTheGrid()
        {
            repo.Object.FlatComponents = new ObservableCollection<IComponent> { Row("Frame") };
            repo.Object.Configurations = new ObservableCollection<IConfiguration>(repo.Object.FlatComponents.Select(c => c.ActiveConfiguration));
            // Registered in this test alone, before the settings button view model is built over
            // the container.
            container.RegisterInstance(Mock.Of<IApplicationSettings>(a => a.Version == new ApplicationVersion("2.1.0")));
            var tree = new TreeViewModel(container);
            var grid = new GridViewViewModel(container);

            // Neither view model is handed to the button; the shared container is their only link,
            // yet the logout empties both.
            new SettingsButtonViewModel(container).ExecuteOnLogout.Execute();

            Assert.Empty(tree.FlatComponents);
            Assert.Empty(grid.VisibleConfigurations);
        }

        [Fact]
        public void ARangeClickInTheGridChecksEveryRowBetweenBothClicks()
        {
            // Five configurations, P0 to P4, each carrying its own row data.
            var rows = Enumerable.Range(0, 5).Select(i => Row("P" + i).ActiveConfiguration).ToList();
            repo.Object.Configurations = new ObservableCollection<IConfiguration>(rows);
            var grid = new GridViewViewModel(container);

            // Clicks at index 3 then index 1 with the same flags check indices 1, 2 and 3
            // inclusive, leaving 0 and 4 unchecked, so the range works when the second click lies
            // above the first.
            grid.HandleMultiSelect(rows[3], true, false);
            grid.HandleMultiSelect(rows[1], true, false);

            Assert.Equal(new[] { false, true, true, true, false }, rows.Select(r => r.AssemblyRowData.IsChecked));
        }

        [Fact]
        public void TheLibraryTabOpensTheGridViewForEveryViewModelThatAsks()
        {
            // The region manager must be registered before the tab control view model is resolved.
            var regions = new Mock<IRegionManager>();
            container.RegisterInstance(regions.Object);
            bool switched = false;
            // Subscribing on the shared aggregator before the command runs lets a publish during
            // navigation set the flag.
            container.Resolve<IEventAggregator>().GetEvent<SwitchToGridView>().Subscribe(() => switched = true);
            var tabs = container.Resolve<MainViewTabControlViewModel>();

            tabs.NavigateToTabCommand.Execute(MainViewTabs_e.Library);

            regions.Verify(r => r.RequestNavigate("GridViewRegion", "GridView"));
            Assert.True(switched);
            // A new grid view model sees the selected grid tab because the tab control is a
            // container singleton holding the state the command set.
            Assert.True(new GridViewViewModel(container).MainViewTabControlViewModel.IsGridViewTabSelected);
        }

        [Fact]
        public void TreeRowPdmButtonsFollowTheCheckedRows()
        {
            // A and B are checked and checked in; C is unchecked but checked out.
            repo.Object.FlatComponents = new ObservableCollection<IComponent>
            {
                Row("A", "910-1", ComponentPdmState.CheckedIn, true), Row("B", "910-2", ComponentPdmState.CheckedIn, true), Row("C", "910-3", ComponentPdmState.CheckedOut),
            };
            var buttons = new TreeViewCynoviaPdmButtonsViewModel(container);

            // C counts as checked out though unchecked; since both checked rows are checked in,
            // check out is enabled and check in is not.
            buttons.UpdatePdmStates();
            Assert.Equal(1, buttons.NumberOfCheckedOutFiles);
            Assert.True(buttons.IsCheckOutButtonEnabled);
            Assert.False(buttons.IsCheckInButtonEnabled);

            // A checked row without a part number cannot be checked out.
            repo.Object.FlatComponents.Add(Row("D", null, ComponentPdmState.CheckedIn, true));
            // Called again because the first result no longer reflects the repository; D is
            // checked and checked in but has no part number, which turns check out off even though
            // A and B still qualify.
            buttons.UpdatePdmStates();
            Assert.False(buttons.IsCheckOutButtonEnabled);
        }

        [Fact]
        public async Task LinkSearchListsCatalogPartsAndKeepsOneSelected()
        {
            // The gateway and the core client below both sign in with the admin token.
            var gateway = cloud.Gateway();
            foreach (var name in new[] { "Link Hinge A", "Link Hinge B" })
                await gateway.PullPartNumber(new CreateComponentInput { name = name, category = "Mechanical Part" });
            // The search bar takes the core client directly, and the grid takes the search bar,
            // which is how results reach the grid.
            var search = new LinkSearchBarViewModel(container, cloud.Core());
            var grid = new LinkGridViewModel(container, search);

            // The lowercase query matches both names, so matching ignores case; only these two
            // parts exist on this class's server.
            await search.SearchForComponentAsync("link hinge");
            // Selecting the second result after the first leaves only the second selected.
            grid.SearchResults[0].IsSelected = true;
            grid.SearchResults[1].IsSelected = true;

            // Sorted because the test does not fix the order the search returns.
            Assert.Equal(new[] { "Link Hinge A", "Link Hinge B" }, grid.SearchResults.Select(r => r.Name).OrderBy(n => n));
            Assert.Equal(new[] { false, true }, grid.SearchResults.Select(r => r.IsSelected));
        }

        /// <summary>
        /// GetLatestStatuses, which disables the statuses at or below the highest previous one, shows
        /// message boxes and cannot run without WPF; the enabled map is set here as it would.
        /// </summary>
        [Fact]
        public void ReleaseUpdateStatusSetsTheNextStatusOfTheCheckedRowsToAnEnabledOne()
        {
            // SetupAllProperties lets the NextStatus the modal assigns be read back from each
            // mock.
            var items = new[] { new Mock<IComponentGridItemViewModel>(), new Mock<IComponentGridItemViewModel>() };
            foreach (var item in items)
                item.SetupAllProperties();
            var modal = new ReleaseUpdateStatusModalViewModel(container, items.Select(i => i.Object));
            // Only statuses ordered after PROTOTYPE are enabled.
            modal.StatusEnabled = modal.Statuses.ToDictionary(s => s, s => s > Status.PROTOTYPE);

            // Choosing a disabled status is refused and leaves no selection.
            modal.SelectedStatus = Status.PROTOTYPE;
            Assert.Null(modal.SelectedStatus);
            modal.SelectedStatus = Status.PRODUCTION;
            // With PRODUCTION selected, UpdateStatus writes its display text into NextStatus of
            // every item passed to the modal.
            modal.UpdateStatus(null);

            Assert.All(items, i => Assert.Equal("Production", i.Object.NextStatus));
        }
    }
}
