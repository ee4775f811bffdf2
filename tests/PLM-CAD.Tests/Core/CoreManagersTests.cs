/*
 * Builds a Unity container with singletons for the event aggregator, analytics client, release
 * manager, pull-part manager and component repository, plus the three API clients taken from the
 * shared cloud fixture. Tests resolve the managers from it and drive them with mocked
 * configurations whose documents and metadata record the calls made on them. Parts are first
 * created on the fixture's server, and results are checked both on returned values and in that
 * server's store, so the tests rely on the server keeping state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using Cynovia.PlmApi.Client;
using GraphQLCodeGen.GatewayTypes;
using Moq;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using PLM_CAD.Tests.Libs;
using Prism.Events;
using Unity;
using Xunit;
using Component = GraphQLCodeGen.Types.Component;

namespace PLM_CAD.Tests.Core
{
    /// <summary>
    /// The component repository, release manager and pull-part manager in a container registered as
    /// the core module and the CAD modules do, against the cloud stand-in. The configurations are
    /// doubles: the real ones need a CAD program. The REST client keeps its address in the static
    /// Consts.baseURL, hence the Desktop collection.
    /// </summary>
    [Collection("Desktop")]
    public class CoreManagersTests : IClassFixture<CloudApiFixture>
    {
        /// <summary>A CAD program's repository adds only the closing and reopening of its files.</summary>
        private class Repo : ComponentRepo
        {
            /// <summary>
            /// Repo adds nothing to ComponentRepo, so the tests exercise the base class exactly as
            /// it is inherited.
            /// </summary>
            public Repo(IUnityContainer container) : base(container) { }
        }

        /// <summary>
        /// An id the tests expect the server to hold no component for; the repository reports it
        /// and the release manager fails a save on it.
        /// </summary>
        private const string UnknownId = "000000000000000000000000";
        private readonly CloudApiFixture cloud;
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own container and its
        /// singletons carry no state over.
        /// </summary>
        private readonly IUnityContainer container = new UnityContainer();

        public CoreManagersTests(CloudApiFixture cloud)
        {
            this.cloud = cloud;
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IMixPanelClient, MixPanelClient>();
            container.RegisterSingleton<IReleaseManager, ReleaseManager>();
            container.RegisterSingleton<IPullPartManager, PullPartManager>();
            container.RegisterSingleton<IComponentRepo, Repo>();
            container.RegisterInstance<ICynoviaGraphQlClient>(cloud.Core());
            container.RegisterInstance<IGatewayClient>(cloud.Gateway());
            container.RegisterInstance<IPlmApiClient>(cloud.PlmApi(DateTime.UtcNow.AddHours(1)));
        }

        /// <summary>
        /// Creates a component in category "910" through the gateway; the returned id and revisions
        /// feed the mocked configurations.
        /// </summary>
        private async Task<CreateComponentOutput> NewPart(string name) =>
            (await cloud.Gateway().PullPartNumber(new CreateComponentInput { name = name, category = "910" })).Data.createComponent;

        /// <summary>
        /// Single throws unless exactly one component comes back, so a wrong id fails the test here
        /// rather than in an assertion.
        /// </summary>
        private async Task<Component> Remote(string id) => (await cloud.Core().GetComponentById(id)).Data.componentsByIds.Single();

        /// <summary>A configuration of a document at path, linked to the component id, with its grid row.</summary>
        private Mock<IConfiguration> Config(string id, string lastReleasedRevision = null, string path = null)
        {
            var document = new Mock<IDocument>();
            document.Setup(d => d.EventAggregator).Returns(container.Resolve<IEventAggregator>());
            document.Setup(d => d.LocalPath).Returns(path);
            var metadata = new Mock<IMetadata>();
            // The metadata name is "part " plus the id, e.g. "part 1" for id "1"; the save failure
            // message quotes this name.
            metadata.Setup(m => m.ID).Returns(id);
            metadata.Setup(m => m.Name).Returns("part " + id);
            metadata.Setup(m => m.LastReleasedRevision).Returns(lastReleasedRevision);
            var config = new Mock<IConfiguration>();
            config.Setup(c => c.Document).Returns(document.Object);
            config.Setup(c => c.Metadata).Returns(metadata.Object);
            // The row is built from the finished mock and then returned by AssemblyRowData, so
            // every read gets the same row and IsChecked changes on it are seen by the repository.
            var row = new AssemblyRowData(config.Object);
            config.Setup(c => c.AssemblyRowData).Returns(row);
            return config;
        }

        /// <summary>
        /// Only Id is set on the grid row, which is all AddToVariantGroup needs in these tests.
        /// </summary>
        private static IComponentGridItemViewModel Row(string id) => Mock.Of<IComponentGridItemViewModel>(r => r.Id == id);

        [Fact]
        public async Task FindsTheConfigurationsBehindCynoviaAndGetsTheirLatestData()
        {
            var repo = container.Resolve<IComponentRepo>();
            // current's recorded revision is its one created revision, so it matches the server;
            // behind gets a revision the server never gave.
            CreateComponentOutput current = await NewPart("Bracket"), behind = await NewPart("Plate");
            var upToDate = Config(current.id, current.revisions.Single());
            var outOfDate = Config(behind.id, "an older revision");

            // Four inputs: matching, out of date, no id, unknown id. Only the out-of-date one
            // lands in Item1, and Item2 holds a single message naming the unknown id, so the
            // id-less configuration yields neither.
            var result = await repo.CheckTheseComponentsUpToDate(new List<IConfiguration> { upToDate.Object, outOfDate.Object, Config(null).Object, Config(UnknownId).Object });

            Assert.Equal(new[] { outOfDate.Object }, result.Item1);
            Assert.Contains(UnknownId, Assert.Single(result.Item2));

            // A file still linked to this CAD program takes Cynovia's data; one that is not loses its properties.
            outOfDate.Setup(c => c.CheckVendorIsStillLinked(true, It.IsAny<Component>())).Returns(true);
            // Only outOfDate's vendor check is set to true; upToDate's loose mock returns false,
            // so it takes the unlinked path and has its custom properties cleared instead of being
            // updated.
            await repo.GetLatestFromCynovia(new List<IConfiguration> { upToDate.Object, outOfDate.Object });
            Mock.Get(outOfDate.Object.Metadata).Verify(m => m.Update(It.Is<Component>(c => c.id == behind.id && c.name == "Plate")));
            Mock.Get(upToDate.Object.Metadata).Verify(m => m.ClearCustomProperties(true));
            Mock.Get(upToDate.Object.Metadata).Verify(m => m.Update(It.IsAny<Component>()), Times.Never);
        }

        [Fact]
        public void FollowsTheLoadedBaseComponentAndTheCheckedRows()
        {
            var repo = container.Resolve<IComponentRepo>();
            var events = container.Resolve<IEventAggregator>();
            var root = Mock.Of<IComponent>();
            // The repository is resolved before this publish so it exists to receive the event,
            // which sets BaseComponent and makes the root the sole flat component.
            events.GetEvent<BaseComponentLoadedEvent>().Publish(root);
            Assert.Same(root, repo.BaseComponent);
            Assert.Equal(new[] { root }, repo.FlatComponents);

            var configs = new[] { Config("1").Object, Config("2").Object };
            foreach (var config in configs) repo.Configurations.Add(config);
            // CheckedConfigurations follows the rows' IsChecked, as unchecking one row shows right
            // after.
            repo.SelectAllConfigurations(true);
            Assert.Equal(configs, repo.CheckedConfigurations);
            configs[0].AssemblyRowData.IsChecked = false;
            Assert.Equal(new[] { configs[1] }, repo.CheckedConfigurations);

            IComponent closed = null;
            events.GetEvent<ComponentClosed>().Subscribe(c => closed = c);
            // Removing the root publishes ComponentClosed with that component and drops it from
            // FlatComponents.
            repo.HandleComponentRemoved(root);
            Assert.Same(root, closed);
            Assert.Empty(repo.FlatComponents);

            // CloseAll resets the base component and configurations, and the checked list empties
            // with them.
            repo.CloseAll();
            Assert.Null(repo.BaseComponent);
            Assert.Empty(repo.Configurations);
            Assert.Empty(repo.CheckedConfigurations);
        }

        [Fact]
        public async Task SaveAttachesTheExportsAndTheSourceFileToTheCurrentRevision()
        {
            var part = await NewPart("Hinge");
            // Both files share one random name, so runs cannot collide; finally deletes them even
            // if an assertion fails.
            string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sldprt"), step = Path.ChangeExtension(source, ".step");
            File.WriteAllText(source, "part");
            File.WriteAllText(step, "step");
            var config = Config(part.id, path: source);
            // The mock returns the prepared file only for Release level and revision "1", the same
            // values the save input passes; other arguments return null.
            config.Setup(c => c.ExportToStep(FileExportLevel.Release, "1")).Returns(step);
            try
            {
                // The PDF export fails (no drawing) and is left out; the unknown component fails the save.
                var result = await container.Resolve<IReleaseManager>().Save(new SaveInput
                {
                    ShouldIncludeProductionFiles = true, ShouldIncludeSourceFiles = true, FileExportLevel = FileExportLevel.Release,
                    FileExportTypes = new List<FileType> { FileType.Step, FileType.Pdf },
                    DocumentRevisions = new[]
                    {
                        new DocumentReleaseInfo { Config = config.Object, Revision = "1", Status = Status.DESIGN },
                        new DocumentReleaseInfo { Config = Config(UnknownId).Object, Revision = "1" },
                    },
                });

                // The save fails because of the unknown component, yet the known part's files were
                // still attached, as the next checks show.
                Assert.False(result.WasSuccessful);
                Assert.Equal($"part {UnknownId} is not in Cynovia.", result.FailureMessage);
                var links = (await Remote(part.id)).documentLinks;
                // STEP comes first, then the CAD source; no PDF link exists because that export
                // failed and was skipped.
                Assert.Equal(new GraphQLCodeGen.Types.DocumentType?[] { GraphQLCodeGen.Types.DocumentType.STEP, GraphQLCodeGen.Types.DocumentType.CAD }, links.Select(l => l.specs.type));
                // The blob behind the first link holds the STEP file's text, so the exported
                // file's bytes are what was uploaded.
                Assert.Equal("step", System.Text.Encoding.UTF8.GetString(cloud.Server.Store.Blobs[links[0].document.id]));
            }
            finally
            {
                File.Delete(source);
                File.Delete(step);
            }
        }

        [Fact]
        public async Task SaveAsRevisionReleasesAtTheGivenRevisionAndReportsOneThatDoesNotFollow()
        {
            var part = await NewPart("Shaft");
            var config = Config(part.id);
            var manager = container.Resolve<IReleaseManager>();
            // A local function so both calls send the same request at revision "1".
            SaveAsRevisionInput Input() => new SaveAsRevisionInput
            {
                Name = "Shaft release", NotificationList = "a@example.test, b@example.test", Vendor = CADProgram.Solidworks,
                DocumentRevisions = new[] { new DocumentReleaseInfo { Config = config.Object, Revision = "1", Status = Status.DESIGN } },
            };

            // The first release of a new part at "1" succeeds without a change order, sets the
            // remote revision and records a release listing the part.
            var released = await manager.SaveAsRevision(Input());

            Assert.True(released.WasSuccessful);
            Assert.False(released.ChangeOrderGenerated);
            Assert.Equal("1", (await Remote(part.id)).revisionValue);
            Assert.Contains(cloud.Server.Store.Releases, r => (string)r["name"] == "Shaft release" && r["components"].Any(c => (string)c == part.id));
            // The local metadata is refreshed from the released component.
            Mock.Get(config.Object.Metadata).Verify(m => m.Update(It.Is<Component>(c => c.revisionValue == "1")));

            // A second release at "1" fails because the new revision must follow the current one,
            // and "1" does not follow "1".
            var again = await manager.SaveAsRevision(Input());
            Assert.False(again.WasSuccessful);
            Assert.Equal("Revision 1 does not follow 1.", again.FailureMessage);
        }

        [Fact]
        public async Task CreatesTheNextFamilyOfAFamilyCategoryAndNoneOfAnUnknownOne()
        {
            var manager = container.Resolve<IPullPartManager>();
            // Two calls for one family category return different values, so each call takes a new
            // family.
            var first = await manager.CreateFamily("MP");
            var second = await manager.CreateFamily("MP");
            Assert.Equal("MP", first.familyCategory);
            Assert.NotEqual(first.value, second.value);
            // An unknown category gives null rather than throwing.
            Assert.Null(await manager.CreateFamily("ZZ"));
        }

        [Fact]
        public async Task AddsComponentsToTheFirstOnesVariantGroupButNotFromAnotherGroup()
        {
            var manager = container.Resolve<IPullPartManager>();
            CreateComponentOutput m3 = await NewPart("Screw M3"), m4 = await NewPart("Screw M4"), m5 = await NewPart("Screw M5");
            // Reads a component's variant group straight from the server's store.
            string Group(string id) => (string)cloud.Server.Store.Components.Single(c => (string)c["id"] == id)["variantGroup"];

            // The first call puts m3 and m4 in one group; the second call with m5 alone leaves m5
            // outside that group.
            Assert.True(await manager.AddToVariantGroup(new[] { Row(m3.id), Row(m4.id) }));
            Assert.True(await manager.AddToVariantGroup(new[] { Row(m5.id) }));

            Assert.Equal(Group(m3.id), Group(m4.id));
            // Rows from two different groups return false, and m3 and m5 stay in separate groups.
            Assert.False(await manager.AddToVariantGroup(new[] { Row(m3.id), Row(m5.id) }));
            Assert.NotEqual(Group(m3.id), Group(m5.id));
        }
    }
}
