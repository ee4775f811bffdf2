/*
 * Maps an authentication reply in which data holds a user string and a Token with a secret string
 * and a 64-bit expiry, alongside the success flag and errors list.
 */
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.AuthResponse
{
    public class Token
    {
        public string secret { get; set; }
        public Int64 expiry { get; set; }
    }

    public class Data
    {
        public Token token { get; set; }
        public string user { get; set; }
    }

    public class RootObject : IRootObject
    {
        public List<Error> errors { get; set; }
        public bool success { get; set; }
        public Data data { get; set; }
    }
}
