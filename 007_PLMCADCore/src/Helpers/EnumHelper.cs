using System;
using System.ComponentModel;

namespace PLM_CAD.Core.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// Returns the given Attribute of the provided Enum value
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumVal"></param>
        /// <returns></returns>
        public static T GetAttribute<T>(this Enum enumVal) where T : Attribute
        {
            // Uses the first member with the name; a value that matches no named member, such as
            // combined flags, has no member and fails here.
            var memInfo = enumVal.GetType().GetMember(enumVal.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }

        /// <summary>
        /// Returns the DescriptionAttribute of the provided Enum value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum value)
        {
            // Throws for a value that has no named field, since GetField then returns null.
            var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Returns the DescriptionAttribute as.ToString() for the provided object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string GetDescriptionFrom<T>(this T source)
        {
            var attributes = (DescriptionAttribute[])source.GetType().GetField(source.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : source.ToString();
        }
    }
}
