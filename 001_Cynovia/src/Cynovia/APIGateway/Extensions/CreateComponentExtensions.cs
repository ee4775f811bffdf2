/*
 * Re-reads a component that a create mutation returned, using its id and the core GraphQL client,
 * and returns the latest revision ID of the first component found. A null result or a response
 * with errors becomes an exception that carries the id.
 */
using Cynovia.GraphQl.Client;
using Cynovia.GraphQl.Client.Extensions;
using GraphQLCodeGen.GatewayTypes;
using System;
using System.Threading.Tasks;

namespace Cynovia.APIGateway.Extensions
{
    public static class CreateComponentExtensions
    {
        public static async Task<string> GetLatestRevision(this CreateComponentOutput comp, ICynoviaGraphQlClient client)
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

            // Only the first entry is used; an empty componentsByIds list makes the index throw
            // rather than return null.
            latestRevision = queryResult.Data.componentsByIds[0].GetLatestRevisionId();

            return latestRevision;
        }
    }
}
