/*
 * Manages a company's Cynovia-hosted PDM from the CAD client. It checks configurations in and out
 * through GraphQL calls, moves files between the local PDM folder and server-provided URLs, and
 * keeps a JSON state cache in that folder in step with the server. Check-in runs a fixed chain:
 * collect plm IDs with relative paths, get upload URLs, pair each URL with its path, upload,
 * complete the check-in, then write the returned components to the cache. GetPendingSyncs compares
 * server sync data with the cache to pick downloads and metadata changes, and Sync downloads those
 * files and folds both lists into the cache. All path conversion is tied to CynoviaPdmConfig's
 * base directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cynovia.GraphQl.Client;
using GraphQL;
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using System.IO;
using System.Security;
using PLM_CAD.Core.CustomExceptions.GraphQl;
using PLM_CAD.Core.CustomExceptions.Pdm;
using ILogger = NLog.ILogger;

namespace PLM_CAD.Core.Models.CynoviaPdm
{
    /// <summary>
    /// PDM manager whose server is the Cynovia GraphQL API and whose local state is a JSON file in
    /// the PDM base directory; shares the GraphQL client, company and config with PdmManager.
    /// </summary>
    public class CynoviaHostedPdmManager : PdmManager
    {
        public CynoviaHostedPdmManager(
            ICynoviaGraphQlClient cynoviaClient,
            IUser user,
            ICompany company,
            IApplicationSettings applicationSettings,
            IReleaseManager releaseManager,
            IFileManager fileManager,
            ILocalCacheManager localCacheManager,
            IComponentRepo componentRepo)
            : base(cynoviaClient, company, applicationSettings, releaseManager, componentRepo)
        {
            // The logger is set before ReadConfig runs, so everything the methods use is in place
            // once construction ends.
            Logger = LogManager.GetCurrentClassLogger();
            FileManager = fileManager;
            LocalCacheManager = localCacheManager;
            User = user;
            // ReadConfig is called last because the override below builds pdmStateJsonPath from
            // CynoviaPdmConfig, and every cache read or write depends on that path.
            ReadConfig();
        }

        public ILocalCacheManager LocalCacheManager { get; private set; }
        public IFileManager FileManager { get; private set; }
        /// <summary>
        /// Read from the company settings, separate from the PdmVersion check that guards each
        /// operation.
        /// </summary>
        public override bool IsCynoviaPdmEnabled => Company.Settings.IsCynoviaOwnedPdm;
        public IUser User { get; private set; }
        /// <summary>
        /// Set by ReadConfig to ".pdmState.json" inside the PDM base directory, and passed to every
        /// LocalCacheManager read and write.
        /// </summary>
        public string pdmStateJsonPath { get; set; }

        public override async Task CheckIn(IEnumerable<IConfiguration> configurations, IUser user)
        {
            // Each public operation refuses to run unless the company is set to CynoviaHostedPdm.
            if (Company.Settings.PdmVersion != PdmVersion.CynoviaHostedPdm)
            {
                throw new InvalidPdmTypeException(
                    $"Current company does not use CynoviaHostedPdm. Company uses {Company.Settings.PdmVersion}");
            }

            //input / paths validation
            if (configurations == null || !configurations.Any())
            {
                // Fails before any server call, so an empty request never reaches initiateCheckIn.
                throw new ArgumentException("Configurations collection is null or empty.");
            }

            // Several configurations of one document collapse to a single entry here, as judged by
            // the document type's equality, so each file is handled once.
            var documents = configurations.Select(c => c.Document).ToHashSet();
            if (documents == null || !documents.Any())
            {
                throw new ArgumentException("Documents collection is null or empty.");
            }
            // Every document must map to a path under the PDM folder, because the server receives
            // relative paths and uploads resolve them back against the base directory.
            if (documents.Where(doc=> string.IsNullOrEmpty(GetRelativePath(doc.LocalPath))).ToList().Any())
            {
                throw new ArgumentException("Documents must have a valid local path. Make sure all your work files are in your PDM folder and that you have saved your files.");
            }

            //data preparation
            Dictionary<string, string> plmIdFilePathPair = new Dictionary<string, string>();
            foreach (var document in documents)
            {
                // A document counts as valid if at least one of its configurations carries a
                // non-blank ID; the others are skipped by the inner check.
                if (document.Configurations.All(c => string.IsNullOrWhiteSpace(c.Metadata?.ID)))
                {
                    throw new InvalidOperationException("Invalid, null, or no configuration IDs found. Each document must have at least one configuration with a CPN.");
                }
                var relativePath = GetRelativePath(document.LocalPath);
                foreach (var configuration in document.Configurations)
                {
                    if (!string.IsNullOrWhiteSpace(configuration.Metadata?.ID))
                    {
                        // The first path seen for an ID wins, so an ID shared by two documents
                        // keeps the path of the one enumerated first rather than throwing on Add.
                        if (!plmIdFilePathPair.ContainsKey(configuration.Metadata?.ID))
                        {
                            plmIdFilePathPair.Add(
                                configuration.Metadata.ID,
                                relativePath);
                        }
                    }
                }
            }

            //API Calls + File upload validation

            bool shouldAdminOverride = this.User.IsPdmAdmin;

            // The order is fixed: URLs are needed before upload, and upload must succeed before
            // completeCheckIn is called. An upload failure throws, so completion and the cache
            // update never run.
            var initiateCheckInResponses = await initiateCheckIn(plmIdFilePathPair, shouldAdminOverride);

            var matchedParams = consolidateCheckInParams(initiateCheckInResponses, plmIdFilePathPair);

            await uploadFiles(matchedParams);

            var completeCheckInResponse = await completeCheckIn(matchedParams,shouldAdminOverride);

            // The cache is updated only from what the server reports as checked in, not from the
            // local request.
            LocalCacheManager.UpdatePdmFiles(completeCheckInResponse, pdmStateJsonPath);
        }

        /// <summary>
        /// One plm ID joined to the upload URL the server gave for it and the relative path of its
        /// file; several IDs can share one path and URL when they come from the same document.
        /// </summary>
        private struct matchedCheckInParams
        {
            public string PlmId;
            public string UploadURL;
            public string RelativeFilePath;

            /// <summary>
            /// Used in the log message when validateMatchedParams finds a null field.
            /// </summary>
            public override string ToString()
            {
                return
                    $"matchedCheckInParams:\r\n                    PlmId: {PlmId}\r\n                    UploadURL: {UploadURL}\r\n                    RelativeFilePath: {RelativeFilePath}";
            }
        }

        private async Task<List<InitiateCheckInResponse>> initiateCheckIn(
            IDictionary<string, string> plmIdFilePathPair, bool adminOverride)
        {
            // A Dictionary enumerates Keys and Values in the same order, so the i-th ID sent pairs
            // with the i-th path.
            var plmIds = plmIdFilePathPair.Keys;
            var paths = plmIdFilePathPair.Values;
            var graphQlResponse = await GraphQlClient.InitiateCheckIn(plmIds, paths, adminOverride);
            // Any non-empty error list aborts check-in, even if data came back too.
            if (graphQlResponse?.Errors != null &&
                graphQlResponse.Errors.Any())
            {
                string failedInitiateMsg =
                    $"Initiating check-in Failed\n{string.Join(", ", graphQlResponse.Errors.Select(e => e.Message))}";
                Logger.Error(failedInitiateMsg + "UserId: " + this.User.Id + "\nCompanyId: " + this.Company.Id);
                throw new UnexpectedResponseException(failedInitiateMsg);
            }

            var initiateCheckInResponses = graphQlResponse?.Data?.cad?.pdm?.initiateCheckIn;
            // An empty list would leave nothing to upload, so it is treated as a failed response.
            if (initiateCheckInResponses == null || initiateCheckInResponses.Count == 0)
            {
                Logger.Error(
                    $"Unexpected response structure from InitiateCheckin.\nUserId: {this.User.Id}\nCompanyId: {this.Company.Id}");
                throw new UnexpectedResponseException(
                    $"Failed to initiate check-in due to an unexpected response. No upload URL to plmId mappings were returned");
            }

            return initiateCheckInResponses;
        }

        private async Task uploadFiles(IEnumerable<matchedCheckInParams> matchedParams)
        {
            try
            {
                // Entries for several IDs of one document give the same absolute path and URL, and
                // Distinct folds them into one upload.
                var paths = matchedParams
                    .Select(m => (relativeFilePath: GetAbsolutePath(m.RelativeFilePath), uploadUrl: m.UploadURL))
                    .Distinct()
                    .ToList();

                // Each file must pair with exactly one URL. For example, (A,u1),(A,u2) gives one
                // distinct path against two URLs and throws here.
                if (paths.Select(p => p.relativeFilePath).Distinct().Count() !=
                    paths.Select(p => p.uploadUrl).Distinct().Count())
                    throw new InvalidOperationException("Found cross-associated paths or URLs");


                // Catches what the count check misses: (A,u1),(A,u2),(B,u1) has two distinct paths
                // and two distinct URLs, but three pairs, so 3 ≠ 2 throws.
                if (paths.Count != paths.Select(p => p.relativeFilePath).Distinct().Count())
                    throw new InvalidOperationException("Found paths or URLs associated with multiple counterparts");

                await FileManager.UploadFilesParallel(paths);
            }
            catch (Exception e)
            {
                var failedUploadMsg = "Upload failed. No files will be checked in.";
                Logger.Error(
                    "Upload failed\n" +
                    $"UserId: {this.User.Id}" +
                    $"\nCompanyId: {Company.Id}" +
                    $"\nErrorMessage: {e.Message}" +
                    $"\nStackTrace: {e.StackTrace}");
                // Every failure here, including the validation throws and path errors from
                // GetAbsolutePath, comes out as FileUploadFailedException with the cause kept as
                // the inner exception.
                throw new FileUploadFailedException(failedUploadMsg, e);
            }
        }
        private async Task<List<PdmComponent>> completeCheckIn(IEnumerable<matchedCheckInParams> matchedParams, bool adminOverride)
        {
            // One zero per matched entry; three entries give [0, 0, 0], keeping the list the same
            // length as plmIds and paths.
            List<int> missingParts = new(new int[matchedParams.Count()]);
            var plmIds = matchedParams.Select(m => m.PlmId).ToList();

            // Paths go to the server in their relative form with the OS separator produced by
            // GetRelativePath.
            var paths = matchedParams.Select(m => m.RelativeFilePath).ToList();


            GraphQLResponse<GraphQLCodeGen.Types.Mutation> checkInResponse = await GraphQlClient.CompleteCheckIn(
                plmIds,
                missingParts,
                paths,
                adminOverride);

            // Fails on any reported error or on a missing completeCheckIn field.
            if (checkInResponse?.Errors != null && checkInResponse.Errors.Any() ||
                checkInResponse?.Data?.cad?.pdm?.completeCheckIn == null)
            {
                string msg =
                    $"Completing check-in failed\n{string.Join(", ", checkInResponse.Errors.Select(e => e.Message))}";
                Logger.Error(msg +
                             "UserId: " + this.User.Id +
                             "\nCompanyId: " + this.Company.Id);
                throw new UnexpectedResponseException(msg);
            }

            var checkInUpdatedParts = checkInResponse.Data.cad.pdm.completeCheckIn;
            // An empty result is also rejected, so callers always get at least one component for
            // the cache.
            if (checkInUpdatedParts == null || checkInUpdatedParts.Count() == 0)
            {
                Logger.Error(
                    $"Unexpected response from CompleteCheckin.\nUserId: {this.User.Id}\nCompanyId: {this.Company.Id}");
                throw new UnexpectedResponseException(
                    $"Failed to complete check-in due to an unexpected response. No checked in PDM Components were returned");
            }

            return checkInUpdatedParts;
        }

        private List<matchedCheckInParams> consolidateCheckInParams(
            IEnumerable<InitiateCheckInResponse> initiateCheckInResponses, IDictionary<string, string> plmIdFilePathPair)
        {
            // The dictionary indexer throws KeyNotFoundException for a returned plmId that was not
            // in the request, so only IDs sent in initiateCheckIn can be matched.
            var matchedParams = initiateCheckInResponses
                .Select(response => new matchedCheckInParams
                {
                    PlmId = response.plmId,
                    UploadURL = response.uploadUrl,
                    RelativeFilePath = plmIdFilePathPair[response.plmId]
                })
                .Where(match => match.RelativeFilePath != null)
                .ToList();

            // Validation runs on the paired list, before any upload starts.
            validateMatchedParams(matchedParams);
            return matchedParams;
        }

        private void validateMatchedParams(IEnumerable<matchedCheckInParams> matchedParams)
        {
            foreach (var param in matchedParams)
            {
                // Any null field stops the whole check-in; the entry is logged through its
                // ToString.
                if (param.PlmId == null || param.RelativeFilePath == null || param.UploadURL == null)
                {
                    Logger.Error(
                            $"Null value found in check-in args\n" +
                            $"UserId: {this.User.Id}" +
                            $"\nCompanyId: {Company.Id}" +
                            $"\nCheckInAttempt: {param}");
                    throw new ArgumentException(
                        $"Null value found in check-in args");
                }
            }
            // Compares distinct relative paths with distinct URLs, so one file given two URLs, or
            // two files sharing one URL, is rejected before upload.
            var uniquePathCount = new HashSet<string>(matchedParams.Select(m => m.RelativeFilePath)).Count;
            var uniqueUrlCount = new HashSet<string>(matchedParams.Select(m => m.UploadURL)).Count;

            if (uniquePathCount != uniqueUrlCount)
            {
                throw new InvalidOperationException("Mismatch between unique file paths and upload URLs count");
            }
        }


        public override async Task CheckOut(IEnumerable<IConfiguration> configurations, IUser user)
        {
            if (Company.Settings.PdmVersion != PdmVersion.CynoviaHostedPdm)
            {
                throw new InvalidPdmTypeException(
                    $"Current company does not use CynoviaHostedPdm. Company uses {Company.Settings.PdmVersion}");
            }

            // Every configuration sent here needs Metadata and a document with a local path, as
            // both are read without null checks.
            List<string> plmIds = configurations.Select(d => d.Metadata.ID).ToList();
            // Check-out paths are sent with forward slashes, unlike check-in paths which keep the
            // OS separator.
            List<string> paths = configurations.Select(d =>
                this.GetRelativePath(d.Document.LocalPath).Replace("\\", "/")).ToList();

            var response = await GraphQlClient.CheckInOrOutFiles(PdmAction.CHECKOUT, plmIds, paths, false);

            // Any non-null Errors collection, even an empty one, is treated as failure.
            if (response.Errors != null ||
                response?.Data?.cad?.pdm?.performComponentAction == null)
            {
                string failureMsg = $"Check-out Failed\n" +
                                    $"{string.Join(", ", response.Errors.Select(e => e.Message))}";
                Logger.Error(failureMsg +
                             "UserId: " + this.User.Id +
                             "\nCompanyId: " + this.Company.Id);
                throw new UnexpectedResponseException(failureMsg);
            }

            // The cache takes the components the server returns for the check-out action.
            LocalCacheManager.UpdatePdmFiles(response.Data.cad.pdm.performComponentAction, this.pdmStateJsonPath);
        }
        public override async Task<PdmSync> GetPendingSyncs()
        {
            if (Company.Settings.PdmVersion != PdmVersion.CynoviaHostedPdm)
            {
                throw new InvalidPdmTypeException(
                    $"Current company does not use CynoviaHostedPdm. Company uses {Company.Settings.PdmVersion}");
            }

            // Get local state and SyncData
            var localRepo = LocalCacheManager.ReadPDMState(pdmStateJsonPath);
            // Server entries without a file path are dropped, as they can be neither downloaded
            // nor compared with a cached path.
            var syncedFiles = await GetSyncedFiles();
            var syncedFilesWithPath = syncedFiles
                .Where(s => s.filePath != null)
                .ToList();

            // A file is downloaded when it is missing from the cache or when its cached path or
            // revision differs. A file new to the cache lands in both lists.
            var filesToDownload = syncedFilesWithPath
                .Where(s => !localRepo.TryGetValue(s.pdmId, out var localFile)
                            || s.filePath != localFile.RelativePath
                            || s.revision != localFile.Revision)
                .ToList();

            // Metadata needs updating when the lock owner changed or the cached entry lacks this
            // plm ID; a renamed file with the same lock owner appears only in the download list.
            var metadataToUpdate = syncedFilesWithPath
                .Where(s => !localRepo.TryGetValue(s.pdmId, out var localFile)
                            || s.lockOwnerId != localFile.LockOwner
                            || !localFile.PlmIds.Contains(s.plmId))
                .ToList();

            var pdmSync = new PdmSync
            {
                FilesToDownload = filesToDownload,
                MetadataToUpdate = metadataToUpdate
            };

            return pdmSync;
        }

        private async Task<List<SyncFiles>> GetSyncedFiles()
        {
            var syncResponse = await GraphQlClient.SyncData();
            // As with check-out, a non-null error collection fails the sync even if syncFiles came
            // back.
            if (syncResponse.Errors != null ||
                syncResponse?.Data?.cad?.pdm?.syncFiles == null)
            {
                string failureMsg = $"PDM file sync failed\n" +
                                    $"{string.Join(" , ", syncResponse.Errors.Select(e => e.Message))}";
                Logger.Error(
                    failureMsg +
                        "UserId: " + this.User.Id +
                        "\nCompanyId: " + this.Company.Id);
                throw new UnexpectedResponseException(failureMsg);
            }

            var syncedFiles = syncResponse.Data.cad.pdm.syncFiles;
            return syncedFiles;
        }

        /// <summary>
        /// Takes a relative path and converts it into an absolute path relative to the base directory.
        /// The conversion is OS agnostic.
        /// This function ensures the resulting absolute path remains within the base directory to prevent from traversing outside this boundary.
        /// </summary>
        /// <param name="relativePath">The relative path for the PDM File. Can use '/' or '\' in the path</param>
        /// <returns>An absolute path combining the base directoy and the relative path</returns>
        /// <exception cref="ArgumentException">Thrown when the path is empty or null</exception>
        /// <exception cref="SecurityException">Thrown when the path resolves outside of the PDM Folder bounds</exception>
        private string GetAbsolutePath(string relativePath)
        {
            //Input validation
            if (string.IsNullOrEmpty(relativePath))
                throw new ArgumentException("Relative path cannot be null or empty.", nameof(relativePath));

            // Normalize the path to use the correct separator and handle multiple path separators or other anomalies
            string normalizedPath = relativePath
                .Replace('/', Path.DirectorySeparatorChar)
                .Replace('\\', Path.DirectorySeparatorChar);

            // Remove leading directory separators if present
            normalizedPath = normalizedPath.TrimStart(Path.DirectorySeparatorChar);

            // Combine with base directory to form an absolute path
            string absolutePath = Path.Combine(CynoviaPdmConfig.CynoviaPdmBaseDirectory, normalizedPath);

            // Security check: Ensure the final path is within the intended base directory
            if (!Path.GetFullPath(absolutePath)
                    .StartsWith(Path.GetFullPath(CynoviaPdmConfig.CynoviaPdmBaseDirectory)))
                throw new SecurityException("The resulting path is outside the base directory.");

            // Returns the combined form, not the resolved one, so "a/../b.txt" comes back with
            // ".." in it though the check passed on its resolved path.
            return absolutePath;
        }

        private string GetRelativePath(string absolutePath)
        {
            // The base directory is required; with no config the method throws rather than
            // returning a path.
            var baseDir = CynoviaPdmConfig?.CynoviaPdmBaseDirectory;
            // Validate input parameters
            if (string.IsNullOrEmpty(baseDir))
                throw new ArgumentNullException(nameof(baseDir));
            if (string.IsNullOrEmpty(absolutePath))
                throw new ArgumentNullException(nameof(absolutePath));

            // Ensure baseDir ends with a directory separator
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // MakeRelativeUri treats a base without a trailing separator as a file, so
                // "C:\PDM" would yield "PDM/Parts/x" instead of "Parts/x".
                baseDir += Path.DirectorySeparatorChar;
            }

            // Convert to URI for consistency in comparison
            var baseUri = new Uri(baseDir);
            // absolutePath must be a rooted path; new Uri throws a UriFormatException on a
            // relative string.
            var pathUri = new Uri(absolutePath);

            // Check if the path is indeed inside the base directory
            if (!pathUri.LocalPath.StartsWith(baseUri.LocalPath, StringComparison.OrdinalIgnoreCase))
            {
                // The comparison ignores case, so "c:\pdm\a.txt" still counts as inside "C:\PDM\".
                return absolutePath; // Not a subpath of the base directory, return unchanged
            }

            // Calculate relative path
            var relativeUri = baseUri.MakeRelativeUri(pathUri);
            // Unescaping undoes URI encoding: base "C:\PDM\" and "C:\PDM\Parts\A B.sldprt" give
            // "Parts/A%20B.sldprt", then "Parts/A B.sldprt", then "Parts\A B.sldprt" on Windows.
            string relativePath = Uri.UnescapeDataString(relativeUri.ToString())
                .Replace('/', Path.DirectorySeparatorChar); // Convert back to backslashes for file paths on Windows

            return relativePath;
        }

        /// <summary>
        /// Works on a copy of localRepo, so the caller's dictionary is left unchanged.
        /// </summary>
        private Dictionary<string, PdmFileCacheInfo> UpdateLocalRepoWithDownloadedFiles(
            Dictionary<string, PdmFileCacheInfo> localRepo,
            SyncByPdmId updatedFiles)
        {
            // This function integrates the updated file metadata from a PDM service
            // into the local repository. The localRepo is keyed by PDM ID.
            var updatedRepo = updatedFiles.Aggregate(
                new Dictionary<string, PdmFileCacheInfo>(localRepo),
                (updatedRepo, syncData) =>
                {
                    SyncFiles syncedFile = syncData.Value.SyncFile;
                    var pdmId = syncData.Key;
                    var plmIds = syncData.Value.PlmIds;
                    var pdmFile = new PdmFileCacheInfo()
                    {
                        PlmIds = plmIds,
                        RelativePath = syncedFile.filePath,
                        PdmId = syncedFile.pdmId,
                        Revision = syncedFile.revision,
                        LockOwner = syncedFile.lockOwnerId
                    };

                    // Each downloaded file replaces its cache entry whole, or adds one if the ID
                    // was not cached.
                    updatedRepo[pdmId] = pdmFile;
                    return updatedRepo;
                });

            return updatedRepo;
        }

        /// <summary>
        /// Runs after the download fold in Sync, so files added there already have entries and
        /// their metadata can be applied here.
        /// </summary>
        private Dictionary<string, PdmFileCacheInfo> UpdateLocalRepoWithMetadataUpdates(
            Dictionary<string, PdmFileCacheInfo> localRepo,
            SyncByPdmId updatedMetadata)
        {
            // Fold to update the local repo with the new metadata
            var updatedRepo = updatedMetadata.Aggregate(
                new Dictionary<string, PdmFileCacheInfo>(localRepo),
                (updatedRepo, syncData) =>
                {
                    var pdmId = syncData.Key;

                    // Check if the key exists in the dictionary
                    if (updatedRepo.ContainsKey(pdmId))
                    {
                        // Writing the entry back keeps the change whether PdmFileCacheInfo is a
                        // class or a struct.
                        var modifiedRepo = updatedRepo[pdmId];
                        modifiedRepo.LockOwner = syncData.Value.SyncFile.lockOwnerId;
                        modifiedRepo.PlmIds = syncData.Value.PlmIds;
                        updatedRepo[pdmId] = modifiedRepo;
                        return updatedRepo;
                    }
                    else
                    {
                        // IDs absent from the cache are skipped; metadata alone cannot create an
                        // entry without a path and revision.
                        return updatedRepo;
                    }
                });

            return updatedRepo;
        }
        public override async Task Sync(IEnumerable<SyncFiles> filesToSync, IEnumerable<SyncFiles> metadataToUpdate)
        {
            if (Company.Settings.PdmVersion != PdmVersion.CynoviaHostedPdm)
            {
                throw new InvalidPdmTypeException(
                    $"Current company does not use CynoviaHostedPdm. Company uses {Company.Settings.PdmVersion}");
            }

            // Several IDs of one file give the same tuple, which Distinct reduces to one download.
            var paths = filesToSync
                .Select(file => (GetAbsolutePath(file.filePath), file.downloadUrl))
                .Distinct().ToList();

            // Downloads finish before the cache is read and written; if they throw, the state file
            // is left as it was.
            await FileManager.DownloadFilesParallel(paths);

            var localRepo = LocalCacheManager.ReadPDMState(pdmStateJsonPath);

            var updatedRepoWithDownloads =
                UpdateLocalRepoWithDownloadedFiles(localRepo, new SyncByPdmId(filesToSync));

            var finalRepo =
                UpdateLocalRepoWithMetadataUpdates(updatedRepoWithDownloads,
                    new SyncByPdmId(metadataToUpdate));

            // The cache file is written once, after both folds.
            LocalCacheManager.WritePDMState(finalRepo, pdmStateJsonPath);
        }


        public override void ReadConfig()
        {
            base.ReadConfig();
            // Rebuilt whenever config is read, so the state file follows the configured base
            // directory.
            this.pdmStateJsonPath = Path.Combine(CynoviaPdmConfig.CynoviaPdmBaseDirectory, ".pdmState.json");
        }

        public override void UpdatePdmFiles(IEnumerable<IConfiguration> configurations)
        {
            var repState = LocalCacheManager.ReadPDMState(this.pdmStateJsonPath);
            foreach (var config in configurations)
            {
                // Finds the first cached file whose plm ID list holds this configuration's ID;
                // with no match FirstOrDefault returns a pair whose Value is null, which the next
                // check skips.
                var matchedPair = repState
                    .ToList()
                    .FirstOrDefault(kv => kv.Value.PlmIds.Contains(config.Metadata?.ID));
                if (matchedPair.Value != null)
                {
                    if (config?.Document.PdmFile is CynoviaPdmFile pdmFile)
                    {
                        // Only Cynovia PDM files take the cached lock owner, and other file types are
                        // skipped.
                        pdmFile.Update(matchedPair.Value.LockOwner, User);
                    }
                }
            }
        }

    }
}
