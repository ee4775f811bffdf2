/*
 * Maps a reply that carries only a success flag and a string data payload.
 */
using System;

namespace PLM_CAD.Core.Web.Models.Json.v1.AnalyticsResponse
{
    class AnalyticsResponse
    {
        public Boolean success { get; set; }
        public string data { get; set; }
    }
}
