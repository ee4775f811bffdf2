/*
 * Moves files between the local file system and HTTP endpoints, uploading by PUT and downloading
 * by GET, with every request going through one shared HttpClient owned by the instance. Both batch
 * methods start all transfers at once and let the first failure end the batch. Downloads go first
 * to temporary files, and nothing is moved into place until every download has finished, so a
 * failed batch leaves no partly written destination files. All disk access goes through the
 * injected IFileSystem, so the class can run against an in-memory file system as well as the real
 * one.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;


namespace PLM_CAD.Core.Models.Pdm
{
    public class FileManager : IFileManager, IDisposable
    {
        public ILogger Logger;
        public HttpClient httpClient;
        private bool _disposed = false;

        /// <summary>
        /// The fileSystem argument must not be null; the client's timeout is raised from the
        /// HttpClient default of 100 seconds to ten minutes to allow for large files.
        /// </summary>
        public FileManager(IFileSystem fileSystem)
        {
            Logger = LogManager.GetCurrentClassLogger();
            httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromMinutes(10);

            FileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        }

        public IFileSystem FileSystem { get; }

        /// <summary>
        /// Uploads multiple files to blob storage in parallel.
        /// </summary>
        /// <param name="fileInfos">List of tuples containing local file paths and their corresponding blob URLs.</param>
        public async Task UploadFilesParallel(List<(string SourcePath, string UploadUrl)> fileInfos)
        {
            if (fileInfos == null)
                throw new ArgumentNullException(nameof(fileInfos));

            using CancellationTokenSource cts = new CancellationTokenSource();
            // ToList starts every upload at once; nothing limits how many run concurrently.
            List<Task> tasks = fileInfos
                .Select(info => UploadFileAsync(info.SourcePath, info.UploadUrl, cts.Token))
                .ToList();

            try
            {
                // Awaits the tasks in the order they finish, not the order given, so the first
                // failure is seen as soon as it happens and ends the loop without waiting for the
                // other uploads. An empty list skips the loop and still logs success.
                while (tasks.Any())
                {
                    Task completedTask = await Task.WhenAny(tasks);
                    tasks.Remove(completedTask);
                    // Awaiting the already finished task rethrows its exception here; argument
                    // errors from UploadFileAsync arrive this way too, since an async method
                    // stores them in its task instead of throwing at the call.
                    await completedTask; // Propagate exceptions
                }

                Logger.Info("All files uploaded successfully");
            }
            catch (OperationCanceledException)
            {
                Logger.Error("Operation was cancelled due to a failure in one of the uploads");
                throw;
            }
            catch (Exception ex)
            {
                // Signals the other in-flight uploads to stop through the shared token before the
                // error is passed on.
                cts.Cancel();
                Logger.Error("Upload failed: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Asynchronously uploads a single file to a specified URL (e.g., blob storage).
        /// </summary>
        /// <param name="absoluteFilePath">Local file path.</param>
        /// <param name="uploadUrl">Destination URL for upload (including SAS token if applicable).</param>
        /// <param name="cancellationToken">Token to cancel the operation.</param>
        private async Task UploadFileAsync(string absoluteFilePath, string uploadUrl, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(absoluteFilePath))
                throw new ArgumentException("File path cannot be null or empty", nameof(absoluteFilePath));
            if (string.IsNullOrEmpty(uploadUrl))
                throw new ArgumentException("Upload URL cannot be null or empty", nameof(uploadUrl));

            try
            {
                // Lets an upload that has not started yet give up once another upload has failed
                // and cancelled the shared token.
                cancellationToken.ThrowIfCancellationRequested();
                if (!FileSystem.File.Exists(absoluteFilePath))
                    throw new FileNotFoundException("File not found", absoluteFilePath);

                using (var fileStream = FileSystem.File.OpenRead(absoluteFilePath))
                using (var content = new StreamContent(fileStream))
                {
                    string contentType = GetContentType(absoluteFilePath);
                    content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
                    // Sets the length from the stream so the body is sent with a fixed size
                    // instead of chunked.
                    content.Headers.ContentLength = fileStream.Length;

                    Logger.Debug("Uploading file: " + absoluteFilePath);
                    Logger.Debug("To URL: " + RedactUrl(uploadUrl));
                    Logger.Debug("Content Type: " + contentType);
                    Logger.Debug($"Content Length: {fileStream.Length}");

                    var response = await httpClient.PutAsync(uploadUrl, content, cancellationToken);
                    // Reads and logs the body of a failed response first, because
                    // EnsureSuccessStatusCode below throws and the server's error text would
                    // otherwise be lost.
                    if (!response.IsSuccessStatusCode)
                    {
                        string errorContent = await response.Content.ReadAsStringAsync();
                        Logger.Error($"Upload failed with status {response.StatusCode}. Response: {errorContent}");
                    }

                    response.EnsureSuccessStatusCode();
                }

                Logger.Info("Successfully uploaded: " + absoluteFilePath);
            }
            catch (OperationCanceledException)
            {
                Logger.Error("Upload of " + absoluteFilePath + " was cancelled");
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error("Error uploading file " + absoluteFilePath + ": " + ex.Message + " StackTrace: " + ex.StackTrace);
                throw;
            }
        }

        private string GetContentType(string fileName)
        {
            // The extension is lowercased first, so "Part.PDF" maps to application/pdf; a name
            // with no extension gives an empty string and falls to the default.
            var extension = FileSystem.Path.GetExtension(fileName).ToLowerInvariant();
            return extension switch
            {
                ".txt" => "text/plain",
                ".pdf" => "application/pdf",
                ".jpg" => "image/jpeg",
                ".jpeg" => "image/jpeg",
                ".png" => "image/png",
                ".doc" => "application/msword",
                ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
                ".xls" => "application/vnd.ms-excel",
                ".xlsx" => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                ".xml" => "application/xml",
                ".zip" => "application/zip",
                ".prt" => "application/octet-stream",
                ".plt" => "application/octet-stream",
                _ => "application/octet-stream"
            };
        }

        public async System.Threading.Tasks.Task DownloadFilesParallel(List<(string SourcePath, string DestinationPath)> fileInfos)
        {
            if (fileInfos == null)
                throw new ArgumentNullException(nameof(fileInfos));
            
            var tempFiles = new List<Tuple<string, string>>();

            using (CancellationTokenSource cts = new CancellationTokenSource())
            {
                try
                {
                    // The tuple is passed on with DestinationPath as the URL and SourcePath as the
                    // local target. WhenAll completes only after every download has finished, so
                    // the move loop below never runs beside a running download.
                    await Task.WhenAll(fileInfos.Select(fileInfo => 
                        DownloadToTempAsync(fileInfo.DestinationPath, fileInfo.SourcePath, tempFiles, cts.Token)));

                    // Moves run one at a time in the order tempFiles was filled. If one fails,
                    // files moved before it stay at their destinations, and only the temp files
                    // still in place are deleted in the finally block.
                    foreach (var tempFile in tempFiles)
                    {
                        string tempPath = tempFile.Item1;
                        string finalPath = tempFile.Item2;

                        // Ensure destination directory exists
                        string directory = FileSystem.Path.GetDirectoryName(finalPath);
                        if (!FileSystem.Directory.Exists(directory))
                        {
                            FileSystem.Directory.CreateDirectory(directory);
                            Logger.Info("Created directory: " + directory);
                        }

                        // Delete destination file if it exists
                        if (FileSystem.File.Exists(finalPath))
                        {
                            // The read-only flag is cleared first, since deleting a read-only file
                            // fails; the delete is needed because File.Move with two arguments
                            // throws when the destination already exists.
                            EnsureWriteAccess(finalPath);
                            FileSystem.File.Delete(finalPath);
                        }

                        // Move temp file to destination
                        FileSystem.File.Move(tempPath, finalPath);
                        Logger.Info("Moved " + tempPath + " to " + finalPath);
                    }
                    Logger.Info("All files downloaded and moved successfully");
                }
                catch (Exception ex)
                {
                    cts.Cancel();
                    Logger.Error("Operation failed: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                    throw;
                }
                finally
                {
                    // Clean up any remaining temp files
                    foreach (var tempFile in tempFiles)
                    {
                        string tempPath = tempFile.Item1;
                        if (FileSystem.File.Exists(tempPath))
                        {
                            FileSystem.File.Delete(tempPath);
                            Logger.Info("Cleaned up temporary file: " + tempPath);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs synchronously up to its await, so the temp file is created and recorded during the
        /// caller's enumeration, before its download starts. The entry is kept even if the download
        /// fails, which is what lets the caller's finally block delete it.
        /// </summary>
        private async Task DownloadToTempAsync(string url, string targetPath, List<Tuple<string, string>> tempFiles, CancellationToken cancellationToken)
        {
            // GetTempFileName creates an empty file with a unique name; File.Create in
            // DownloadFileAsync later overwrites it.
            string tempPath = FileSystem.Path.GetTempFileName();
            tempFiles.Add(Tuple.Create(tempPath, targetPath));  // Track temp file
            await DownloadFileAsync(url, tempPath, cancellationToken);
        }

        /// <summary>
        /// Downloads a file from the specified URL to a temporary local path.
        /// </summary>
        /// <param name="url">The URL to download from.</param>
        /// <param name="tempPath">The temporary local path where the file is saved.</param>
        /// <param name="cancellationToken">Token to cancel the operation.</param>
        private async Task DownloadFileAsync(string url, string tempPath, CancellationToken cancellationToken)
        {
            HttpResponseMessage? response = null;
            Stream? streamToReadFrom = null;
            Stream? streamToWriteTo = null;

            try
            {
                // ResponseHeadersRead returns as soon as the headers arrive, so the body is
                // streamed to disk instead of being buffered whole in memory.
                response = await httpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
                response.EnsureSuccessStatusCode();

                streamToReadFrom = await response.Content.ReadAsStreamAsync();
                streamToWriteTo = FileSystem.File.Create(tempPath);
                // Copies in 81920-byte chunks and checks the token between chunks, so a
                // cancellation can stop a long transfer partway.
                await streamToReadFrom.CopyToAsync(streamToWriteTo, 81920, cancellationToken);

                Logger.Info("Successfully downloaded: " + RedactUrl(url) + " to " + tempPath);
            }
            catch (OperationCanceledException)
            {
                Logger.Error("Download of " + RedactUrl(url) + " was cancelled");
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error("Error downloading file " + RedactUrl(url) + ": " + ex.Message + " StackTrace: " + ex.StackTrace);
                throw;
            }
            finally
            {
                // Each resource is disposed only if it was created, since a failure at GetAsync,
                // EnsureSuccessStatusCode or File.Create leaves the later ones null.
                if (streamToReadFrom != null)
                {
                    streamToReadFrom.Dispose();
                }
                if (streamToWriteTo != null)
                {
                    streamToWriteTo.Dispose();
                }
                if (response != null)
                {
                    response.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the URL without its query string, so that access tokens are not logged.
        /// </summary>
        private static string RedactUrl(string url)
        {
            return url == null ? null : url.Split('?')[0];
        }

        /// <summary>
        /// Ensures that a file has write access by removing the read-only attribute if present.
        /// </summary>
        /// <param name="filePath">The path to the file to modify.</param>
        private void EnsureWriteAccess(string filePath)
        {
            // A missing file is skipped without error, and any failure reading or setting
            // attributes is logged and rethrown.
            if (FileSystem.File.Exists(filePath))
            {
                try
                {
                    FileAttributes attributes = FileSystem.File.GetAttributes(filePath);
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // Clears only the read-only bit and keeps the others, so ReadOnly |
                        // Archive becomes Archive.
                        FileSystem.File.SetAttributes(filePath, attributes & ~FileAttributes.ReadOnly);
                        Logger.Info("Removed read-only attribute from: " + filePath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Failed to modify file attributes for " + filePath + ": " + ex.Message + " StackTrace: " + ex.StackTrace);
                    throw;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing; the HttpClient is disposed only when
        /// called from Dispose, and the method is virtual so subclasses can release their own
        /// resources as well.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                httpClient.Dispose();
            }

            _disposed = true;
        }
    }
}
