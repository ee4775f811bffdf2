/*
 * Enumerates the two GraphQL operation kinds, Query and Mutation.
 */
namespace Cynovia.GraphQl.Client
{
    public enum RequestType { Query, Mutation}
}
