/*
 * Checks how the hosted PDM manager loads its settings file from the user's application-data
 * folder: with no file it writes one with defaults, and with a file it takes the base directory
 * from it and puts the state file inside that folder. The user's own file is saved first and
 * restored afterwards, so running the test leaves the machine's setup as it was.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Reflection;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using Xunit;

namespace PLM_CAD.Tests.Core
{
    public class PdmConfigTests
    {
        /// <summary>
        /// The host's settings as the SOLIDWORKS add-in gives them: only the CAD program matters here.
        /// </summary>
        private class SolidworksSettings : ApplicationSettings
        {
            /// <summary>
            /// Every dependency the base constructor takes is null; only the entry assembly and CAD
            /// program are given.
            /// </summary>
            public SolidworksSettings() : base(null, null, null, null) { }
            public override Assembly EntryAssembly => null;
            public override CADProgram CADProgram => CADProgram.Solidworks;
        }

        private static CynoviaHostedPdmManager NewHostedPdmManager()
        {
            var fileSystem = new FileSystem();
            // Creating a manager loads the config file, so the test builds a new one after
            // rewriting it.
            return new CynoviaHostedPdmManager(null, null, null, new SolidworksSettings(), null, new FileManager(fileSystem), new LocalCacheManager(fileSystem), null);
        }

        [Fact]
        public void HostedPdmTakesItsFolderFromTheConfigFileOrWritesTheDefaults()
        {
            string studio = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso Studio");
            string file = Path.Combine(studio, "Contoso Studio SOLIDWORKS Add-In-V2", "CynoviaPdmConfig.txt");
            // Records whether the folder existed and the file's contents, so finally can put back
            // exactly that.
            bool madeStudio = !Directory.Exists(studio);
            string saved = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                if (saved != null) File.Delete(file);
                var manager = NewHostedPdmManager();
                string box = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Box");
                // With no file, the base directory defaults to a folder under the user profile and
                // the file is written with that key.
                Assert.Equal(box, manager.CynoviaPdmConfig.CynoviaPdmBaseDirectory);
                Assert.Contains("released - production", manager.CynoviaPdmConfig.ValidReleaseStates);
                Assert.Contains("CynoviaPdmBaseDirectory", File.ReadAllText(file));

                // Users write Windows paths with single backslashes; they are read as written.
                File.WriteAllText(file, @"{ ""CynoviaPdmBaseDirectory"": ""D:\Vault"" }");
                manager = NewHostedPdmManager();
                Assert.Equal(@"D:\Vault", manager.CynoviaPdmConfig.CynoviaPdmBaseDirectory);
                // The state file path is the base directory joined with ".pdmState.json".
                Assert.Equal(Path.Combine(@"D:\Vault", ".pdmState.json"), manager.pdmStateJsonPath);
            }
            finally
            {
                // Restores the saved file, or removes what the test created: the whole folder if
                // it was new, else only the file.
                if (saved != null) File.WriteAllText(file, saved);
                else if (madeStudio) Directory.Delete(studio, true);
                else File.Delete(file);
            }
        }
    }
}
