/*
 * Exercises the gateway client on the preview GraphQL path, creating and changing components
 * through it and reading them back through a core client, which shows both APIs work on one store.
 * Covered are pulling, updating, renaming, archiving, linking, search, proposed revisions,
 * releases, variants and error messages. The local Pull gives every part the SWX-CAD vendor, which
 * is why parts pulled through it report as linked, unlike the part created without a vendor in the
 * linking test.
 */
using System.Linq;
using System.Threading.Tasks;
using Cynovia.APIGateway;
using Cynovia.APIGateway.Extensions;
using GraphQLCodeGen.GatewayTypes;
using Xunit;

namespace PLM_CAD.Tests.Libs
{
    /// <summary>The API gateway client (001) against the cloud stand-in, reading back through the core client.</summary>
    public class GatewayClientTests : IClassFixture<CloudApiFixture>
    {
        private readonly CloudApiFixture cloud;

        public GatewayClientTests(CloudApiFixture cloud) => this.cloud = cloud;

        private async Task<CreateComponentOutput> Pull(GatewayClient gateway, string name) =>
            (await gateway.PullPartNumber(new CreateComponentInput { name = name, category = "Mechanical Part", vendor = "SWX-CAD", archived = false })).Data.createComponent;

        [Fact]
        public async Task PullsAPartNumberAndReadsItBackThroughTheCore()
        {
            var gateway = cloud.Gateway();
            var created = await Pull(gateway, "Hinge");
            var core = (await cloud.Core().GetComponentById(created.id)).Data.componentsByIds.Single();

            Assert.Matches(@"^910-\d{5}$", created.cpn);
            Assert.Equal(core.cpn.displayValue, created.cpn);
            Assert.True(created.vendorInfo.isLinked);
            // GetLatestRevision asks the core client for the latest revision; right after creation
            // that is the id of the only revision.
            Assert.Equal(core.revisionHistory.Single().id, await created.GetLatestRevision(cloud.Core()));
        }

        [Fact]
        public async Task UpdatesRenamesAndArchivesAComponent()
        {
            var gateway = cloud.Gateway();
            var created = await Pull(gateway, "Clamp");

            // Changing status keeps the part number.
            var updated = (await gateway.UpdateComponent(created.id, new UpdateComponentInput { status = StatusInput.PROTOTYPE, description = "Steel" })).Data.updateComponent;
            // UpdateComponentName changes only the name: the "ignored" description does not
            // replace "Steel", as the core read shows.
            var renamed = (await gateway.UpdateComponentName(created.id, new UpdateComponentInput { name = "Clamp 2", description = "ignored" })).Data.updateComponent;
            // Delete archives: the core still returns the component, with archived set.
            await gateway.DeleteComponent(created.id);
            var core = (await cloud.Core().GetComponentById(created.id)).Data.componentsByIds.Single();

            Assert.Equal("PROTOTYPE", updated.status);
            Assert.Equal(created.cpn, updated.cpn);
            Assert.Equal("Clamp 2", renamed.name);
            Assert.Equal("Steel", core.description);
            Assert.True(core.archived);
            // The update leaves a newer latest revision than the one the component was created
            // with.
            Assert.NotEqual(created.revisions.Single(), await updated.GetLatestRevision(cloud.Core()));
        }

        [Fact]
        public async Task LinksAndUnlinksAnApplication()
        {
            var gateway = cloud.Gateway();
            var created = (await gateway.PullPartNumber(new CreateComponentInput { name = "Pin", category = "910" })).Data.createComponent;

            // Linking with appKey NX makes NX the current vendor; after unlinking, the core lists
            // NX among the previous vendors.
            var linked = (await gateway.LinkComponent(new LinkApplicationInput { id = created.id, appKey = "NX" })).Data.linkApplication;
            await gateway.UnlinkComponent(created.id);
            var vendors = (await cloud.Core().GetComponentById(created.id)).Data.componentsByIds.Single().vendorInfo;

            Assert.False(created.vendorInfo.isLinked);
            Assert.True(linked.vendorInfo.isLinked);
            Assert.Equal("NX", linked.vendorInfo.currentVendor.Single());
            Assert.False(vendors.isLinked);
            Assert.Equal(GraphQLCodeGen.Types.ComponentVendor.NX, vendors.previousVendors.Single());
        }

        [Fact]
        public async Task SearchesByNameWithoutItsSuffixOrByCpn()
        {
            var gateway = cloud.Gateway();
            var plate = await Pull(gateway, "PLATE-100");
            var other = await Pull(gateway, "PLATE-200");

            // The trailing "-02" is dropped before matching, so PLATE-100 is found and PLATE-200
            // is not.
            var bySuffixedName = (await gateway.SearchByNameOrCpn("PLATE-100-02")).Data.searchComponent;
            var byCpn = (await gateway.SearchByNameOrCpn(other.cpn)).Data.searchComponent;

            Assert.Equal(plate.id, bySuffixedName.Single().id);
            Assert.Equal("PLATE-200", byCpn.Single().name);
        }

        [Fact]
        public async Task ProposesTheNextRevisionForAStatus()
        {
            var gateway = cloud.Gateway();
            var created = await Pull(gateway, "Knob");

            async Task<string> Next(StatusInput status, string revision) => (await gateway.GetNextRevision(created.id, status, revision)).Data.getNextRevision.revision;

            Assert.Equal("1", await Next(StatusInput.PROTOTYPE, null));
            Assert.Equal("3", await Next(StatusInput.DESIGN, "2"));
            Assert.Equal("A", await Next(StatusInput.PRODUCTION, "2"));
            Assert.Equal("J", await Next(StatusInput.PRODUCTION, "H"));
            Assert.Equal("AA", await Next(StatusInput.PRODUCTION, "Y"));
        }

        [Fact]
        public async Task ReleasesAComponentAtARevision()
        {
            var gateway = cloud.Gateway();
            var created = await Pull(gateway, "Frame");
            // The release starts with the component in its list; Add builds the input that places
            // it at a given revision.
            var release = (await gateway.CreateRelease(new CreateReleaseInput { name = "Frame release", componentsList = new[] { created.id }.ToList() })).Data.createRelease;
            AddComponentToReleaseInput Add(string revision) => new AddComponentToReleaseInput
            {
                releaseId = release.relId,
                component = new AddComponentToReleaseComponentInput { id = created.id, revision = revision, status = StatusEnum.PRODUCTION, procurement = ProcurementEnum.MAKE, vendor = ComponentVendorEnum.SWX_CAD }
            };

            var added = (await gateway.AddComponentToRelease(Add("B"), null)).Data.addComponentToRelease;
            // Adding revision A after B is refused with a message, and the core keeps B with the
            // first add as its last release revision.
            var stale = await gateway.AddComponentsToRelease(Add("A"));
            var core = (await cloud.Core().GetComponentById(created.id)).Data.componentsByIds.Single();

            Assert.Equal(added.id, core.lastReleaseRevision.id);
            Assert.Equal("B", core.revisionValue);
            Assert.Equal(GraphQLCodeGen.Types.ProcurementType.MAKE, core.procurement);
            Assert.Equal(new[] { "Revision A does not follow B." }, gateway.GetErrorMessages(stale.Errors));
        }

        [Fact]
        public async Task GroupsVariants()
        {
            var gateway = cloud.Gateway();
            var root = await Pull(gateway, "Tube");
            var loose = await Pull(gateway, "Tube short");

            // The variant is a copy of the root, numbered as the root's number plus -01.
            var variant = (await gateway.CreateVariant(new CreateVariantInput { id = root.id, inheritVendorInfo = true })).Data.createVariant;
            // removedVariants is passed as an empty list alongside the one added variant.
            var added = (await gateway.AddToVariantGroup(new AddToVariantGroupInput { rootId = root.id, addedVariants = new[] { loose.id }.ToList(), removedVariants = new System.Collections.Generic.List<string>() })).Data.addToVariantGroup;
            var group = (await gateway.GetVariantGroup(added.variantGroupId)).Data.getVariants.data;
            var copy = (await cloud.Core().GetComponentById(variant.componentId)).Data.componentsByIds.Single();

            Assert.Equal(root.id, group.primaryVariant);
            // The group lists the root first, then the created variant, then the added one.
            Assert.Equal(new[] { root.id, variant.componentId, loose.id }, group.items.Select(i => i.id));
            Assert.Equal(root.cpn + "-01", copy.cpn.displayValue);
        }

        [Fact]
        public async Task ReadsErrorMessagesOfRefusedRequests()
        {
            var refused = new GatewayClient();
            // Initialized with an empty token, so it reports not connected and its requests come
            // back Unauthorized.
            refused.Initialize(cloud.Server.BaseUrl + "graphql/preview", "", cloud.Core());
            var gateway = cloud.Gateway();

            var noToken = await refused.SearchByNameOrCpn("PLATE-100");
            // An unknown id returns a not-found error instead of throwing; GetErrorMessages turns
            // the errors into plain messages.
            var missing = await gateway.UpdateComponent("no-such-id", new UpdateComponentInput { name = "x" });

            Assert.False(refused.IsConnected);
            Assert.Contains("Unauthorized", refused.GetErrorMessages(noToken.Errors).Single());
            Assert.Equal(new[] { "Component no-such-id not found." }, gateway.GetErrorMessages(missing.Errors));
        }
    }
}
