// Stand-in for the PLM cloud servers the client libraries talk to: the core GraphQL API (<base>/graphql),
// the API gateway (<base>/graphql/preview), the REST API (<base>/v1/...) and the file storage behind the
// upload and download URLs it hands out. It is not the real service; it runs on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudApi
{
    /// <summary>
    /// Serves the stand-in on http://127.0.0.1:port/ (port 0: a free one). Every request but the file
    /// URLs needs a bearer token (Authorization) or an apiToken header; each token is one user.
    /// </summary>
    public class CloudApiServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public CloudApiServer(int port = 0, string pdmType = "CYNOVIA_HOSTED_PDM")
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            BaseUrl = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(BaseUrl);
            Store = new Store(BaseUrl, pdmType);
        }

        public string BaseUrl { get; }

        public Store Store { get; }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Dispose() => listener.Close();

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            byte[] body, reply;
            using (var buffer = new MemoryStream())
            {
                request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            string path = request.Url.AbsolutePath, contentType = "application/json";
            int status = 200;
            try
            {
                lock (Store.Gate)
                {
                    if (path.StartsWith("/files/"))
                    {
                        reply = Files(request.HttpMethod, path.Substring(7), body, out status);
                        contentType = "application/octet-stream";
                    }
                    else
                    {
                        JObject answer;
                        string token = Token(request.Headers);
                        bool graphQl = path.TrimEnd('/') == "/graphql", gateway = path.TrimEnd('/') == "/graphql/preview";
                        if (token == null)
                        {
                            status = 401;
                            answer = graphQl || gateway ? Errors("Unauthorized: a bearer token or an apiToken is needed.") : Store.Failure("Unauthorized: a bearer token is needed.");
                        }
                        else if (graphQl || gateway)
                        {
                            answer = GraphQl(gateway, JObject.Parse(Encoding.UTF8.GetString(body)), Store.UserFor(token));
                        }
                        else if ((answer = Store.Rest(path, request.QueryString, request.ContentType, body)) == null)
                        {
                            status = 404;
                            answer = Store.Failure($"No endpoint {request.HttpMethod} {path}.");
                        }
                        reply = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                    }
                }
            }
            catch (Exception e)
            {
                status = 500;
                reply = Encoding.UTF8.GetBytes(Store.Failure(e.Message).ToString(Formatting.None));
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        private static string Token(System.Collections.Specialized.NameValueCollection headers)
        {
            string bearer = headers["Authorization"] ?? "";
            // The Bearer scheme is matched in any letter case, and any non-empty token is accepted
            // as it is. Store.UserFor turns an unseen token into a new user. A server following
            // the bearer-token standard would instead validate each token and refuse one it does
            // not know.
            if (bearer.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && bearer.Substring(7).Trim() != "") return bearer.Substring(7).Trim();
            return string.IsNullOrWhiteSpace(headers["apiToken"]) ? null : headers["apiToken"];
        }

        private JObject GraphQl(bool gateway, JObject body, JObject user)
        {
            try
            {
                var selection = GraphQlDocument.Parse((string)body["query"], body["variables"] as JObject);
                return new JObject { ["data"] = GraphQlExecutor.Execute(selection, gateway ? Store.Gateway(user) : Store.Core(user)) };
            }
            catch (Exception e)
            {
                // Any failure, whether in parsing or in a resolver, replaces the whole answer with
                // null data and a single error that holds only a message. A GraphQL server as the
                // specification describes it would still return the other fields' data and would
                // give the failing field's error its path and locations.
                return Errors(e is ApiError ? e.Message : "Internal server error: " + e.Message);
            }
        }

        /// <summary>A GraphQL error; the gateway's clients read the service's own message from extensions.responseJson.</summary>
        private static JObject Errors(string message) => new JObject
        {
            ["data"] = null,
            ["errors"] = new JArray(new JObject { ["message"] = message, ["extensions"] = new JObject { ["responseJson"] = new JObject { ["message"] = message } } })
        };

        /// <summary>PUT stores an upload at a URL handed out by initiateCheckIn; GET reads a PDM file revision.</summary>
        private byte[] Files(string method, string key, byte[] body, out int status)
        {
            status = 200;
            if (method == "PUT" && Store.Uploads.ContainsKey(key)) Store.Blobs[key] = body;
            else if (method == "GET" && key.Contains("/") && Store.Blobs.TryGetValue(key, out var content)) return content;
            else status = 404;
            return new byte[0];
        }
    }

    public static class Program
    {
        /// <summary>mono CloudApi.exe [port] [pdmType]: serves until Enter is pressed (or forever without a console).</summary>
        public static void Main(string[] args)
        {
            using (var server = new CloudApiServer(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? args[1] : "CYNOVIA_HOSTED_PDM"))
            {
                server.Start();
                Console.WriteLine($"CloudApi stand-in on {server.BaseUrl}: core {server.BaseUrl}graphql, gateway {server.BaseUrl}graphql/preview, REST {server.BaseUrl}v1/");
                if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
