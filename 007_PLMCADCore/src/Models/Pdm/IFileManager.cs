    namespace PLM_CAD.Core.Models.Pdm
    {
        using System.Collections.Generic;
        using System.Threading.Tasks;

        /// <summary>
        /// Interface for File Manager.
        /// </summary>
        public interface IFileManager
        {
            /// <summary>
            /// Uploads the files in parallel.
            /// </summary>
            /// <param name="fileInfos">The local file paths and their upload URLs.</param>
            /// <returns>
            /// Task of uploading the files.
            /// </returns>
            Task UploadFilesParallel(List<(string SourcePath, string UploadUrl)> fileInfos);

            /// <summary>
            /// Downloads the files in parallel.
            /// </summary>
            /// <param name="fileInfos">The local file paths and the URLs to download them from.</param>
            /// <returns>
            /// Task of downloading the files.
            /// </returns>
            Task DownloadFilesParallel(List<(string SourcePath, string DestinationPath)> fileInfos);
        }
    }
