using System;

namespace PLM_CAD.Core.Models.Settings
{
    /// <summary>
    /// The add-in's version, shown with three parts.
    /// </summary>
    public interface IApplicationVersion
    {
        Version Version { get; }

        string VersionString { get; }

        bool IsNewerThanOrEqual(Version otherVersion);
    }
}
