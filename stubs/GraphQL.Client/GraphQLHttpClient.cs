// Stand-in for the GraphQL.Client library (GraphQL.Client.Http), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using GraphQL.Client.Serializer.Newtonsoft;

namespace GraphQL.Client.Http
{
    public class GraphQLHttpClientOptions
    {
        public Uri EndPoint { get; set; }
    }

    /// <summary>
    /// Posts each request as JSON to the endpoint and reads data and errors from the reply.
    /// </summary>
    public class GraphQLHttpClient
    {
        private readonly GraphQLHttpClientOptions options;
        private readonly NewtonsoftJsonSerializer serializer;

        public GraphQLHttpClient(GraphQLHttpClientOptions options, NewtonsoftJsonSerializer serializer, HttpClient httpClient)
        {
            this.options = options;
            this.serializer = serializer;
            HttpClient = httpClient;
        }

        public HttpClient HttpClient { get; }

        public Task<GraphQLResponse<T>> SendQueryAsync<T>(GraphQLRequest request) => SendAsync<T>(request);

        public Task<GraphQLResponse<T>> SendMutationAsync<T>(GraphQLRequest request) => SendAsync<T>(request);

        private async Task<GraphQLResponse<T>> SendAsync<T>(GraphQLRequest request)
        {
            var body = new StringContent(serializer.Serialize(request), Encoding.UTF8, "application/json");
            using (var reply = await HttpClient.PostAsync(options.EndPoint, body).ConfigureAwait(false))
            {
                string content = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
                GraphQLResponse<T> response = null;
                try
                {
                    response = serializer.Deserialize<GraphQLResponse<T>>(content);
                }
                catch (Newtonsoft.Json.JsonException) when (!reply.IsSuccessStatusCode)
                {
                }

                if (!reply.IsSuccessStatusCode && response?.Errors == null)
                {
                    throw new HttpRequestException($"The HTTP request failed with status code {reply.StatusCode}: {content}");
                }

                return response;
            }
        }
    }
}
