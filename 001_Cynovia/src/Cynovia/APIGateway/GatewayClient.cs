/*
 * Sends component, variant and release operations to a GraphQL gateway over HTTP, using request
 * objects from QueryFactory and MutationFactory. Initialize must run before any request, because
 * it creates the HTTP client for the address, sets the origin and auth headers, and sets the
 * logger. Every call goes through SendRequestAsync, which logs any exception and returns null
 * instead of throwing, so callers must check for a null response. Create and update results are
 * then re-read through the core API client so their cpn can be replaced with its display value.
 */
using Cynovia.APIGateway.Extensions;
using Cynovia.APIGateway.Factories;
using Cynovia.GraphQl.Client;
using Cynovia.GraphQl.Client.Extensions;
using GraphQL;
using GraphQL.Client.Http;
using GraphQL.Client.Serializer.Newtonsoft;
using GraphQLCodeGen.GatewayTypes;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MutationFactory = Cynovia.APIGateway.Factories.MutationFactory;
using QueryFactory = Cynovia.APIGateway.Factories.QueryFactory;
using RequestType = Cynovia.APIGateway.Factories.RequestType;

namespace Cynovia.APIGateway
{
    public class GatewayClient : IGatewayClient
    {
        /// <summary>
        /// Replaced by each SetAddress call and null until Initialize runs, so no request can be
        /// sent before then.
        /// </summary>
        private GraphQLHttpClient _graphQLClient;
        private string _address;
        private string _origin;
        private string _token;
        /// <summary>
        /// Core API client, used only to look up the display CPN after create and update mutations.
        /// </summary>
        private ICynoviaGraphQlClient _coreApiClient;

        /// <summary>
        /// With the default true, this sets the process-wide ServicePointManager protocol to TLS
        /// 1.2 alone. That also affects every other connection in the process that relies on it.
        /// </summary>
        public GatewayClient(bool turnOnSecurity = true)
        {
            if (turnOnSecurity)
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            }
        }

        /// <summary>
        /// Only reports whether Initialize has stored a client, address and token. No request is
        /// made, so an unreachable server still reads as connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return
                    _graphQLClient != null &&
                    !String.IsNullOrEmpty(_address) &&
                    !String.IsNullOrEmpty(_token);
            }
        }

        public Logger Logger { get; private set; }

        /// <summary>
        /// SetAddress must run before SetToken, because SetToken writes headers on the client that
        /// SetAddress creates. The 60-second timeout then replaces the 90 seconds given at
        /// construction; it is set before any request, which HttpClient requires. Calling
        /// Initialize again discards the old client and its headers.
        /// </summary>
        public void Initialize(string address, string token, ICynoviaGraphQlClient coreApiClient, bool isBearerToken = true)
        {
            Logger = LogManager.GetCurrentClassLogger();
            _coreApiClient = coreApiClient;

            SetAddress(address);
            SetToken(token, isBearerToken);

            _graphQLClient.HttpClient.Timeout = TimeSpan.FromSeconds(60);
        }

        private void SetAddress(string address)
        {
            _address = address;
            _origin = GetOriginFromAddress(address);

            // These settings apply to the NewtonsoftJsonSerializer below: enums are written as
            // names, unknown JSON members are ignored and null values are left out.
            var serializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.None,
                MissingMemberHandling = Newtonsoft.Json.MissingMemberHandling.Ignore,
                NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
                Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
            };

            _graphQLClient = new GraphQLHttpClient(
                new GraphQLHttpClientOptions { EndPoint = new Uri(_address) },
                new NewtonsoftJsonSerializer(serializerSettings),
                new HttpClient{ Timeout = TimeSpan.FromSeconds(90) });

            // Removing before adding leaves exactly one origin header, derived from the address.
            _graphQLClient.HttpClient.DefaultRequestHeaders.Remove("origin");
            _graphQLClient.HttpClient.DefaultRequestHeaders.Add("origin", _origin);
        }

        private void SetToken(string token, bool isBearerToken)
        {
            _token = token;

            // The old Authorization header is removed first so that a repeated call does not add a
            // second value.
            _graphQLClient.HttpClient.DefaultRequestHeaders.Remove("Authorization");

            if (isBearerToken)
            {
                _graphQLClient.HttpClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {_token}");
            }
            else
            {
                // Non-bearer tokens go in an apiToken header as given, with no Bearer prefix.
                _graphQLClient.HttpClient.DefaultRequestHeaders.Add("apiToken", token);
            }
        }

        private static string GetOriginFromAddress(string address)
        {
            var uri = new Uri(address);
            return uri.Scheme + "://" + uri.Host + (uri.IsDefaultPort ? "" : ":" + uri.Port);
        }

        /// <summary>
        /// Chooses the query or mutation path from requestType. Any exception, including one for an
        /// unknown requestType, is caught and logged and the method returns null, so callers cannot
        /// tell failures apart by exception type.
        /// </summary>
        private async Task<GraphQLResponse<T>> SendRequestAsync<T>(RequestType requestType, GraphQLRequest request)
        {
            try
            {
                switch (requestType)
                {
                    case RequestType.Query:
                        {
                            var response = await _graphQLClient.SendQueryAsync<T>(request);                            
                            return response;
                        }

                    case RequestType.Mutation:
                        {
                            var response = await _graphQLClient.SendMutationAsync<T>(request);
                            return response;
                        }

                    default:
                        throw new ArgumentOutOfRangeException(nameof(requestType));
                }
            }
            catch (Exception ex)
            {
                string requestValues = String.Empty;
                // GraphQLRequest is a dictionary of its parts, so the cast lists the query text
                // and the variables object; the variables print through their ToString.
                var dictionaryValues = (Dictionary<string, Object>)request;
                
                foreach(var item in dictionaryValues)
                {
                    requestValues += String.Format(" Key: {0} Value: {1}", item.Key, item.Value);
                }

                Logger.Error("Error calling API of type " + typeof(T).FullName + " \n Request Values: " + requestValues + " \n Message: " + ex.Message + $" StackTrace: {ex.StackTrace}");
            }

            return null;
        }

        public async Task<GraphQLResponse<Query>> GetVariantGroup(string variantGroupId)
        {
            return await SendRequestAsync<Query>(RequestType.Query, QueryFactory.GetVariantGroup(variantGroupId));
        }

        public async Task<GraphQLResponse<Mutation>> CreateVariant(CreateVariantInput variant)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.CreateVariant(variant));
        }

        public async Task<GraphQLResponse<Mutation>> AddToVariantGroup(AddToVariantGroupInput variantGroup)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.AddToVariantGroup(variantGroup));
        }

        /// <summary>
        /// Creates the component, asks the core API for it by the returned id, and replaces
        /// createComponent.cpn with the first result's cpn.displayValue. Each null check stops the
        /// lookup quietly. Any exception in the lookup, such as an empty componentsByIds list at
        /// First(), is logged, and the create result is returned as it stands.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> PullPartNumber(CreateComponentInput component)
        {
            var results = await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.CreateComponent(component));

            try
            {
                if(results != null)
                {
                    if(results?.Data != null)
                    {
                        if(results?.Data?.createComponent?.id != null)
                        {
                            var queryResult = 
                                await _coreApiClient.GetComponentByIds(
                                    new List<string> { results.Data.createComponent.id });

                            if(queryResult != null)
                            {
                                if(queryResult?.Data != null)
                                {
                                    if(queryResult?.Data?.componentsByIds != null)
                                    {
                                        results.Data.createComponent.cpn = 
                                            queryResult.Data.componentsByIds.First().cpn.displayValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error("Error getting CPN from core-api for create component: " + ex.Message + $" Stack Trace: {ex.StackTrace}");
            }

            return results;
        }

        public async Task<GraphQLResponse<Mutation>> UpdateComponentName(string id, UpdateComponentInput component)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.UpdateComponentName(id, component));
        }

        /// <summary>
        /// Follows the same flow as PullPartNumber, for updateComponent: the mutation result is
        /// returned even if the CPN lookup fails, with cpn left as the gateway sent it.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> UpdateComponent(string id, UpdateComponentInput component)
        {
            var results = await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.UpdateComponent(id, component));

            try
            {
                if(results != null)
                {
                    if(results?.Data != null)
                    {
                        if(results?.Data?.updateComponent?.id != null)
                        {
                            var queryResult = await _coreApiClient.GetComponentByIds(new List<string> { results.Data.updateComponent.id });

                            if(queryResult != null)
                            {
                                if(queryResult?.Data != null)
                                {
                                    if(queryResult?.Data?.componentsByIds != null)
                                    {
                                        results.Data.updateComponent.cpn =
                                            queryResult.Data.componentsByIds.First().cpn.displayValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error("Error getting CPN from core-api for update component: " + ex.Message + $" Stack Trace: {ex.StackTrace}");
            }

            return results;
        }

        /// <summary>
        /// Archives instead of deleting: it sends the update mutation with only archived set to
        /// true and skips the CPN lookup that UpdateComponent does.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> DeleteComponent(string id)
        {
            var component = new UpdateComponentInput
            {
                archived = true
            };

            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.UpdateComponent(id, component));
        }

        public async Task<GraphQLResponse<Mutation>> LinkComponent(LinkApplicationInput component)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.LinkComponent(component));
        }

        public async Task<GraphQLResponse<Mutation>> UnlinkComponent(string id)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.UnlinkComponent(id));
        }
        /// <summary>
        /// ReleaseComponent and CreateRelease send the same createRelease mutation, built by the
        /// same factory method.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> ReleaseComponent(CreateReleaseInput input)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.Release(input));
        }

        public async Task<GraphQLResponse<Mutation>> AddComponentsToRelease(AddComponentToReleaseInput input)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.AddComponentsToRelease(input));
        }

        public async Task<GraphQLResponse<Query>> SearchByNameOrCpn(string userInput)
        {
            return await SendRequestAsync<Query>(RequestType.Query, QueryFactory.SearchByNameOrCpn(userInput));
        }

        /// <summary>
        /// Sent as a mutation because the factory writes getNextRevision as one.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> GetNextRevision(string id, StatusInput status, string revision)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.GetNextRevision(id, status, revision));
        }

        public async Task<GraphQLResponse<Mutation>> CreateRelease(CreateReleaseInput releaseInput)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.Release(releaseInput));
        }

        public async Task<GraphQLResponse<Mutation>> AddComponentToRelease(AddComponentToReleaseInput component, CreateReleaseInput releaseInput)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.AddComponentsToRelease(component));
        }

        public async Task<GraphQLResponse<Mutation>> UpdateComponentDocsNoRevChange(UpdateComponentDocsNoRevChangeInput input)
        {
            return await SendRequestAsync<Mutation>(RequestType.Mutation, MutationFactory.UpdateComponentDocsNoRevChange(input));
        }

        /// <summary>
        /// Collects one message for each error whose Extensions hold a responseJson entry. Errors
        /// without that entry add nothing, so the list can be shorter than errorArray, and
        /// responseJson must be a Dictionary&lt;string, object&gt; for the lookups to work. A
        /// top-level message wins; otherwise the message of the last dictionary in its errors list
        /// is kept, and "Unknown error." remains when neither yields one.
        /// </summary>
        public List<string> GetErrorMessages(GraphQLError[] errorArray)
        {
            var messages = new List<string>();

            foreach (var error in errorArray)
            {
                var extensions = error.Extensions;

                if (extensions != null)
                {
                    if (extensions.ContainsKey("responseJson"))
                    {
                        var errorMessage = "Unknown error.";
                        var responseJson = extensions["responseJson"] as Dictionary<string, object>;

                        if (responseJson.ContainsKey("message"))
                        {
                            errorMessage = responseJson["message"] as string;
                        }
                        else if (responseJson.ContainsKey("errors"))
                        {
                            var errors = responseJson["errors"] as IEnumerable<Object>;

                            // Each dictionary overwrites errorMessage, so if errors holds messages
                            // "a" and then "b", only "b" is added.
                            foreach (var err in errors)
                            {
                                var errDict = err as Dictionary<string, object>;

                                if (errDict != null)
                                {
                                    errorMessage = errDict["message"] as string;
                                }
                            }
                        }

                        messages.Add(errorMessage);
                    }
                }
            }

            return messages;
        }
    }
}
