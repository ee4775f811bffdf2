/*
 * Keeps a JSON file on disk that records, per PDM file, its relative path, revision, lock owner
 * and attached PLM ids. UpdatePdmFiles reads the stored state, merges in the given components and
 * writes the whole dictionary back. Both reading and writing first ensure that the directory and a
 * "{}" file exist, so a first run starts from an empty dictionary. All disk access goes through
 * the injected IFileSystem. Failures are logged and rethrown to the caller.
 */
using GraphQLCodeGen.Types;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Abstractions;

namespace PLM_CAD.Core.Models.Pdm
{

    
    // Key is the PDM Id of the file
    // PlmIds are the plm ids of the documents that the file is attached to
    public class LocalCacheManager : ILocalCacheManager
    {

        public LocalCacheManager(IFileSystem fileSystem)
        {
            Logger = LogManager.GetCurrentClassLogger();
            FileSystem = fileSystem;
        }
        protected ILogger Logger { get; set; }
        public IFileSystem FileSystem { get; set; }

        public void UpdatePdmFiles(List<PdmComponent> components, string pdmStateJsonPath)
        {
            // Deserializing content such as "null" or an empty file yields null, so the fallback
            // starts from an empty dictionary instead of failing on the first lookup.
            var localCache = ReadPDMState(pdmStateJsonPath) ?? new Dictionary<string, PdmFileCacheInfo>();

            components.ForEach(component =>
            {
                string pdmId = component.id;
                // PLM ids come from the component's child components; a null child list gives an
                // empty set. The new set replaces the stored one, so ids no longer attached are
                // dropped.
                var plmIds = new HashSet<string>(component.components?.Select(c => c.id) ?? Enumerable.Empty<string>());

                // Every field of an existing entry is overwritten. If two components share an id,
                // the later one in the list wins.
                if (localCache.ContainsKey(pdmId))
                {
                    localCache[pdmId].Revision = component.revision;
                    localCache[pdmId].RelativePath = component.relativeFilePath;
                    localCache[pdmId].PdmId = pdmId;
                    localCache[pdmId].LockOwner = component.lockOwner?.id;
                    localCache[pdmId].PlmIds = plmIds;
                }
                else
                {
                    localCache[pdmId] = new PdmFileCacheInfo()
                    {
                        PdmId = pdmId,
                        RelativePath = component.relativeFilePath,
                        Revision = component.revision,
                        LockOwner = component.lockOwner?.id,
                        PlmIds = plmIds
                    };
                }
            });

            // The whole dictionary is written back, so entries for PDM ids absent from this call
            // stay in the file unchanged.
            WritePDMState(localCache, pdmStateJsonPath);
        }

        public void WritePDMState(Dictionary<string, PdmFileCacheInfo> dict, string pdmStateJsonPath)
        {
            try
            {
                // Ensures the parent directory exists; WriteAllText then replaces the seeded or
                // previous content entirely.
                CreateFileWithDirectoriesIfNotExists(pdmStateJsonPath);

                
                
                // Serialize your dictionary to JSON
                string json = JsonConvert.SerializeObject(dict, Formatting.Indented);

                // Write the JSON string to the file
                FileSystem.File.WriteAllText(pdmStateJsonPath, json);
                Logger.Info($"Dictionary successfully written to {pdmStateJsonPath}");
            }
            catch (Exception ex)
            {
                Logger.Error($"Error writing dictionary to file: {ex.Message} StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        public Dictionary<string, PdmFileCacheInfo> ReadPDMState(string pdmStateJsonPath)
        {
            try
            {
                // Creating the file first means a missing file reads as "{}" (an empty dictionary)
                // rather than raising a file-not-found error.
                CreateFileWithDirectoriesIfNotExists(pdmStateJsonPath);
                
                // Read the JSON string from the file
                string json = FileSystem.File.ReadAllText(pdmStateJsonPath);

                // Deserialize the JSON to a dictionary
                var resultDictionary = JsonConvert.DeserializeObject<Dictionary<string,PdmFileCacheInfo>>(json);
                
                
                Logger.Info("Dictionary successfully read from file.");
                return resultDictionary;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error reading dictionary from file: {ex.Message} StackTrace: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Creates the parent directory and seeds a "{}" file when either is missing. A bare file
        /// name such as "state.json" has an empty directory part and is rejected with an
        /// ArgumentException. The outer catch wraps that, the access-denied message and any other
        /// error in a plain Exception whose inner exception is the original.
        /// </summary>
        private void CreateFileWithDirectoriesIfNotExists(string filePath)
        {
            try
            {
                string directoryPath = FileSystem.Path.GetDirectoryName(filePath);
                if (string.IsNullOrEmpty(directoryPath))
                {
                    throw new ArgumentException("Invalid file path - directory path is empty");
                }
                
                // Create directory and file if they don't exist
                try
                {
                    if (!FileSystem.Directory.Exists(directoryPath))
                    {
                        FileSystem.Directory.CreateDirectory(directoryPath);
                    }

                    if (!FileSystem.File.Exists(filePath))
                    {
                        FileSystem.File.WriteAllText(filePath, "{}");
                    }
                }
                catch(UnauthorizedAccessException)
                {
                    throw new UnauthorizedAccessException($"Access denied to create directory: {directoryPath}. Try running with administrative privileges or use a different path.");
                }

            
                
            }
            catch (Exception e)
            {
                throw new Exception($"Error creating file at {filePath}: {e.Message}  StackTrace: {e.StackTrace}", e);
            }
        }
        
    }

    /// <summary>
    /// One cached entry per PDM id, as stored in the state file. PlmIds starts as an empty set, so
    /// an entry whose JSON lacks the "PlmIds" key still has a usable set.
    /// </summary>
    public class PdmFileCacheInfo
    {
        public PdmFileCacheInfo()
        {
            PlmIds = new HashSet<string>();
        }

        [JsonProperty("RelativePath")]
        public string RelativePath { get; set; }
        [JsonProperty("PdmId")]
        public string PdmId { get; set; }
        /// <summary>
        /// A missing "Revision" key leaves the int at 0.
        /// </summary>
        [JsonProperty("Revision")]
        public int Revision { get; set; }

        
        [JsonProperty("PlmIds")]
        public HashSet<string> PlmIds { get; set; } = new HashSet<string>();

        [JsonProperty("LockOwner")]
        public string LockOwner { get; set; }
    }
}
