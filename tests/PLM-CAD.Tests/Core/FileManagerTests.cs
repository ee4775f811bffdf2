using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using PLM_CAD.Core.Models.Pdm;
using Xunit;

namespace PLM_CAD.Tests.Core
{
    public class FileManagerTests
    {
        [Fact]
        public async Task UploadedFilesDownloadOverLocalCopiesAndAFailedDownloadTouchesNone()
        {
            // Storage URLs answered on this machine: a PUT keeps the body, a GET returns it or 404.
            var blobs = new ConcurrentDictionary<string, byte[]>();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    var body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    if (context.Request.HttpMethod == "PUT") blobs[context.Request.Url.AbsolutePath] = body.ToArray();
                    else if (blobs.TryGetValue(context.Request.Url.AbsolutePath, out var data)) context.Response.OutputStream.Write(data, 0, data.Length);
                    else context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            });

            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "a.sldprt"), target = Path.Combine(dir, "vault", "a.sldprt");
            var files = new FileManager(new FileSystem());
            try
            {
                File.WriteAllText(source, "part");
                await files.UploadFilesParallel(new List<(string, string)> { (source, url + "a?sig=1") });

                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllText(target, "old");
                File.SetAttributes(target, FileAttributes.ReadOnly);
                await Assert.ThrowsAnyAsync<Exception>(() => files.DownloadFilesParallel(new List<(string, string)> { (target, url + "a"), (source, url + "missing") }));
                Assert.Equal("old", File.ReadAllText(target));

                // A read-only local copy is replaced by the stored file.
                await files.DownloadFilesParallel(new List<(string, string)> { (target, url + "a") });
                Assert.Equal("part", File.ReadAllText(target));
            }
            finally
            {
                listener.Close();
                files.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
