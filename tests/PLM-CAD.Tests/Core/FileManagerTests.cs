/*
 * Uploads a file to the fixture's server through FileManager, then checks that a parallel download
 * batch containing one failing URL throws and leaves an existing read-only local copy untouched,
 * and that a later good download replaces that copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Tests.Libs;
using Xunit;

namespace PLM_CAD.Tests.Core
{
    public class FileManagerTests
    {
        [Fact]
        public async Task UploadedFilesDownloadOverLocalCopiesAndAFailedDownloadTouchesNone()
        {
            // The cloud stand-in's storage: a PUT to an upload URL it handed out keeps the body, a GET returns it or 404.
            using var cloud = new CloudApiFixture();
            // Registering "a/1" lets the PUT to it be kept; "missing/1" is never registered, so
            // its GET fails.
            cloud.Server.Store.Uploads["a/1"] = new JObject();
            string url = cloud.Server.BaseUrl + "files/";

            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "a.sldprt"), target = Path.Combine(dir, "vault", "a.sldprt");
            var files = new FileManager(new FileSystem());
            try
            {
                File.WriteAllText(source, "part");
                // The upload URL carries a query string, yet the download below uses the bare
                // path, so the stored key ignores the query.
                await files.UploadFilesParallel(new List<(string, string)> { (source, url + "a/1?sig=1") });

                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllText(target, "old");
                File.SetAttributes(target, FileAttributes.ReadOnly);
                // The batch throws because one URL fails, and the read-only target keeps "old"
                // although its own download could succeed.
                await Assert.ThrowsAnyAsync<Exception>(() => files.DownloadFilesParallel(new List<(string, string)> { (target, url + "a/1"), (source, url + "missing/1") }));
                Assert.Equal("old", File.ReadAllText(target));

                // A read-only local copy is replaced by the stored file.
                await files.DownloadFilesParallel(new List<(string, string)> { (target, url + "a/1") });
                Assert.Equal("part", File.ReadAllText(target));
            }
            finally
            {
                files.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
