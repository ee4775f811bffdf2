using System;
using System.Collections.Generic;
using PLM_CAD.Core.Web.Models.Json.v1;
using Status_e = Cynovia.PlmApi.Client.Status_e;

namespace Cynovia.PlmApi.Client
{
    public interface IPlmApiClient
    {
        /// <summary>
        /// gets the API authentication token.
        /// </summary>
        string EncodedAPIToken { get; }

        /// <summary>
        /// gets/sets the duration (milliseconds) that the source waits for the
        /// connection reply frm the API.
        /// </summary>
        int Timeout { get; set; }

        /// <summary>
        /// gets the current status of the source driver.
        /// </summary>
        /// <value>
        /// An enumerated value that represents the current status of the source driver.
        /// </value>
        Status_e Status { get; }

        /// <summary>
        /// Errors is always set, empty on success.
        /// </summary>
        bool OpenWithToken(string token, DateTime expiry, out string[] Errors);

        /// <summary>
        /// errors is empty on success; on a caught exception the result is default(T).
        /// </summary>
        T ConsumeEndPoint<T>(EndPoints_e endPoint_e, Dictionary<string, string> parameters,
            object jsonBody, string filename, out string[] errors) where T : IRootObject;

        /// <summary>
        /// The parameter order differs from ConsumeEndPoint: filename comes before jsonBody.
        /// </summary>
        System.Threading.Tasks.Task<T> ConsumeEndPointAsync<T>(EndPoints_e endPoint_e, Dictionary<string, string> parameters, string filename, object jsonBody) where T : IRootObject;

        void Initialize(string cynoviaPlmApiBaseUrl, string apiToken);

        void ConsumeAnalyticsEndPoint(EndPoints_e endPoint_e, object jsonBody);
    }
}
