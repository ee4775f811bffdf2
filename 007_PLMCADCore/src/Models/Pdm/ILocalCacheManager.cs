    namespace PLM_CAD.Core.Models.Pdm
    {
        using System.Collections.Generic;
        using GraphQLCodeGen.Types;

        /// <summary>
        /// Manages local cache state for Cynovia Pdm files.
        /// </summary>
        public interface ILocalCacheManager
        {
            /// <summary>
            /// Updates the state of the downloaded file.
            /// </summary>
            /// <param name="components">List of components aka files.</param>
            /// <param name="pdmStateJsonPath">File path to the json file.</param>
            void UpdatePdmFiles(List<GraphQLCodeGen.Types.PdmComponent> components, string pdmStateJsonPath);

            /// <summary>
            /// Reads PlmState json.
            /// </summary>
            /// <param name="pdmStateJsonPath">The path to the PlmState json.</param>
            /// <returns>Dictionary mapping file paths to cache information.</returns>
            Dictionary<string, PdmFileCacheInfo> ReadPDMState(string pdmStateJsonPath);

            /// <summary>
            /// Writes the provided dictionary to a JSON file at the specified path.
            /// </summary>
            /// <param name="dict">Dictionary to be serialized and written to the JSON file.</param>
            /// <param name="pdmStateJsonPath">File path where the JSON content will be written.</param>
            void WritePDMState(Dictionary<string, PdmFileCacheInfo> dict, string pdmStateJsonPath);
        }
    }
