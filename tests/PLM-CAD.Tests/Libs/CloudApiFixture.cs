using System;
using CloudApi;
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.PlmApi.Client;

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

        /// <summary>The REST client signed in as the login does it: the token with its expiry, then the address.</summary>
        public PlmApiClient PlmApi(DateTime expiry, string token = "admin")
        {
            var client = new PlmApiClient();
            client.OpenWithToken(token, expiry, out _);
            client.Initialize(Server.BaseUrl, token);
            return client;
        }

        public void Dispose() => Server.Dispose();
    }
}
