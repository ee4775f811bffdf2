/*
 * Handles the output of an update mutation the same way: it reads the component back by id through
 * the core GraphQL client and returns the latest revision ID of the first result.
 */
using Cynovia.GraphQl.Client;
using Cynovia.GraphQl.Client.Extensions;
using GraphQLCodeGen.GatewayTypes;
using System;
using System.Threading.Tasks;

namespace Cynovia.APIGateway.Extensions
{
    public static class UpdateComponentExtensions
    {
        public static async Task<string> GetLatestRevision(this UpdateComponentOutput comp, ICynoviaGraphQlClient client)
        {
            var id = comp.id;

            if (client == null)
            {
                throw new ArgumentNullException(nameof(client));
            }

            string latestRevision = null;
            var queryResult = await client.GetComponentById(id);

            if (queryResult == null)
            {
                throw new Exception("GraphQL Client retuned null on GetComponentById for ID: " + id);
            }

            if (queryResult.Errors != null)
            {
                throw new Exception("GraphQL Client retuned errors on GetComponentById for ID: " + id + " Messages:  " + queryResult.GetErrorMessages());
            }

            // Errors are checked before this line, so Data is read only from a response that
            // reported none; an empty componentsByIds list still throws here.
            latestRevision = queryResult.Data.componentsByIds[0].GetLatestRevisionId();

            return latestRevision;
        }
    }
}
