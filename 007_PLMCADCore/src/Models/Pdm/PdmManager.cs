/*
 * Base for PDM managers. It holds the shared services, loads the PDM config file for the current
 * CAD program, supplies no-op defaults for syncing, and offers a helper that applies component
 * action results to open documents. Subclasses provide IsCynoviaPdmEnabled, CheckIn and CheckOut.
 * ReadConfig can also switch the company's PDM version when the config enables Solidworks PDM.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm.Config;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PLM_CAD.Core.Models.Release;
using System.IO;
using Newtonsoft.Json;


namespace PLM_CAD.Core.Models.Pdm
{
    /// <summary>
    /// Pairs the files whose state changed with the key describing the transition.
    /// </summary>
    public class StateChangedEventArgs
    {
        public StateChangedEventArgs(List<IPdmFile> changedPdmFiles, StatusChangedActionKey actionKey)
        {
            ChangedPdmFiles = changedPdmFiles;
            ActionKey = actionKey;
        }

        public List<IPdmFile> ChangedPdmFiles { get; }
        public StatusChangedActionKey ActionKey { get; }
    }

    public abstract class PdmManager : IPdmManager
    {
        public abstract bool IsCynoviaPdmEnabled { get; }

        public abstract Task CheckIn (IEnumerable<IConfiguration> documents, IUser user);

        public abstract Task CheckOut(IEnumerable<IConfiguration> document, IUser user);


        public PdmManager(ICynoviaGraphQlClient graphQlClient, ICompany company, IApplicationSettings applicationSettings, IReleaseManager releaseManager, IComponentRepo componentRepo)
        {
            GraphQlClient = graphQlClient;
            Company = company;
            ApplicationSettings = applicationSettings;
            ReleaseManager = releaseManager;
            ComponentRepo = componentRepo;
        }

        /// <summary>
        /// Leaves every service unset. ReleaseManager has no setter, so only the other constructor
        /// can give it a value.
        /// </summary>
        public PdmManager() { }

        public IApplicationSettings ApplicationSettings { get; set; }
        public IReleaseManager ReleaseManager { get; }

        public ICompany Company { get; set; }

        public ICynoviaPdmConfig CynoviaPdmConfig { get; set; }
        public IComponentRepo ComponentRepo { get; set; }

        protected NLog.ILogger Logger { get; set; }

        /// <summary>
        /// True only when a path is configured and exists at the moment of reading. A configured
        /// path that is missing logs an error on every read and returns false; an empty path
        /// returns false silently.
        /// </summary>
        public bool UseExportFolder
        {
            get
            {
                if (!string.IsNullOrEmpty(CynoviaPdmConfig.CynoviaExportsDirectory))
                {
                    if (Directory.Exists(CynoviaPdmConfig.CynoviaExportsDirectory))
                    {
                        return true;
                    }
                    Logger.Error("User specified path for exports does not exist: " + CynoviaPdmConfig.CynoviaExportsDirectory);
                }

                return false;
            }
        }

        /// <summary>
        /// The user profile folder plus "Box", e.g. "&lt;profile&gt;\Box".
        /// </summary>
        public string DefaultBasePdmFilePath { get => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Box"); }

        /// <summary>
        /// Builds a new array on each access, so changes to a config's array never alter the
        /// defaults.
        /// </summary>
        private string[] DefaultValidReleaseStates { get => new string[] { "approved", "released","released - production", "released - data sync"}; }
        public ICynoviaGraphQlClient GraphQlClient { get; set; }
        public IGatewayClient GatewayClient { get; set; }

        /// <summary>
        /// Reports nothing pending, using empty lists rather than nulls so callers can enumerate
        /// them directly.
        /// </summary>
        public virtual Task<PdmSync> GetPendingSyncs()
        {
            return Task.FromResult(new PdmSync()
            {
                FilesToDownload = new List<SyncFiles>(),
                MetadataToUpdate = new List<SyncFiles>()
            });
        }

        public virtual Task Sync(IEnumerable<SyncFiles> filesToSync, IEnumerable<SyncFiles> locksToUpdate)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Must run before anything reads CynoviaPdmConfig or UseExportFolder. The defaults apply only
        /// when no config file exists.
        /// </summary>
        public virtual void ReadConfig ()
        {
            var baseDirectory = string.Empty;
            var directoryPath = string.Empty;
            
            // The config folder depends on the CAD program: both Solidworks variants use roaming
            // AppData, NX uses Program Files, and any other program throws.
            if (ApplicationSettings.CADProgram == CADProgram.Solidworks || ApplicationSettings.CADProgram == CADProgram.SolidworksPdm) {
                directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso Studio", "Contoso Studio SOLIDWORKS Add-In-V2");
            }
            else if (ApplicationSettings.CADProgram == CADProgram.NX)
            {

                directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Contoso Studio", "Contoso Studio NX Add-In");
            }
            else
            {
                Logger.Error($"CAD Program not recognized when reading PDM Config file: {ApplicationSettings.CADProgram}");
                throw new Exception($"CAD Program not recognized when reading PDM Config file: {ApplicationSettings.CADProgram}");
            }

            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            



            // These defaults survive only when no file exists. A file that is present replaces the
            // object entirely, so keys it omits become null or false instead of defaults.
            var _config = new CynoviaPdmConfig()
            {
                CynoviaPdmBaseDirectory =  DefaultBasePdmFilePath,
                ValidReleaseStates = DefaultValidReleaseStates
            };

            var filePath = Path.Combine(directoryPath, "CynoviaPdmConfig.txt");

            if (File.Exists(filePath))
            {
                Logger.Info("Found CynoviaPdmConfig.txt reading values");
                var json = File.ReadAllText(filePath);
                //JSON has single backslashes in directory path. There needs to be double backslashes
                //Temporary fix: check if string already has proper backs slashes and if it doesn't update the strings
                if (!json.Contains(@"\\"))
                {
                    json = json.Replace(@"\", @"\\");
                }
                _config = JsonConvert.DeserializeObject<CynoviaPdmConfig>(json);
            }
            else
            {
                Logger.Info("CynoviaPdmConfig.txt not found, using default values");
                string jsonString = JsonConvert.SerializeObject(_config, Newtonsoft.Json.Formatting.Indented);
                // For NX the defaults are used but no file is written, so every run falls back to
                // the defaults again.
                if(ApplicationSettings.CADProgram != CADProgram.NX)
                {
                    File.WriteAllText(filePath, jsonString);
                }
            }

            // Only a true flag changes the company's PDM version; false leaves whatever version
            // was already set.
            if (_config.SoldiworksPDMEnabled)
            {
                Company.Settings.PdmVersion = PdmVersion.SolidworksPdm;
            }

            // Assigned last, so if reading or parsing throws, the previous config stays in place.
            CynoviaPdmConfig = _config;
        }

        /// <summary>
        /// Matches each result to the document whose Metadata ID equals the result's root id.
        /// Results with no matching document, or whose PdmFile is not a CynoviaPdmFile, are
        /// skipped. A file left in the ReadOnly state also has its document asked to set the file
        /// read-only.
        /// </summary>
        protected void UpdatePdmFiles(IEnumerable<IConfiguration> documents, List<PdmComponent> performComponentAction, IUser user)
        {
            performComponentAction.ForEach(result =>
            {
                var doc = documents.FirstOrDefault(configuration => configuration.Metadata?.ID == result.root.id);

                var cynoviaFile = doc?.Document.PdmFile as CynoviaPdmFile;
                
                if (cynoviaFile != null)
                {
                    cynoviaFile.Update(result, user);

                    if (cynoviaFile.PdmState == ComponentPdmState.ReadOnly)
                    {
                        cynoviaFile.Document.SetFileToReadOnly();
                    }
                }
            });
        }

        /// <summary>
        /// Default does nothing; subclasses override it to refresh PDM state for the given
        /// documents.
        /// </summary>
        public virtual void UpdatePdmFiles(IEnumerable<IConfiguration> documents)
        {
        }
    }

}
