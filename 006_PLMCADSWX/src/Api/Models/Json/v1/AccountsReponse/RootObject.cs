/*
 * Accounts response envelope: success flag, error list and the company/user payload.
 */
using System.Collections.Generic;
using PLM_CAD.Core.Web.Models.Json.v1;

namespace PLM_CAD_SWX.Api.Models.Json.v1.AccountsReponse {
    public class RootObject :
        IRootObject {
        /// <summary>
        /// Filled when the request fails.
        /// </summary>
        public List<Error> errors { get; set; }
        public bool success { get; set; }
        public Data data { get; set; }
    }
}
