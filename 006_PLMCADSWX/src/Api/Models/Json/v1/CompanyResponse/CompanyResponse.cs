/*
 * Company settings response holding the company id and name plus its numbering settings: whether
 * the intelligent scheme is used, the non-intelligent counter and variant settings, and whether a
 * scheme is active and which one. Root wraps this record with success and errors.
 */
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.CompanyResponse
{
    public class NonIntelligent
    {
        public string variantStartingIndex { get; set; }
        public bool isAllowedAlphabetInVariant { get; set; }
        public int counterStartingIndex { get; set; }
        public int counterLength { get; set; }
    }

    public class CpnScheme
    {
        public bool isActive { get; set; }
        public string activeScheme { get; set; }
    }

    public class Data
    {
        public string _id { get; set; }
        public string name { get; set; }
        public bool isIntelligentCpnScheme { get; set; }
        public NonIntelligent nonIntelligent { get; set; }
        public CpnScheme cpnScheme { get; set; }
    }

    public class Root : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public Data data { get; set; }
    }
}
