    namespace PLM_CAD.Core.Models.Pdm
    {
        using Cynovia.APIGateway;
        using Cynovia.GraphQl.Client;
        using GraphQLCodeGen.Types;
        using PLM_CAD.Core.Models.Components;
        using PLM_CAD.Core.Models.Pdm.Config;
        using PLM_CAD.Core.Models.User;
        using System.Collections.Generic;
        using System.Threading.Tasks;

        /// <summary>
        /// Interface that every Pdm manager should follow.
        /// </summary>
        public interface IPdmManager
        {
            /// <summary>
            /// Gets a value indicating whether is cynovia pdm enabled aka non Solidworks PDM.
            /// </summary>
            bool IsCynoviaPdmEnabled { get; }

            /// <summary>
            /// Gets or sets the pdm file path.
            /// </summary>
            string DefaultBasePdmFilePath { get; }

            /// <summary>
            /// Gets or sets the configuration object loaded from the yaml file.
            /// </summary>
            ICynoviaPdmConfig CynoviaPdmConfig { get; }

            /// <summary>
            /// GraphQL client used for vault calls.
            /// </summary>
            ICynoviaGraphQlClient GraphQlClient { get; }

            /// <summary>
            /// Gateway API client used for vault calls.
            /// </summary>
            IGatewayClient GatewayClient { get; }

            /// <summary>
            /// Whether exports go to the export folder rather than the vault.
            /// </summary>
            bool UseExportFolder { get; }

            /// <summary>
            /// Does the check in for the current configuration/documents.
            /// </summary>
            /// <param name="configs">The configurations to check in.</param>
            /// <param name="user">The cynovia user.</param>
            /// <returns>Task to await.</returns>
            Task CheckIn(IEnumerable<IConfiguration> configs, IUser user);

            /// <summary>
            /// Does the check out for the current configuration/documents.
            /// </summary>
            /// <param name="documents">The configurations to check out.</param>
            /// <param name="user">The cynovia user.</param>
            /// <returns>Task to await.</returns>
            Task CheckOut(IEnumerable<IConfiguration> documents, IUser user);

            /// <summary>
            /// Goes through cached pdm state and returned data to determine files that need to be downloaded and metadata that needs to be updated.
            /// </summary>
            /// <returns>List of files needing to be downloaded and list of metadata needing updating.</returns>
            Task<PdmSync> GetPendingSyncs();

            /// <summary>
            /// Syncs the list of ids.
            /// </summary>
            /// <param name="filesToSync">List Of Files to download.</param>
            /// <param name="metadataToUpdate">List of files that only need metadata updated.</param>
            /// <returns>
            /// The response.
            /// </returns>
            Task Sync(IEnumerable<SyncFiles> filesToSync, IEnumerable<SyncFiles> metadataToUpdate);

            /// <summary>
            /// UpdatePdmFiles files.
            /// </summary>
            /// <param name="documents">The documents.</param>
            void UpdatePdmFiles(IEnumerable<IConfiguration> documents);

            /// <summary>
            /// Loads the vault configuration into CynoviaPdmConfig.
            /// </summary>
            void ReadConfig();
        }

        /// <summary>
        /// Pdm Sync Model.
        /// </summary>
        public struct PdmSync
        {
            /// <summary>
            /// Files whose content must be downloaded; pass to Sync as filesToSync.
            /// </summary>
            public List<SyncFiles> FilesToDownload;

            /// <summary>
            /// Files that need only their metadata updated; pass to Sync as metadataToUpdate.
            /// </summary>
            public List<SyncFiles> MetadataToUpdate;
        };

        /// <summary>
        /// All duplicate files based on file path with HashSet of PlmIds.
        /// </summary>
        public struct SyncFilesRevisions
        {
            /// <summary>
            /// File path entry shared by the duplicates.
            /// </summary>
            public SyncFiles SyncFile;

            /// <summary>
            /// Distinct PLM ids found for the same file path; a HashSet removes repeated ids.
            /// </summary>
            public HashSet<string> PlmIds;
        };
    }
