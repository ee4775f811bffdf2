/*
 * Exercises the REST client from the fixture's PlmApi factory against the fixture's server, whose
 * Store the assertions read directly. Each test builds its own client with a session expiry. One
 * hour ahead gives a live session, while a past time or an empty token makes the client throw
 * before anything is sent. The first test uploads files, links one to a component through the
 * gateway and reads the link back through the core client, so the upload ids must match what the
 * gateway stores. The second test checks revision validation and an analytics post.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cynovia.PlmApi.Client;
using GraphQLCodeGen.GatewayTypes;
using PLM_CAD.Core.Web.Models.Json.v1.DocumentResponse.DocumentResponse;
using PLM_CAD.Core.Web.Models.Json.v1.ImagesResponse;
using PLM_CAD.Core.Web.Models.Json.v1.ValidateRevisionResponse;
using Xunit;

namespace PLM_CAD.Tests.Libs
{
    /// <summary>
    /// The REST client (004) against the cloud stand-in. It keeps its address in the static
    /// Consts.baseURL, so these tests share the Desktop collection with the other users of Consts.
    /// </summary>
    [Collection("Desktop")]
    public class PlmApiClientTests : IClassFixture<CloudApiFixture>
    {
        /// <summary>
        /// xUnit creates one class fixture for all tests in this class, so each test creates its
        /// own component instead of relying on data left by another test.
        /// </summary>
        private readonly CloudApiFixture cloud;

        public PlmApiClientTests(CloudApiFixture cloud) => this.cloud = cloud;

        [Fact]
        public async Task UploadsAnImageAndADocumentThatAComponentThenLinks()
        {
            // The expiry is one hour ahead so the session check passes; compare the expired client
            // built in the last test.
            var client = cloud.PlmApi(DateTime.UtcNow.AddHours(1));
            // Both temp paths share one GUID stem and differ only by extension, which keeps
            // parallel runs apart and lets the finally block delete both.
            string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png"), document = Path.ChangeExtension(image, ".sldprt");
            // The stored blob is later compared byte for byte with this same array, showing the
            // upload sends the file's raw content.
            File.WriteAllBytes(image, new byte[] { 137, 80, 78, 71, 13, 10 });
            File.WriteAllText(document, "part");
            var gateway = cloud.Gateway();
            // This creates a component in category "910"; its id and revision ids feed the link
            // call below.
            var part = (await gateway.PullPartNumber(new CreateComponentInput { name = "Bearing", category = "910" })).Data.createComponent;
            try
            {
                // The file path goes in the third argument; the response's data is the blob id
                // that keys Store.Blobs.
                var imageId = (await client.ConsumeEndPointAsync<ImagesResponse>(EndPoints_e.v1Images, null, image, null)).data;
                var uploaded = await client.ConsumeEndPointAsync<DocumentResponse>(EndPoints_e.v1Documents, null, document, null);
                // The file argument is null here, so nothing is uploaded: success comes back false
                // and the server's messages arrive through the out parameter.
                var noFile = client.ConsumeEndPoint<DocumentResponse>(EndPoints_e.v1Documents, null, null, image + ".missing", out var errors);
                // This links the uploaded document id as a CAD spec to every revision id the
                // component was created with, without a revision change.
                var linked = await gateway.UpdateComponentDocsNoRevChange(new UpdateComponentDocsNoRevChangeInput
                {
                    componentId = part.id, revisionIds = part.revisions,
                    documents = new List<Document> { new Document { file = uploaded.data, specs = new DocumentSpec { type = "CAD", revision = "1", status = "DESIGN" } } }
                });

                Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10 }, cloud.Server.Store.Blobs[imageId]);
                Assert.Null(linked.Errors);
                // Single() on both the component list and its document links asserts there is
                // exactly one of each.
                var link = (await cloud.Core().GetComponentById(part.id)).Data.componentsByIds.Single().documentLinks.Single();
                Assert.Equal(uploaded.data, link.document.id);
                // The "CAD" string given to the gateway is read back as the core client's
                // DocumentType enum value.
                Assert.Equal(GraphQLCodeGen.Types.DocumentType.CAD, link.specs.type);
                Assert.False(noFile.success);
                Assert.Equal(new[] { "No file was sent." }, errors);
            }
            finally
            {
                // The finally block removes the temp files whether or not an assertion failed.
                File.Delete(image);
                File.Delete(document);
            }
        }

        [Fact]
        public async Task ValidatesANextRevisionAndPostsAnalytics()
        {
            var client = cloud.PlmApi(DateTime.UtcNow.AddHours(1));
            var part = (await cloud.Gateway().PullPartNumber(new CreateComponentInput { name = "Axle", category = "910", revision = "C", status = StatusInput.PRODUCTION })).Data.createComponent;
            async Task<ValidateRevisionData> Check(string revision) => (await client.ConsumeEndPointAsync<ValidateRevisionResponse>(
                EndPoints_e.v1ValidateRevision, null, null, new ValidateRevisionInput { _id = part.id, revision = revision, status = "PRODUCTION" })).data;

            var next = await Check("D");
            var blacklisted = await Check("I");
            var behind = await Check("B");
            client.ConsumeAnalyticsEndPoint(EndPoints_e.v1CreateAnalytics, new { action = "Release", count = 2 });

            Assert.True(next.isValid);
            Assert.False(blacklisted.isValid);
            Assert.Equal(new[] { "Revision B does not follow C." }, behind.errors);
            Assert.Contains(cloud.Server.Store.Analytics, a => (string)a["action"] == "Release" && (int)a["count"] == 2);
        }

        [Fact]
        public void RefusesAnExpiredOrMissingSessionBeforeSending()
        {
            var expired = cloud.PlmApi(DateTime.UtcNow.AddMinutes(-1));
            var missing = cloud.PlmApi(DateTime.UtcNow.AddHours(1), "");

            Assert.Equal("Session has expired.", Assert.Throws<Exception>(() => expired.ConsumeEndPoint<ImagesResponse>(EndPoints_e.v1Images, null, null, null, out _)).Message);
            Assert.Equal("Access Token is empty.", Assert.Throws<Exception>(() => missing.ConsumeEndPoint<ImagesResponse>(EndPoints_e.v1Images, null, null, null, out _)).Message);
        }
    }
}
