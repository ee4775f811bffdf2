/*
 * Maps variant-group replies: the existence check returns the isExist and archived flags, and the
 * restore reply returns an _id under data. Neither class carries an errors list.
 */
using System;

namespace PLM_CAD.Core.Web.Models.Json.v1.VariantGroupResponse
{
    public class VariantGroupExistsResponse
    {
        public VariantData data { get; set; }
        public Boolean success { get; set; }

    }

    public class VariantData
    {
        public Boolean isExist { get; set; }
        public Boolean archived { get; set; }

    }

    public class VariantGroupRestoreResponse
    {
        public VariantRestoreData data { get; set; }
        public Boolean success { get; set; }
    }

    public class VariantRestoreData
    {
        public string _id { get; set; }
    }

}
