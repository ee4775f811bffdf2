/*
 * Extension methods that write or delete one metadata field as a locked string user attribute on
 * an NX part, applied with an immediate update. The attribute name is the configuration prefix
 * followed by the name the custom-properties manager resolves for the field. Both public methods
 * log an error and do nothing when the part is null or the resolved name is empty.
 */
using NXOpen;
using NLog;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD_NX.Helpers;

namespace PLM_CAD_NX.Extensions
{
    public static class NxPartExtensions
    {
        private static NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        public static void SaveCustomProperty(this Part part, ICustomPropertiesManager customPropertyManager, CustomPropertyField field, string value, string configName)
        {
            string customPropertyName = customPropertyManager.GetResolvedPropertyName(field);
            if ( part != null && !string.IsNullOrEmpty(customPropertyName))
            {
                // A null prefix interpolates as nothing, so a single-configuration part gets the
                // bare name; prefix "Blue " with the resolved name "Revision" gives "Blue
                // Revision".
                string updatedName = $"{configName}{customPropertyName}";
                part.AddCustomTextProperty(updatedName, value);
                return;
            }
            Logger.Error($"Tried to save custom property {configName}{customPropertyName} but Part was null.");
        }

        public static void ClearCustomProperty(this Part part, ICustomPropertiesManager customPropertyManager, CustomPropertyField field, string configName)
        {
            string customPropertyName = customPropertyManager.GetResolvedPropertyName(field);
            if (part != null && !string.IsNullOrEmpty(customPropertyName))
            {
                string updatedName = $"{configName}{customPropertyName}";
                part.DeleteCustomTextProperty(updatedName);
                return;
            }
            Logger.Error($"Tried to clear custom property {configName}{customPropertyName} but Part was null.");
        }

        private static void AddCustomTextProperty(this Part part, string name, string value)
        {
            NXObject.AttributeInformation attribute = AttributeInformationHelper.CreateStringAttribute(name, value, locked: true);
            part.SetUserAttribute(attribute, Update.Option.Now);
        }

        private static void DeleteCustomTextProperty(this Part part, string name)
        {
            // Deletes only a String-typed attribute with exactly this title.
            part.DeleteUserAttribute(NXObject.AttributeType.String, name, true, Update.Option.Now);
        }
    }
}
