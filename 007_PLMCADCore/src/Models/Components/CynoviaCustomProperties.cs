/*
 * Holds fixed lists of the custom property names the add-in manages and of the accepted
 * unit-of-measure strings, and turns user-typed units into their listed spelling.
 * TryGetValidUoMCaseInsensitive trims the input and matches it regardless of case, returning the
 * canonical form from SupportedUnitsOfMeasure. When nothing matches it can log the value and show
 * a warning box listing every supported unit.
 */
using NLog;
using System.Collections.Generic;
using System.Windows;

namespace PLM_CAD.Core.Models.Components
{
    public static class CynoviaCustomProperties
    {
        private static ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Property names are matched as exact strings, so spelling, case and spaces such as
        /// "Surface Area" matter.
        /// </summary>
        public static List<string> ManagedCustomProperties = new List<string>() {
            "CynoviaID",
            "CynoviaEID",
            "CynoviaCPN",
            "CynoviaName",
            "CynoviaRevision",
            "CynoviaLatestRevisionID",
            "CynoviaStatus",
            "CynoviaCategory",
            "CynoviaManufacturer",
            "CynoviaMPN",
            "CynoviaDistributor",
            "CynoviaDPN",
            "Description",
            "Material",
            "Finish",
            "Mass",
            "UNIT_OF_MEASURE",
            "Configuration",
            "Volume",
            "Surface Area",
            "Center of Mass X",
            "Center of Mass Y",
            "Center of Mass Z",
            "Number"
        };

        /// <summary>
        /// Canonical spellings handed back by TryGetValidUoMCaseInsensitive. Most are upper case,
        /// so upper-casing the input finds them; the lower- and mixed-case entries need the special
        /// branches there.
        /// </summary>
        public static List<string> SupportedUnitsOfMeasure = new List<string>() {
            "CENTIMETERS",
            "DAYS",
            "EACH",
            "FEET",
            "GALLONS",
            "GRAMS",
            "HOURS",
            "INCHES",
            "KILOGRAMS",
            "KILOMETERS",
            "LITERS",
            "METERS",
            "MILLIGRAMS",
            "mg/L",
            "MILLILITERS",
            "MILLIMETERS",
            "OUNCES",
            "OUNCES",
            "PACKAGE",
            "POUNDS",
            "FT²",
            "IN²",
            "m²",
            "mm²",
            "YARDS",
            "NONE"
        };

        /// <summary>
        /// Returns true and sets validCustomProperty to the listed spelling; for example " inches "
        /// yields "INCHES" and "MG/L" yields "mg/L". A null input throws at Trim before any
        /// matching.
        /// </summary>
        public static bool TryGetValidUoMCaseInsensitive(string customProperty, out string validCustomProperty, bool showWarning = true)
        {
            customProperty = customProperty.Trim();
            validCustomProperty = null;

            // Upper-casing "mm²" gives "MM²", which the list does not hold, so these units are
            // matched by lowering the input instead.
            var specialCase = new List<string>() { "mm²", "m²" };

            if (specialCase.Contains(customProperty.ToLower()))
            {
                validCustomProperty = customProperty.ToLower();
            }
            else if (customProperty.ToLower() == "mg/l")
            {
                validCustomProperty = "mg/L";
            }
            else if (CynoviaCustomProperties.SupportedUnitsOfMeasure.Contains(customProperty.ToUpper()))
            {
                validCustomProperty = customProperty.ToUpper();
            }
            else if (showWarning)
            {
                var msg = $"{customProperty} is not a supported Unit of Measure and will not be saved.\r\nThe supported fields as Unit of Measure are \r\n" + string.Join(" , ", CynoviaCustomProperties.SupportedUnitsOfMeasure);
                Logger.Error("Unsupported Unit of Measure Chosen: " + customProperty);
                // DefaultDesktopOnly shows the box without an owner window.
                MessageBox.Show(msg, "Valid Unit of Measure Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.DefaultDesktopOnly);
            }
            // validCustomProperty is still null only when no matching branch assigned it; the
            // warning branch never assigns it.
            return validCustomProperty != null;
        }
    }
}
