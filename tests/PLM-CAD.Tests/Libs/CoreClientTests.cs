/*
 * Exercises the core GraphQL client against the server the fixture starts: component reads, part
 * number pulls and updates, families, the token's user, hosted PDM check-in and check-out, and
 * change orders. Every test signs in through cloud.Core, with the admin token unless another is
 * named. One server serves all tests in the class, so counters and stored parts carry over between
 * them; the asserts compare relative numbers or use names no other test pulls.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Cynovia.GraphQl.Client;
using Cynovia.GraphQl.Client.Extensions;
using GraphQLCodeGen.Types;
using Xunit;

namespace PLM_CAD.Tests.Libs
{
    /// <summary>The core GraphQL client (002) against the cloud stand-in.</summary>
    public class CoreClientTests : IClassFixture<CloudApiFixture>
    {
        private readonly CloudApiFixture cloud;

        public CoreClientTests(CloudApiFixture cloud) => this.cloud = cloud;

        /// <summary>
        /// Creates a component in category 910 as a PROTOTYPE counted EACH and returns
        /// createComponent from the response; errors are not checked here.
        /// </summary>
        private async Task<Component> Pull(CynoviaGraphQlClient client, string name) =>
            (await client.PullPartNumber(new CreateComponentInput { name = name, category = "910", status = DesignStatus.PROTOTYPE, unitOfMeasure = ComponentUnitMeasure.EACH })).Data.createComponent;

        [Fact]
        public async Task ReadsComponentsByIdsNameAndCpn()
        {
            var client = cloud.Core();
            Assert.True(client.IsConnected);
            var first = await Pull(client, "Gear Shaft");
            var second = await Pull(client, "Gear Shaft Long");

            // Ids asked in reverse creation order come back in that order.
            var byIds = (await client.GetComponentByIds(new[] { second.id, first.id })).Data.componentsByIds;
            // The lowercase full name finds exactly one part, while GetComponentsByName("Gear
            // Shaft") below returns both parts whose names contain it in a single page.
            var byName = (await client.GetComponentByName("gear shaft long")).Data.components.connection;
            var byCpn = (await client.GetComponentByCpn(first.cpn.displayValue)).Data.components.connection;
            var page = (await client.GetComponentsByName("Gear Shaft")).Data.components.connection;

            Assert.Equal(new[] { second.id, first.id }, byIds.Select(c => c.id));
            Assert.Equal(DesignStatus.PROTOTYPE, byIds[0].status);
            Assert.Equal(second.id, byName.edges.Single().node.id);
            Assert.Equal(first.id, byCpn.edges.Single().node.id);
            Assert.Equal(2, page.totalCount);
            Assert.False(page.pageInfo.hasNextPage);
        }

        [Fact]
        public async Task PullsPartNumbersInSequenceAndUpdatesAComponent()
        {
            var client = cloud.Core();
            var first = await Pull(client, "Spacer");
            var second = await Pull(client, "Washer");
            // Numbers are 910- followed by five digits.
            Assert.Matches(@"^910-\d{5}$", first.cpn.displayValue);
            // Substring(4) skips "910-", so if the first is 910-00007 the second must be
            // 910-00008.
            Assert.Equal(int.Parse(first.cpn.displayValue.Substring(4)) + 1, int.Parse(second.cpn.displayValue.Substring(4)));

            first.status = DesignStatus.PRODUCTION;
            first.procurement = ProcurementType.BUY;
            first.description = "Nylon spacer";
            // The whole edited component is sent back.
            var updated = await client.UpdateComponent(first);

            Assert.Null(updated.Errors);
            var read = (await client.GetComponentById(first.id)).Data.componentsByIds.Single();
            Assert.Equal(DesignStatus.PRODUCTION, read.status);
            Assert.Equal(ProcurementType.BUY, read.procurement);
            Assert.Equal("Nylon spacer", read.description);
            // The update is a newer sub-revision of the component's only revision.
            Assert.Equal(read.revisionHistory.Single().subRevisions.Single().id, read.GetLatestRevisionId());
        }

        [Fact]
        public async Task CreatesFamiliesAndNumbersPartsAfterThem()
        {
            var client = cloud.Core();
            // An MP family gets a value such as MP001, and a part pulled into it is numbered after
            // the family, as MP001-00001.
            var family = (await client.CreateNewFamily(new CreateFamilyInput { familyCategory = "MP" })).Data.createFamily;
            var part = (await client.PullPartNumber(new CreateComponentInput { name = "Bracket", family = family.value })).Data.createComponent;
            // An unknown family category returns an error naming it rather than throwing.
            var unknown = await client.CreateNewFamily(new CreateFamilyInput { familyCategory = "ZZ" });

            Assert.Matches(@"^MP\d{3}$", family.value);
            Assert.Contains((await client.GetFamilies()).Data.families, f => f.value == family.value && f.familyCategory == "MP");
            Assert.Equal(family.value + "-00001", part.cpn.displayValue);
            Assert.Contains("ZZ", unknown.Errors.Single().Message);
        }

        [Fact]
        public async Task ReadsTheTokensUserWithCompany()
        {
            // GetUserByIdAsync(null) returns the token's own user; the admin client then reads the
            // same user by its id. The reader is a plain PDM user because the fixture's admin
            // token was seen first.
            var client = cloud.Core("reader");
            var me = (await client.GetUserByIdAsync(null)).Data.userById;
            var again = (await cloud.Core().GetUserByIdAsync(me.id)).Data.userById;

            Assert.Equal(me.email, again.email);
            Assert.Equal(PdmUserRole.USER, me.cad.pdm.role);
            Assert.Equal(PdmType.CYNOVIA_HOSTED_PDM, me.cad.pdm.library.type);
            Assert.Contains(me.primaryCompany.categories, c => c.code == "910");
            // A counter length of 5 matches the five digits in 910- numbers.
            Assert.Equal(5, me.activeLibrary.cpnRules.component.counterLength);
        }

        [Fact]
        public async Task HostedPdmChecksInUploadsChecksOutAndSyncs()
        {
            var client = cloud.Core();
            var part = await Pull(client, "Housing");
            string path = "parts/housing.sldprt";
            var content = new byte[] { 1, 2, 3, 4 };

            // Check-in takes two steps: initiate returns an upload address per component, the
            // bytes are PUT there, and only then is the check-in completed; completing without the
            // upload fails, as the next test shows.
            var upload = (await client.InitiateCheckIn(new[] { part.id }, new[] { path }, false)).Data.cad.pdm.initiateCheckIn.Single();
            using (var http = new HttpClient())
            {
                (await http.PutAsync(upload.uploadUrl, new ByteArrayContent(content))).EnsureSuccessStatusCode();
                // The first completed check-in is revision 1, stored under the relative path
                // given.
                var checkedIn = (await client.CompleteCheckIn(new[] { part.id }, new[] { 0 }, new[] { path }, false)).Data.cad.pdm.completeCheckIn.Single();
                // Checking out after check-in locks the file to the admin token's user.
                var checkedOut = await client.CheckInOrOutFiles(PdmAction.CHECKOUT, new[] { part.id }, new[] { path }, false);
                // SyncData lists files for every component, so Single picks this part's entry.
                var synced = (await client.SyncData()).Data.cad.pdm.syncFiles.Single(s => s.plmId == part.id);

                Assert.Equal(part.id, upload.plmId);
                Assert.Equal(1, checkedIn.revision);
                Assert.Equal(path, checkedIn.relativeFilePath);
                Assert.Null(checkedOut.Errors);
                Assert.Equal("user1@cloudapi.test", ((User)checkedOut.Data.cad.pdm.performComponentAction.Single().lockOwner).email);
                Assert.Equal(PdmActorType.USER, synced.lockOwnerType);
                // The download address returns the uploaded bytes unchanged.
                Assert.Equal(content, await http.GetByteArrayAsync(synced.downloadUrl));
            }
        }

        [Fact]
        public async Task PdmRefusesLocksHeldByOthersAndMissingUploads()
        {
            var admin = cloud.Core();
            var other = cloud.Core("other");
            var part = await Pull(admin, "Cover");
            // Completed without any upload, so it returns an error.
            var neverUploaded = await admin.CompleteCheckIn(new[] { part.id }, new[] { 0 }, new[] { "cover.sldprt" }, false);
            // Check-in then check-out by the admin leaves the admin holding the lock the other
            // user then meets.
            await admin.CheckInOrOutFiles(PdmAction.CHECKIN, new[] { part.id }, new[] { "cover.sldprt" }, false);
            await admin.CheckInOrOutFiles(PdmAction.CHECKOUT, new[] { part.id }, new[] { "cover.sldprt" }, false);

            // Another token cannot check out a file locked by someone else; the error names the
            // lock holder.
            var taken = await other.CheckInOrOutFiles(PdmAction.CHECKOUT, new[] { part.id }, new[] { "cover.sldprt" }, false);
            // Asking to override the lock is refused for a non-admin token, and the message
            // mentions admin.
            var overridden = await other.InitiateCheckIn(new[] { part.id }, new[] { "cover.sldprt" }, true);

            Assert.Contains("No file was uploaded", neverUploaded.Errors.Single().Message);
            Assert.Contains("checked out by user1@cloudapi.test", taken.Errors.Single().Message);
            Assert.Contains("admin", overridden.Errors.Single().Message);
        }

        [Fact]
        public async Task SubmitsADraftChangeOrder()
        {
            var client = cloud.Core();
            var part = await Pull(client, "Lever");

            // An MCO change order is numbered MCO- with five digits and links to the part as a
            // draft.
            var order = (await client.SubmitDraftChangeOrder(ChangeOrderType.MCO, new[] { part.id })).Data.createChangeOrder;

            Assert.Matches(@"^MCO-\d{5}$", order.con.displayValue);
            var linked = (await client.GetComponentById(part.id)).Data.componentsByIds.Single().changeOrders.Single();
            Assert.Equal(order.id, linked.id);
            Assert.Equal(ChangeOrderStatus.DRAFT, linked.status);
        }
    }
}
