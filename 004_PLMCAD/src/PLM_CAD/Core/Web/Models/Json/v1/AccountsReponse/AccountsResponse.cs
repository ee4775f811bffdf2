/*
 * Describes the JSON body of an accounts reply: a success flag, a list of Error messages, and data
 * naming a company and a user.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.AccountsReponse
{
    public class Data
    {
        public string company { get; set; }
        public string user { get; set; }
    }

    public class RootObject : IRootObject
    {
        public List<Error> errors { get; set; }
        public Boolean success { get; set; }
        public Data data { get; set; }
    }
}
