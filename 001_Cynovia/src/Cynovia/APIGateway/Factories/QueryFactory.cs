/*
 * Builds the gateway's read-only GraphQL requests: fetching a variant group by id and searching
 * components by name or CPN. GatewayClient sends both through its query path.
 */
using GraphQL;
using System.Text.RegularExpressions;

namespace Cynovia.APIGateway.Factories
{
    public class QueryFactory
    {
        /// <summary>
        /// Returns success plus the group's primaryVariant, and the id and variantGroup of each
        /// item.
        /// </summary>
        public static GraphQLRequest GetVariantGroup(string id)
        {
            var gqlReq = new GraphQLRequest
            {
                Query = @"query GetVariants($id: String) {
                            getVariants(id: $id) {
                                success
                                data {
                                    primaryVariant
                                    items {
                                        id
                                        variantGroup
                                    }
                                }
                            }
                        }",
                Variables = new
                {
                    id = id
                }
            };

            return gqlReq;
        }

        public static GraphQLRequest SearchByNameOrCpn(string nameOrCpn)
        {
            GraphQLRequest gqlReq = new GraphQLRequest();

            gqlReq.Query = @"query SearchComponent($names: [String], $cpns: [String], $operator: String) {
                                    searchComponent(input: { names: $names, cpns: $cpns, operator: $operator }) {
                                        id
                                        archived
                                        eid
                                        modified
                                        status
                                        revision
                                        legacyNextRevision
                                        description
                                        revisions
                                        cmpState
                                        procurement
                                        restoreVariantGroup
                                        releasesCount
                                        category
                                        name
                                        company
                                        cpn
                                        creator
                                        variantGroup
                                    }
                                }";

            // The regex keeps one or two word runs joined by an optional hyphen, as long as at
            // most one further -suffix follows to the end. Example: "ABC-123-01" gives "ABC-123"
            // and "ABC123" stays "ABC123", while a single character or "A-B-C-D" matches nothing
            // and gives an empty string. A null input throws ArgumentNullException.
            string baseDocumentNumber = Regex.Match(nameOrCpn, $@"^\w+-?\w+(?=(?:-\w+)?$)").Value;
            // The trimmed value is searched as a name and the full input as a CPN, joined with
            // operator "or", so a hit on either returns the component.
            gqlReq.Variables = new
            {
                names = new[] { baseDocumentNumber },
                cpns = new[] { nameOrCpn },
                @operator = "or"
            };

            return gqlReq;
        }
    }
}
