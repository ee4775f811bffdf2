/*
 * Maps a company reply whose data carries the company _id and name, the isIntelligentCpnScheme
 * flag, the NonIntelligent numbering settings and the cpnScheme activity and active scheme. Unlike
 * its sibling files, the envelope class here is named Root, not RootObject.
 */
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.CompanyResponse
{
    public class NonIntelligent
    {
        /// <summary>
        /// Unlike the two integer counter settings beside it, this starting index is held as a
        /// string.
        /// </summary>
        public string variantStartingIndex { get; set; }
        public bool isAllowedAlphabetInVariant { get; set; }
        public int counterStartingIndex { get; set; }
        public int counterLength{ get; set; }
    }

    public class CpnScheme
    {
        public Boolean isActive { get; set; }
        public string activeScheme { get; set; }
    }

    public class Data
    {
        public string _id { get; set; }
        public string name { get; set; }
        public Boolean isIntelligentCpnScheme { get; set; }
        public NonIntelligent nonIntelligent { get; set; }
        public CpnScheme cpnScheme { get; set; }
    }

    public class Root : IRootObject
    {
        public Boolean success { get; set; }
        public List<Error> errors { get; set; }
        public Data data { get; set; }
    }

}
