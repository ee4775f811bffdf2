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
            /// <param name="fileInfos">The file paths and plm ids collection.</param>
            /// <returns>
            /// Task of uploading the files.
            /// </returns>
            Task UploadFilesParallel(List<(string FilePath, string PlmId)> fileInfos);

            /// <summary>
            /// Downloads the files in parallel.
            /// </summary>
            /// <param name="fileInfos">The file paths and plm ids collection.</param>
            /// <returns>
            /// Task of downloading the files.
            /// </returns>
            Task DownloadFilesParallel(List<(string FilePath, string PlmId)> fileInfos);
        }
    }
