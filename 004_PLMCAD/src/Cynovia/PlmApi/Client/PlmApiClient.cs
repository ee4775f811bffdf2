/*
 * Sends authenticated REST requests with RestSharp and turns the JSON replies into IRootObject
 * results. A caller first stores a token with OpenWithToken, which also sets the expiry, or with
 * Initialize, which also repoints the shared Consts.baseURL. ConsumeEndPoint then takes the
 * endpoint's path, verb and path variable from Consts, adds headers, parameters, a JSON body and
 * an optional file, runs the request and reports problems through its errors array.
 * ConsumeEndPointAsync wraps that call and raises those errors as an exception, while
 * ConsumeAnalyticsEndPoint only logs failures. Every request from every instance is serialized on
 * one static lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using PLM_CAD.Core.Web.Models.Json.v1;
using RestSharp;
using Error = PLM_CAD.Core.Web.Models.Json.v1.Error;

namespace Cynovia.PlmApi.Client
{
    public class PlmApiClient : IPlmApiClient
    {
        /// <summary>
        /// lock object for synchronization
        /// </summary>
        private static readonly object lockobject = new object();

        /// <summary>
        /// logger
        /// </summary>
        private Logger logger;

        /// <summary>
        /// timeout in milliseconds
        /// </summary>
        public int Timeout { get; set; } = 50000;

        /// <summary>
        /// current status of client
        /// </summary>
        public Status_e Status { get; private set; }

        /// <summary>
        /// encoded API token from the user authentication
        /// </summary>
        public string EncodedAPIToken { get; private set; } = string.Empty;

        /// <summary>
        /// Starts at MinValue, so ConsumeEndPoint rejects every endpoint except v1Accounts as
        /// expired until OpenWithToken stores a later time. The comparison with DateTime.UtcNow
        /// ignores DateTimeKind, so a local time is read as if it were UTC.
        /// </summary>
        private DateTime Expiry = DateTime.MinValue;

        public PlmApiClient()
        {
            this.logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Only stores the token and expiry and marks the client Connected; it does not contact the
        /// server and returns true with an empty Errors array.
        /// </summary>
        public bool OpenWithToken(string token, DateTime expiry, out string[] Errors)
        {
            Errors = new string[0];

            lock (PlmApiClient.lockobject)
            {
                try
                {
                    this.EncodedAPIToken = token;
                    this.Expiry = expiry;
                    this.Status = Status_e.Connected;

                    return true;
                }
                catch (WebException ex)
                {
                    this.Status = Status_e.Closed; 
                    var content = string.Empty;
                    using (var stream = ex.Response.GetResponseStream())
                        content = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                    Errors = new string[] { String.Format("Bad server response. Type: NET exception. Status = {0} - Content : {1}", ex.Status, content) };

                    this.Status = Status_e.Closed; 
                    return false;
                }
            }
        }

    

        /// <summary>
        /// Consumes the end point.
        /// </summary>
        /// <returns>The end point.</returns>
        /// <param name="endPoint_e">End point e.</param>
        /// <param name="parameters">Parameters.</param>
        /// <param name="errors">Errors.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public T ConsumeEndPoint<T>(EndPoints_e endPoint_e, Dictionary<string, string> parameters, object jsonBody, string filename, out string[] errors) where T : IRootObject
        {
            errors = new string[0];

            if (endPoint_e != EndPoints_e.v1Accounts)
            {
                if (string.IsNullOrWhiteSpace(this.EncodedAPIToken)) { throw new Exception("Access Token is empty."); }

                // Equal times still pass, and only a current UTC time strictly later than Expiry
                // throws. These checks run before the try, so they throw to the caller instead of
                // landing in errors.
                if (DateTime.Compare(DateTime.UtcNow, this.Expiry) > 0) throw new Exception("Session has expired.");
            }

            lock (PlmApiClient.lockobject)
            {
                try
                {
                    // A new client is built per call from Consts.baseURL as it stands now, so a
                    // change by Initialize or GetCynoviaEnvVariables takes effect on the next
                    // request.
                    var client = new RestClient(Consts.baseURL);

                    var stringContent = Consts.GetDescriptionFrom<EndPoints_e>(endPoint_e);
                    var method = Consts.GetPostMethodFrom(endPoint_e);
                    var pathVariable = Consts.GetPathVariableFrom(endPoint_e);

                    var request = new RestRequest(stringContent, method);
                    // Math.Abs keeps a negative Timeout from reaching RestSharp, so -5000 becomes
                    // 5000 ms.
                    request.Timeout = Math.Abs(this.Timeout);

                    // The JSON content type is set only when no file is attached, so an upload is
                    // not labelled as JSON.
                    if (string.IsNullOrWhiteSpace(filename))
                        request.AddHeader("Content-Type", "application/json");

                    request.AddHeader("authorization", "Bearer " + this.EncodedAPIToken);

                    // Parameters
                    if (parameters != null)
                    {
                        if (parameters.Count > 0)
                        {
                            // With a path variable, only the first enumerated entry is used and
                            // its key is ignored. For example, v1GetUserById with {"id": "42"}
                            // requests /v1/users/42, and any further entries are not sent.
                            if (!string.IsNullOrWhiteSpace(pathVariable))
                                request.AddParameter(pathVariable, parameters.First().Value, ParameterType.UrlSegment);
                            else
                            {
                                foreach (var item in parameters)
                                    request.AddParameter(item.Key, item.Value);
                            }
                        }
                    }

                    if (jsonBody != null)
                    {
                        request.AddJsonBody(jsonBody);
                    }

                    //upload an image
                    if (!string.IsNullOrWhiteSpace(filename))
                    {
                        // Only the text before the first '|' is treated as the path. For example,
                        // "C:\img\part.png|x" reads C:\img\part.png, names the upload part.png and
                        // sends it as image/png. A lowercase .jpg extension gives image/jpeg, and
                        // anything else gives multipart/form-data.
                        var file = filename.Split('|')[0];
                        var title = Path.GetFileName(file);
                        var contentType = Path.GetExtension(title).Replace(".", "") == "jpg"
                                              ? "image/jpeg"
                                              : "multipart/form-data";
                        if (Path.GetExtension(title).Replace(".", "").ToLowerInvariant() == "png")
                        {
                            contentType = "image/png";
                        }

                        // A missing file is skipped without an error, and the request goes out
                        // without it.
                        if (File.Exists(file))
                        {
                            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                var buffer = new byte[stream.Length];
                                stream.Read(buffer, 0, buffer.Length);
                                request.AddFile("file", buffer, title, contentType);
                            }
                        }
                    }

                    var test = JsonConvert.SerializeObject(jsonBody);


                    var response = client.Execute(request);

                    var content = response.Content;
                    // This is checked before the status code, so an empty body returns an empty
                    // root object with no errors, even from a failed request.
                    if (string.IsNullOrWhiteSpace(content))
                    {
                       
                        return (T)RootObject.CreateEmpty();
                    }
                    else if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var con = response.Content;
                        var jsonSerializerSettings = new JsonSerializerSettings();
                        jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                        jsonSerializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;

                        // Null values and unknown JSON members are ignored. When the reply reports
                        // success false, its error messages become the errors array, but the
                        // object is still returned.
                        var ret = JsonConvert.DeserializeObject<T>(content, jsonSerializerSettings);
                        if (!ret.success)
                        {
                            errors = ret.errors.Select(x => x.message).ToArray();
                            return ret;
                        }
                        else
                        {
                            return ret;
                        }
                    }
                    else
                    {
                        // For any status other than 200 with a body, errors holds only the status,
                        // and the body is deserialized with default settings. A body that is not
                        // valid JSON for T throws and ends in the generic catch below.
                        errors = new string[] { "Bad RestSharp response. Status = " + response.StatusCode };
                        return JsonConvert.DeserializeObject<T>(content);
                    }
                }
                catch (WebException ex)
                {
                    var eContent = string.Empty;
                    using (var stream = ex.Response.GetResponseStream())
                        eContent = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                    errors = new string[] { String.Format("Web exception. Status = {0} - Content : {1}", ex.Status, eContent) };
                    return default(T);
                }
                catch (Exception ex)
                {
                    var eMessage = string.Empty;

                    // The error carries the message and stack trace, and default(T) is returned,
                    // which is null for a reference type.
                    errors = new string[] { "Generic .NET exception. Message: " + ex.Message + " - " + ex.StackTrace };
                    return default(T);
                }
            }
        }

        /// <summary>
        /// Task.FromResult receives an already finished result, so the whole request runs
        /// synchronously on the calling thread before the await. Any error is logged, joined by ";
        /// ", and rethrown as an AggregateException with one inner exception per message, so on
        /// failure the default(T) result never reaches the caller.
        /// </summary>
        public async Task<T> ConsumeEndPointAsync<T>(EndPoints_e endPoint_e, Dictionary<string, string> parameters, string filename, object jsonBody) where T : IRootObject
        {
            string[] errors;
            var result = await Task.FromResult<T>(ConsumeEndPoint<T>(endPoint_e, parameters, jsonBody, filename, out errors));

            if (errors.Length > 0)
            {
                logger.Error(String.Join("; ", errors));
                throw new AggregateException(errors.Select(e => new Exception(e)));
            }

            return result;
        }
        /// <summary>
        /// Builds the request like ConsumeEndPoint but with no token or expiry check and no
        /// parameters. The reply is deserialized and discarded, and any exception is logged rather
        /// than thrown, so the caller learns nothing of the outcome.
        /// </summary>
        public void ConsumeAnalyticsEndPoint(EndPoints_e endPoint_e, object jsonBody)
        {
            lock (PlmApiClient.lockobject)
            {
                try
                {
                    var client = new RestClient(Consts.baseURL);
                    var stringContent = Consts.GetDescriptionFrom<EndPoints_e>(endPoint_e);
                    var method = Consts.GetPostMethodFrom(endPoint_e);
                    var pathVariable = Consts.GetPathVariableFrom(endPoint_e);

                    var request = new RestRequest(stringContent, method);
                    request.Timeout = Math.Abs(this.Timeout);

                    request.AddHeader("Content-Type", "application/json");
                    request.AddHeader("authorization", "Bearer " + this.EncodedAPIToken);

                    if (jsonBody != null)
                    {
                        request.AddJsonBody(jsonBody);
                    }

                    var test = JsonConvert.SerializeObject(jsonBody);


                    var response = client.Execute(request);

                    var content = response.Content;

                    var jsonSerializerSettings = new JsonSerializerSettings();
                    jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    jsonSerializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                    var ret = JsonConvert.DeserializeObject<PLM_CAD.Core.Web.Models.Json.v1.AnalyticsResponse.AnalyticsResponse>(response.Content, jsonSerializerSettings);
                }
                
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Sets the process-wide Consts.baseURL, so it affects every instance and is overwritten if
        /// GetCynoviaEnvVariables runs later. Expiry and Status are left unchanged, so without
        /// OpenWithToken, ConsumeEndPoint still rejects most endpoints as expired.
        /// </summary>
        public void Initialize(string cynoviaPlmApiBaseUrl, string apiToken)
        {
            Consts.baseURL = cynoviaPlmApiBaseUrl;
            this.EncodedAPIToken = apiToken;
        }
    }
}
