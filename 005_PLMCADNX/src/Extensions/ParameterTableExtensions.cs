/*
 * Reads and switches NX parameter-table configurations and derives a display name for a document.
 * GetName prefers the active configuration name for multi-configuration documents. Otherwise, when
 * the company setting asks for it, it uses the part's stored name attribute, and it falls back to
 * the file name.
 */
using NXOpen;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD_NX.Models;
using System;

namespace PLM_CAD_NX.Extensions
{
    public static class ParameterTableExtensions
    {
        #region Config Name

        public static string GetActiveConfigName(this ParameterTable table)
        {
            int configIndex = table.GetActiveConfigurationIndex();
            // An index outside 0 to count−1 falls back to the first configuration; with 3
            // configurations, an index of −1 or 3 both return the name at index 0.
            if (configIndex < 0 || configIndex > table.GetNumberOfConfigurations() - 1)
            {
                return table.GetConfigurationName(0);
            }
            return table.GetConfigurationName(configIndex);
        }

        public static string GetName(this ParameterTable table, NxDocument document, int configCount)
        {
            if (configCount > 1 && table != null)
            {
                return table.GetActiveConfigName();
            }
            else if (document.CompanySettings.ShouldRenameFileToCpn)
            {
                try
                {
                    var userAttributes = document.NxBasePart.GetUserAttributes();
                    var cpnPropName = document.CustomPropertiesManager.GetResolvedPropertyName(CustomPropertyField.Name);
                    foreach (var prop in userAttributes)
                    {
                        // Exact title match with no configuration prefix, so only an unprefixed
                        // name attribute is found; the first match wins.
                        if(prop.Title == cpnPropName)
                        {
                            return prop.StringValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    document.Logger.Error($"Exception getting user attributes for: {document.LocalPath}, Message: {ex.Message} Stack Trace: {ex.StackTrace}");
                }
                // Reached when no attribute matched or reading the attributes threw; "bracket.prt"
                // gives "bracket".
                return System.IO.Path.GetFileNameWithoutExtension(document.LocalPath);

            }
            return System.IO.Path.GetFileNameWithoutExtension(document.LocalPath);
        }

        public static bool ActivateConfigByName(this ParameterTable table, string name)
        {
            string[] configNames = null;
            table.GetConfigurations(out configNames);
            for (int i = 0; i < configNames.Length; i++)
            {
                // Ordinal, case-sensitive comparison; the first matching index is activated, and
                // the method returns false when no name matches.
                if (configNames[i] == name)
                {
                    table.ActivateConfiguration(i, true);
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
