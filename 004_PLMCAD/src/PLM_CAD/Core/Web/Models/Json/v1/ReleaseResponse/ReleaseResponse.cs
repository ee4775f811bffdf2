/*
 * Maps release-related replies: a plain release reply with string data, a revision release whose
 * data lists the createdRevisionsOfSWX strings, and a change-order reply whose data holds relId
 * and ecoId.
 */
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.ReleaseResponse
{
    public class ReleaseResponse
    {
        public Boolean success { get; set; }
        public string data { get; set; }

        public List<Error> errors { get; set; }
    }

    public class Data 
    { 
        public string _id { get; set; }

        public List<string> createdRevisionsOfSWX { get; set; }
    }

    public class ReleaseRevisionResponse
    {
        /// <summary>
        /// Defaults to false, so a body without a success key reads as a failure.
        /// </summary>
        public Boolean success { get; set; } = false;
        public Data data { get; set; }
    }
    public class ChangeOrderResponse
    {
        public Boolean success { get; set; } = false;
        public ChangeOrder data { get; set; }
        public List<Error> errors { get; set; }

    }

    public class ChangeOrder
    {
        public string relId { get; set; }
        public string ecoId { get; set; }
    }
}
