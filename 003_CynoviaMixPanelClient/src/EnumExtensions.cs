/*
 * Turns an enum value into the text of its DescriptionAttribute, or into the member name when it
 * has no such attribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Cynovia.MixPanel.Client
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum application)
        {
            // A value with no named member has no field of that name, so field is null here and
            // the attribute lookup throws.
            FieldInfo field = application.GetType().GetField(application.ToString());
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));

            return attribute == null ? application.ToString() : attribute.Description;
        }
    }
}
