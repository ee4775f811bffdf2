/*
 * Derives from GraphQLRequest without adding members, so it behaves as its base.
 */
using GraphQL;

namespace Cynovia.GraphQl.Client
{
    public class CynoviaGraphQlRequest : GraphQLRequest
    {
    }
}
