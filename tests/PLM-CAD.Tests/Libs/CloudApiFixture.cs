using System;
using CloudApi;
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;

namespace PLM_CAD.Tests.Libs
{
    /// <summary>
    /// The cloud stand-in on a free port, shared by the tests of one class, and the client libraries
    /// pointed at it as the program does. The token "admin" is seen first, so it is the PDM admin.
    /// </summary>
    public sealed class CloudApiFixture : IDisposable
    {
        public CloudApiFixture()
        {
            Server.Start();
            Server.Store.UserFor("admin");
        }

        public CloudApiServer Server { get; } = new CloudApiServer();

        public CynoviaGraphQlClient Core(string token = "admin")
        {
            var client = new CynoviaGraphQlClient();
            client.Initialize(Server.BaseUrl + "graphql", token);
            return client;
        }

        public GatewayClient Gateway(string token = "admin")
        {
            var client = new GatewayClient();
            client.Initialize(Server.BaseUrl + "graphql/preview", token, Core(token));
            return client;
        }

        public void Dispose() => Server.Dispose();
    }
}
