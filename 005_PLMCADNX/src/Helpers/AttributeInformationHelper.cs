/*
 * Builds NX attribute descriptors for string values.
 */
using System;
using NXOpen;

namespace PLM_CAD_NX.Helpers
{
    public class AttributeInformationHelper
    {
        /// <summary>
        /// The defaults give a locked attribute in a fixed category, and the Type is always String
        /// to match StringValue.
        /// </summary>
        public static NXObject.AttributeInformation CreateStringAttribute( string title, string value, string category = "Cynovia Attributes", bool locked = true)
        {
            return new NXObject.AttributeInformation() {
                Title = title,
                StringValue = value,
                Category = category,
                Locked = locked,
                Type = NXObject.AttributeType.String,
            };
        }
    }
}
