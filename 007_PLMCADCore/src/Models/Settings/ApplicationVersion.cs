/*
 * Wraps a System.Version, formats it with three parts and compares it with other versions.
 */
using System;

namespace PLM_CAD.Core.Models.Settings
{
    /// <inheritdoc />
    public class ApplicationVersion : IApplicationVersion
    {
        /// <inheritdoc />
        public ApplicationVersion(string version)
        {
            // Parse throws on malformed text.
            Version = System.Version.Parse(version);
        }

        /// <inheritdoc />
        public ApplicationVersion(Version version)
        {
            Version = version;
        }

        /// <inheritdoc />
        public Version Version { get; }

        /// <inheritdoc />
        public string VersionString
        {
            get { return Version.ToString(3); }
        }

        /// <inheritdoc />
        public bool IsNewerThanOrEqual(Version otherVersion)
        {
            return Version.CompareTo(otherVersion) >= 0;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return Version.ToString(3);
        }
    }
}
