/*
 * Holds one custom property read from a SOLIDWORKS document. Value is the only member that can
 * change after construction. Because this is a struct, assigning Value on a copy leaves the
 * original unchanged.
 */
namespace PLM_CAD_SWX.Models.Documents
{
    using System;
    using SolidWorks.Interop.swconst;

    /// <summary>
    /// Describes a Custom Property Object within a Solidworks Document
    /// </summary>
    public struct CustomProperty
    {
        public CustomProperty(string name, string value, swCustomInfoType_e type, swCustomInfoGetResult_e resolution, bool isLinked)
        {
            this.Name = name;
            this.Value = value;
            this.Type = type;
            this.Resolution = resolution;
            this.IsLinked = isLinked;
        }

        public String Name { get; }

        public String Value { get; set; }

        public swCustomInfoType_e Type { get; }

        public swCustomInfoGetResult_e Resolution { get; }

        public bool IsLinked { get; }
    }
}
