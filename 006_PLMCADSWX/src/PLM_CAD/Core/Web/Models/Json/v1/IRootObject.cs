/*
 * Success flag and error list shared by every response envelope.
 */
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1 {
    public interface IRootObject {
        List<Error> errors { get; set; }
        bool success { get; set; }
    }
}
