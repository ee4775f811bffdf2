/*
 * Authentication response envelope with a success flag, errors and a payload.
 */
using System.Collections.Generic;
using PLM_CAD.Core.Web.Models.Json.v1;


namespace PLM_CAD_SWX.Api.Models.Json.v1.AuthResponse {
    public class RootObject : IRootObject {
        /// <summary>
        /// Holds any errors the server reports.
        /// </summary>
        public List<Error> errors { get; set; }

        public bool success { get; set; }
        public Data data { get; set; }
    }
}
