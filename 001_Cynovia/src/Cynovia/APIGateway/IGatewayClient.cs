/*
 * Contract for the gateway client: Initialize sets the endpoint, token and core API client, and
 * each operation returns a GraphQL response typed as Query or Mutation.
 */
using GraphQL;
using GraphQLCodeGen.GatewayTypes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Cynovia.APIGateway
{
    public interface IGatewayClient
    {
        /// <summary>
        /// Reports only that Initialize stored a client, address and token, not that the server
        /// answers.
        /// </summary>
        bool IsConnected { get; }

        Task<GraphQLResponse<Query>> GetVariantGroup(string variantGroupId);

        Task<GraphQLResponse<Mutation>> CreateVariant(CreateVariantInput variant);

        Task<GraphQLResponse<Mutation>> AddToVariantGroup(AddToVariantGroupInput variantGroup);

        /// <summary>
        /// Must be called before any other member. isBearerToken chooses between an Authorization
        /// bearer header and an apiToken header.
        /// </summary>
        void Initialize(string address, string token, Cynovia.GraphQl.Client.ICynoviaGraphQlClient coreApiClient, bool isBearerToken = true);

        Task<GraphQLResponse<Mutation>> UpdateComponent(string id, UpdateComponentInput component);

        /// <summary>
        /// Archives the component through the update mutation.
        /// </summary>
        Task<GraphQLResponse<Mutation>> DeleteComponent(string id);

        Task<GraphQLResponse<Mutation>> UpdateComponentName(string id, UpdateComponentInput component);

        /// <summary>
        /// Creates a component and returns the result with cpn replaced by the core API's display
        /// value when that lookup succeeds.
        /// </summary>
        Task<GraphQLResponse<Mutation>> PullPartNumber(CreateComponentInput component);

        Task<GraphQLResponse<Mutation>> LinkComponent(LinkApplicationInput comp);

        Task<GraphQLResponse<Mutation>> UnlinkComponent(string id);

        Task<GraphQLResponse<Mutation>> ReleaseComponent(CreateReleaseInput input);

        Task<GraphQLResponse<Mutation>> AddComponentsToRelease(AddComponentToReleaseInput input);

        Task<GraphQLResponse<Mutation>> UpdateComponentDocsNoRevChange(UpdateComponentDocsNoRevChangeInput input);

        Task<GraphQLResponse<Query>> SearchByNameOrCpn(string userInput);

        Task<GraphQLResponse<Mutation>> GetNextRevision(string id, StatusInput status, string revision);

        Task<GraphQLResponse<Mutation>> CreateRelease(CreateReleaseInput releaseInput); 

        Task<GraphQLResponse<Mutation>> AddComponentToRelease(AddComponentToReleaseInput components, CreateReleaseInput releaseInput);

        List<string> GetErrorMessages(GraphQLError[] errorArray);
    }
}
