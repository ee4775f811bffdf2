/*
 * Collects environment versions plus the last error and file types for analytics, and shapes them
 * into an anonymous object for JSON serialization.
 */
using System.Windows;
using Unity;

namespace PLM_CAD.Core.Models
{
    public class Analytics
    {
        public object JsonObject()
        {
            // Id is left out of the payload, so only these five values are sent.
            return new
            {
                softwareVersion = SoftwareVersion,
                osVersion = OsVersion,
                addInVersion = AddInVersion,
                error = Error,
                fileTypes = FileTypes,
            };
        }

        /// <summary>
        /// Clears the per-event values but keeps the version values for the next report.
        /// </summary>
        public void resetState()
        {
            Error = string.Empty;
            FileTypes = string.Empty;
        }

        public string SoftwareVersion { get; set; }
        public string OsVersion { get; set; }
        public string AddInVersion { get; set; }
        public string Error { get; set; } = string.Empty;
        public string FileTypes { get; set; } = string.Empty;
        public string Id { get; set; } = string.Empty;
    }
}
