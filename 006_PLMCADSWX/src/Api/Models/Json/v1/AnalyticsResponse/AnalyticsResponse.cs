/*
 * Analytics reply with a success flag and a single string payload.
 */
namespace PLM_CAD_SWX.Api.Models.Json.v1.AnalyticsResponse {
    class AnalyticsResponse {
        public bool success { get; set; }
        public string data { get; set; }
    }
}
