/*
 * Talks to a GraphQL server over two HTTP paths that share address, origin and bearer-token state.
 * SetAddress builds both a GraphQLHttpClient and a RestSharp RestClient, and SetToken then puts
 * the token on the GraphQL client's default headers, so Initialize calls them in that order and no
 * request can be sent before SetAddress has run. The PDM check-in and check-out mutations are
 * built by MutationFactory as plain JSON bodies and posted through SendRestRequest. The queries
 * and the other mutations pass a GraphQLRequest to SendRequestAsync instead. Most wrappers log
 * exceptions through NLog and rethrow them, while GraphQL-level errors come back in the response's
 * Errors collection rather than as exceptions, so callers must inspect it.
 */
using System.Net;
using GraphQLCodeGen.Types;
using GraphQL;
using GraphQL.Client.Http;
using GraphQL.Client.Serializer.Newtonsoft;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using NLog;
using RestSharp;
using Cynovia.GraphQl.Client.Extensions;
using System.Windows;
using Newtonsoft.Json;

namespace Cynovia.GraphQl.Client
{
    public class CynoviaGraphQlClient : ICynoviaGraphQlClient
    {
        public string AuthAddress { get; private set; }
        /// <summary>
        /// Full GraphQL endpoint URL as passed to SetAddress; the REST base URL is derived from it
        /// by removing "/graphql".
        /// </summary>
        public string Address { get; private set; }
        /// <summary>
        /// Scheme, host and non-default port of Address, sent as the origin header on both the
        /// GraphQL and the REST path.
        /// </summary>
        public string Origin { get; private set; }
        /// <summary>
        /// Raw token without a scheme; both paths prefix it with "Bearer " when sending.
        /// </summary>
        public string Token { get; private set; }
        /// <summary>
        /// Replaced by every SetAddress call, so headers set on an earlier instance, Authorization
        /// included, do not carry over to the new one.
        /// </summary>
        public GraphQLHttpClient GraphQLClient { get; set; }
        /// <summary>
        /// Checks local state only and makes no network call; true once SetAddress has built a
        /// client and both Address and Token are non-empty.
        /// </summary>
        public bool IsConnected => GraphQLClient != null &&
            !string.IsNullOrEmpty(Address) &&
            !string.IsNullOrEmpty(Token);


        /// <summary>
        /// Instance logger; the static GetOriginFromAddress cannot reach it and asks LogManager for
        /// its own.
        /// </summary>
        protected ILogger Logger { get; set; }

        /// <summary>
        /// Built from Address with "/graphql" removed, and CreateRestRequest adds the "graphql"
        /// resource back, so for an address ending in /graphql both paths post to the same
        /// endpoint.
        /// </summary>
        public RestClient RestClient { get; private set; }

        public CynoviaGraphQlClient()
        {
            // Process-wide setting: assigning Tls12 alone replaces whatever protocols were enabled
            // before, for every connection ServicePointManager governs, not only this client's.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            Logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Uses the REST path rather than GraphQLClient; the body is the anonymous object from
        /// MutationFactory, and SendRestRequest parses the reply into a GraphQLResponse.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> CheckInOrOutFiles(PdmAction pdmAction, IEnumerable<string> ids, IEnumerable<string> filePaths, bool isAdminOverride)
        {
            try
            {
                var mutation = MutationFactory.CheckInOrOutFilesRest(pdmAction, ids, filePaths, isAdminOverride);
                var jsonResponse = await SendRestRequest(mutation);

                return jsonResponse;
            }
            catch (Exception e)
            {
                // The message and stack trace are written before rethrowing, so a failure is
                // logged once here and again in SendRestRequest when it started there.
                Logger.Error("Error occurred in CheckInOrOutFiles: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }
        /// <summary>
        /// REST path as well; the initiateCheckIn mutation selects no fields, so no component
        /// records come back in the response.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> InitiateCheckIn(IEnumerable<string> ids, IEnumerable<string> filePaths, bool isAdminOverride)
        {
            try
            {
                var mutation = MutationFactory.InitiateCheckIn(ids, filePaths, isAdminOverride);
                var jsonResponse = await SendRestRequest(mutation);

                return jsonResponse;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in InitiateCheckIn: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Unlike InitiateCheckIn, all three lists are required by the mutation's variable types,
        /// and the reply carries the updated file records whose lastActor and lockOwner need
        /// PdmActorConverter.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> CompleteCheckIn(IEnumerable<string> ids, IEnumerable<int> revisions, IEnumerable<string> filepaths, bool isAdminOverride)
        {
            try
            {
                var mutation = MutationFactory.CompleteCheckIn(ids, revisions, filepaths, isAdminOverride);

                var jsonResponse = await SendRestRequest(mutation);

                return jsonResponse;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in CompleteCheckIn: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// No parameters: the mutation built by MutationFactory.SyncData always carries empty
        /// plmIds, revisions and filePaths lists.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> SyncData()
        {
            try
            {
                GraphQLRequest mutation = MutationFactory.SyncData();
                return await SendRequestAsync<Mutation>(RequestType.Mutation, mutation);
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in SyncData Call: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }


        }

        /// <summary>
        /// The input object is passed through to the createFamily mutation without changes.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> CreateNewFamily(CreateFamilyInput createFamilyInput)
        {
            try
            {
                GraphQLRequest mutation = MutationFactory.CreateFamily(createFamilyInput);
                var response = await SendRequestAsync<Mutation>(RequestType.Mutation, mutation);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in CreateNewFamily: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Single-id convenience over GetComponentByIds; the id is wrapped in a one-element list.
        /// </summary>
        public async Task<GraphQLResponse<GraphQLCodeGen.Types.Query>> GetComponentById(string id)
        {
            return await this.GetComponentByIds(new List<string> { id });
        }

        /// <summary>
        /// The catch logs before rethrowing; SendRequestAsync has already logged a truncated copy
        /// of the query, so one failure produces two log entries.
        /// </summary>
        public async Task<GraphQLResponse<GraphQLCodeGen.Types.Query>> GetComponentByIds(IEnumerable<string> ids)
        {
            try
            {
                GraphQLRequest query = QueryFactory.GetComponentsByIds(ids);
                var response = await SendRequestAsync<GraphQLCodeGen.Types.Query>(RequestType.Query, query);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in GetComponentByIds: " + e.Message + " StackTrace: " + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// Returns false both when the fetch reports GraphQL errors and when no component comes
        /// back; exceptions from the fetch itself are not caught here and reach the caller.
        /// </summary>
        public async Task<bool> CheckComponentIsUpToDate(string componentId, string lastRecordedRevisionValue)
        {
            var partData = await GetComponentByIds(new List<string> { componentId });
            // GraphQL errors arrive in Errors with a normal response, not as exceptions, so they
            // have to be checked before Data is used.
            if (partData.Errors != null && partData.Errors.Any())
            {
                string error = String.Join("\n", partData.Errors.Select(e => e.Message));

                // MessageBox.Show is modal and blocks the calling thread until the user dismisses
                // it, and only then does the method return false.
                MessageBox.Show("Error(s) occurred while fetching component data:\n" + error, "Error checking components up to date", MessageBoxButton.OK, MessageBoxImage.Error);

                return false;
            }
            else
            {
                // Only the first entry of componentsByIds is read; the null-conditional covers a
                // null Data, which leaves comp null and the result false.
                Component comp = partData.Data?.componentsByIds[0];

                // The synchronous overload takes its arguments in the opposite order: recorded
                // revision first, component second.
                return comp != null && this.CheckComponentIsUpToDate(lastRecordedRevisionValue, comp);
            }
        }

        /// <summary>
        /// Compares the recorded revision with the id from the GetLatestRevisionId extension using
        /// ordinal string equality, e.g. recorded "r5" against latest "r5" gives true, while
        /// against "r6" or a null latest it gives false.
        /// </summary>
        public bool CheckComponentIsUpToDate(string lastRecordedRevisionValue, Component component)
        {
            var latestRevisionId = component.GetLatestRevisionId();

            // Without the null test, a null latest id and a null recorded value would compare
            // equal and report the component as up to date.
            if (latestRevisionId != null && latestRevisionId == lastRecordedRevisionValue)
            {
                return true;
            }

            return false;
        }

        public async Task<GraphQLResponse<Query>> GetComponentByName(string name)
        {
            try
            {
                GraphQLRequest query = QueryFactory.GetComponentByName(name);
                var response = await SendRequestAsync<GraphQLCodeGen.Types.Query>(RequestType.Query, query);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in GetComponentByName: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Same shape as GetComponentByName but builds its request with
        /// QueryFactory.GetComponentsByName.
        /// </summary>
        public async Task<GraphQLResponse<Query>> GetComponentsByName(string name)
        {
            try
            {
                GraphQLRequest query = QueryFactory.GetComponentsByName(name);
                var response = await SendRequestAsync<GraphQLCodeGen.Types.Query>(RequestType.Query, query);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in GetComponentsByName: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        public async Task<GraphQLResponse<GraphQLCodeGen.Types.Query>> GetComponentByCpn(string cpn)
        {
            try
            {
                GraphQLRequest query = QueryFactory.GetComponentByCpn(cpn);
                var response = await SendRequestAsync<GraphQLCodeGen.Types.Query>(RequestType.Query, query);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in GetComponentByCpn: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }
        public async Task<GraphQLResponse<Query>> GetFamilies()
        {
            try
            {
                GraphQLRequest query = QueryFactory.GetFamilies();
                var response = await SendRequestAsync<GraphQLCodeGen.Types.Query>(RequestType.Query, query);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in GetFamilies: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        public async Task<GraphQLResponse<Query>> GetUserByIdAsync(string id)
        {

            try
            {
                GraphQLRequest request = QueryFactory.GetUserByIdRequest(id);

                var response = await SendRequestAsync<GraphQLCodeGen.Types.Query>(RequestType.Query, request);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in GetUserByIdAsync: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Sends the createComponent mutation; the cpn displayValue and suffix selected in
        /// MutationFactory.CreateComponent carry the part number assigned by the server.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> PullPartNumber(CreateComponentInput comp)
        {
            try
            {
                GraphQLRequest mutation = MutationFactory.CreateComponent(comp);
                return await SendRequestAsync<Mutation>(RequestType.Mutation, mutation);
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in PullPartNumber: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Only the subset of Component fields copied in MutationFactory.UpdateComponent reaches
        /// the server.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> UpdateComponent(Component component)
        {
            try
            {
                GraphQLRequest mutation = MutationFactory.UpdateComponent(component);
                var response = await SendRequestAsync<Mutation>(RequestType.Mutation, mutation);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in UpdateComponent: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }
        /// <summary>
        /// The change order's name and description are generated in MutationFactory rather than
        /// passed in by the caller.
        /// </summary>
        public async Task<GraphQLResponse<Mutation>> SubmitDraftChangeOrder(ChangeOrderType coType, IEnumerable<string> ids)
        {
            try
            {
                GraphQLRequest mutation = MutationFactory.SubmitDraftChangeOrder(coType, ids);
                var response = await SendRequestAsync<Mutation>(RequestType.Mutation, mutation);

                return response;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in SubmitDraftChangeOrder: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }
        /// <summary>
        /// RestClient.Execute is the synchronous RestSharp call and nothing here is awaited, so the
        /// returned Task has already completed by the time the caller receives it.
        /// </summary>
        private async Task<GraphQLResponse<Mutation>> SendRestRequest(object jsonBody)
        {
            try
            {
                RestRequest restRequest = this.CreateRestRequest(jsonBody);
                IRestResponse restResponse = this.RestClient.Execute(restRequest);

                string responseContent = restResponse.Content;

                // On a 200 reply the body is parsed with PdmActorConverter, so PdmActor fields
                // such as lastActor and lockOwner become User objects; unknown members and null
                // values are skipped.
                if (restResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    JsonSerializerSettings JSONSettings = new JsonSerializerSettings()
                    {
                        MissingMemberHandling = MissingMemberHandling.Ignore,
                        NullValueHandling = NullValueHandling.Ignore,
                        TypeNameHandling = TypeNameHandling.None
                    };

                    JSONSettings.Converters.Add(new PdmActorConverter());

                    return JsonConvert.DeserializeObject<GraphQLResponse<Mutation>>(responseContent, JSONSettings);
                }
                else
                {
                    // Other statuses are parsed with default settings so that an errors array
                    // lands in Errors; a body that is not JSON makes the deserializer throw, and
                    // that exception is logged and rethrown below.
                    return JsonConvert.DeserializeObject<GraphQLResponse<Mutation>>(responseContent);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in SendRestRequest: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }


        /// <summary>
        /// Dispatches on requestType to the matching GraphQLHttpClient method; a RequestType other
        /// than Query or Mutation throws NotImplementedException, which the catch logs along with
        /// the request text.
        /// </summary>
        public async Task<GraphQLResponse<T>> SendRequestAsync<T>(RequestType requestType, GraphQLRequest request)
        {
            try
            {
                GraphQLResponse<T> response;
                switch (requestType)
                {
                    case RequestType.Query:
                        response = await GraphQLClient.SendQueryAsync<T>(request);
                        break;

                    case RequestType.Mutation:
                        response = await GraphQLClient.SendMutationAsync<T>(request);
                        break;

                    default:
                        throw new NotImplementedException();
                }

                return response;

            }
            catch (Exception e)
            {
                // Logs only a prefix of the query: one longer than 40 characters is cut to its
                // first 39, one of exactly 40 is kept whole, and a null query skips the cut
                // because the null-conditional comparison is false.
                var reqQuery = request.Query;
                if (reqQuery?.Length > 40)
                {
                    reqQuery = reqQuery.Substring(0, 39);
                }

                Logger.Error("Error occurred in SendRequestAsync. Request: " + reqQuery + " \n Message: " + e.Message + " StackTrace: " + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// SetAddress must run before SetToken, because SetToken writes to the HttpClient that
        /// SetAddress creates; calling SetToken first hits a null GraphQLClient.
        /// </summary>
        public void Initialize(string address, string token)
        {
            try
            {
                SetAddress(address);
                SetToken(token);

            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in Initialize: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Rebuilds both clients from scratch, so after changing the address SetToken has to be
        /// called again for GraphQL requests to carry Authorization.
        /// </summary>
        public void SetAddress(string address)
        {
            try
            {
                Address = address;
                // GetOriginFromAddress parses the address first, so a malformed or relative
                // address throws there, before Address-dependent clients are built, although
                // Address itself is already assigned.
                Origin = GetOriginFromAddress(address);

                // These settings serialize variables and parse responses on the GraphQL path:
                // enums are written as their names, null members are left out of inputs, and
                // PdmActor values go through PdmActorConverter.
                JsonSerializerSettings JSONSettings = new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.None,
                    MissingMemberHandling = MissingMemberHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore
                };

                JSONSettings.Converters.Add(new PdmActorConverter());
                JSONSettings.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());

                var options = new GraphQLHttpClientOptions
                {
                    EndPoint = new Uri(Address)
                };


                var httpClient = new HttpClient();
                // 90 seconds, matching the 90000 ms timeout CreateRestRequest sets for the REST
                // path.
                httpClient.Timeout = TimeSpan.FromSeconds(90);
                GraphQLClient = new GraphQLHttpClient(options, new NewtonsoftJsonSerializer(JSONSettings), httpClient);
                // DefaultRequestHeaders.Add appends rather than replaces, so the Remove keeps a
                // single origin value.
                GraphQLClient.HttpClient.DefaultRequestHeaders.Remove("origin");
                GraphQLClient.HttpClient.DefaultRequestHeaders.Add("origin", Origin);

                // String.Replace removes every "/graphql" occurrence, not only a trailing one; an
                // address ending in /api/graphql gives a base ending in /api.
                RestClient = new RestClient(address.Replace("/graphql", ""));
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in SetAddress: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Reads Token and Origin when each request is built, so a later SetToken or SetAddress
        /// takes effect on the next REST call.
        /// </summary>
        public RestRequest CreateRestRequest(object jsonBody)
        {
            try
            {
                RestRequest request = new RestRequest("graphql", Method.POST);
                request.Timeout = 90000;
                request.AddHeader("Content-Type", "application/json; charset=utf-8");
                request.AddHeader("authorization", "Bearer " + Token);
                request.AddHeader("origin", Origin);
                request.AddJsonBody(jsonBody);
                return request;
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in CreateRestRequest: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Only the GraphQL client keeps the token in its default headers; the REST path reads
        /// Token again for each request in CreateRestRequest.
        /// </summary>
        public void SetToken(string token)
        {
            try
            {
                Token = token;
                // Removing first lets repeated SetToken calls replace the Authorization value
                // instead of adding a second one.
                GraphQLClient.HttpClient.DefaultRequestHeaders.Remove("Authorization");
                GraphQLClient.HttpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + Token);
            }
            catch (Exception e)
            {
                Logger.Error("Error occurred in SetToken: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        private static string GetOriginFromAddress(string address)
        {
            try
            {
                var addressUri = new Uri(address);
                string origin = $"{addressUri.Scheme}://{addressUri.Host}{(addressUri.IsDefaultPort ? "" : ":" + addressUri.Port)}";
                return origin;
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Error("Error occurred in GetOriginFromAddress: " + e.Message + " StackTrace: " + e.StackTrace);
                throw;
            }
        }

        public void UpdateAnalytics(Exception e)
        {
            throw new NotImplementedException();
        }
    }
}
