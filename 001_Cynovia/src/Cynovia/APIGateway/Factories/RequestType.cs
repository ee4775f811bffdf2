/*
 * Defines the two request kinds a value can take: query or mutation.
 */
namespace Cynovia.APIGateway.Factories
{
    public enum RequestType
    {
        Query,
        Mutation
    }
}
