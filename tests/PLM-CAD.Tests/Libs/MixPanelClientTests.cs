/*
 * Tests the analytics client over a mocked IRestClient, so each request it would post is captured
 * or made to fail instead of leaving the machine. Client builds a client with a fixed user and
 * company for each test. Each send should make one request whose body is a JSON array holding
 * exactly one event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynovia.MixPanel.Client;
using Cynovia.MixPanel.Client.Messages;
using Moq;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace PLM_CAD.Tests.Libs
{
    /// <summary>The analytics client (003) posts to an outside service, so it talks to a double of IRestClient.</summary>
    public class MixPanelClientTests
    {
        private static MixPanelClient Client(Mock<IRestClient> rest)
        {
            // SetupProperty lets the base address the client assigns stay set on the mock.
            rest.SetupProperty(r => r.BaseUrl);
            var user = new MixPanelUser("u-1", "Ada", "Lovelace", "ada@example.test", new MixPanelCompany("c-1", "Acme"));
            var client = new MixPanelClient();
            // The user's id becomes each event's distinct_id and the company id its $group_id.
            client.Initialize(rest.Object, new MessageFactory(new MessageMetadata("3.6.4", "Solidworks", "2024", "Linux", user)), CancellationToken.None);
            return client;
        }

        [Fact]
        public async Task PostsEachMessageKindAsOneEvent()
        {
            var sent = new List<IRestRequest>();
            var rest = new Mock<IRestClient>();
            // The callback records every request, and each response reports success.
            rest.Setup(r => r.ExecuteAsync(It.IsAny<IRestRequest>(), It.IsAny<CancellationToken>()))
                .Callback<IRestRequest, CancellationToken>((request, _) => sent.Add(request))
                .ReturnsAsync(Mock.Of<IRestResponse>(r => r.IsSuccessful));
            var client = Client(rest);

            await client.SendPullPartMessage(PullPartType.FreeForm);
            await client.SendOpenModalMessage("Release Modal");
            await client.SendReleaseMessageAsync("R-7", 2, 3);
            await client.SendSaveChangesMessageAsync(4, 5);
            await client.SendGenericMessageAsync("Sign In", new Dictionary<string, object> { ["Method"] = "Token" });

            // The body parameter is parsed as a JSON array, and Single fails if it holds more than
            // one event.
            var events = sent.Select(r => (JObject)JArray.Parse((string)r.Parameters.Single(p => p.Type == ParameterType.RequestBody).Value).Single()).ToList();
            Assert.Equal(new[] { "Pull Part", "Open Modal", "Release", "Save Changes", "Sign In" }, events.Select(e => (string)e["event"]));
            Assert.All(events, e => Assert.Equal("u-1", (string)e["properties"]["distinct_id"]));
            Assert.Equal("Free Form", (string)events[0]["properties"]["Type"]);
            Assert.Equal("Release Modal", (string)events[1]["properties"]["Modal Name"]);
            Assert.Equal(new[] { "R-7", "2", "3" }, new[] { "Release Name", "Uploaded Item Count", "Released Component Count" }.Select(k => (string)events[2]["properties"][k]));
            // SendSaveChangesMessageAsync(4, 5) puts its second argument under Released Component
            // Count.
            Assert.Equal(5, (int)events[3]["properties"]["Released Component Count"]);
            Assert.Equal("Token", (string)events[4]["properties"]["Method"]);
            Assert.Equal("c-1", (string)events[4]["properties"]["$group_id"]);
        }

        [Fact]
        public async Task SendingNeverThrows()
        {
            var rest = new Mock<IRestClient>();
            // Every post throws TimeoutException; the sends below must still complete without
            // throwing.
            rest.Setup(r => r.ExecuteAsync(It.IsAny<IRestRequest>(), It.IsAny<CancellationToken>())).ThrowsAsync(new TimeoutException());
            var client = Client(rest);

            await client.SendOpenModalMessage("Settings");
            // A property that repeats a base key fails while the message is built, and is only logged.
            await client.SendGenericMessageAsync("Sign In", new Dictionary<string, object> { ["Email"] = "other" });

            // Exactly one post: the first message reaches ExecuteAsync and its timeout is
            // swallowed, while the second fails before any request is made.
            rest.Verify(r => r.ExecuteAsync(It.IsAny<IRestRequest>(), It.IsAny<CancellationToken>()), Times.Once);
        }
    }
}
