/*
 * Common shape of every reply: ConsumeEndPoint reads success, then the messages in errors.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PLM_CAD.Core.Web.Models.Json.v1
{
    public interface IRootObject
    {
        bool success { get; set; }
        List<Error> errors { get; set; }
    }
}
