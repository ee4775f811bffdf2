/*
 * Variant group responses: the exists check reports isExist and archived flags, and the restore
 * call returns the group's _id. Neither response carries an errors list.
 */
using PLM_CAD.Core.Web.Models.Json.v1;

namespace PLM_CAD_SWX.Api.Models.Json.v1.VariantGroupResponse
{
    public class VariantGroupExistsResponse
    {
        public VariantData data { get; set; }
        public bool success { get; set; }
    }

    public class VariantData
    {
        public bool isExist { get; set; }
        public bool archived { get; set; }
    }

    public class VariantGroupRestoreResponse
    {
        public VariantRestoreData data { get; set; }
        public bool success { get; set; }
    }

    public class VariantRestoreData
    {
        public string _id { get; set; }
    }
}
