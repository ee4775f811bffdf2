// Shared by the host examples: sends the program's log to the console, points the program at the servers'
// stand-in (stubs/CloudApi) through the desktop config file, and starts the stand-in in this process when
// the file names none that answers.
using System;
using System.IO;
using System.Linq;
using System.Net;
using CloudApi;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Examples
{
    /// <summary>
    /// Leaves cynovia-swx.config.txt on the desktop alone when it names a stand-in on 127.0.0.1 that
    /// answers; otherwise starts one here and writes the file, which is put back as it was on Dispose.
    /// </summary>
    public sealed class CloudApiConfig : IDisposable
    {
        private static readonly string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        private static readonly string path = Path.Combine(desktop, "cynovia-swx.config.txt");
        private readonly CloudApiServer server = new CloudApiServer();
        private readonly string saved = File.Exists(path) ? File.ReadAllText(path) : null;

        public static CloudApiConfig Start()
        {
            var log = new LoggingConfiguration();
            log.AddRuleForAllLevels(new ConsoleTarget("console"));
            LogManager.Configuration = log;
            var url = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).Where(s => s.Length > 1 && s[0].Trim() == "CynoviaClientBaseUrl").Select(s => s[1].Trim()).FirstOrDefault() : null;
            if (url != null && url.StartsWith("http://127.0.0.1:") && Answers(url))
            {
                Console.WriteLine($"Using the CloudApi stand-in at {url} ({path}).");
                return null;
            }
            return new CloudApiConfig();
        }

        private CloudApiConfig()
        {
            server.Start();
            Directory.CreateDirectory(desktop);
            File.WriteAllLines(path, new[] { "Token=example-user" }.Concat(new[] { "CynoviaClientBaseUrl", "CynoviaPlmApiBaseUrl", "CynoviaAuthProviderUrl", "CynoviaApiBaseUrl", "CynoviaLoginBaseUrl", "CynoviaLogoutBaseUrl", "CynoviaCoreApiUrl" }.Select(key => key + "=" + server.BaseUrl)));
            Console.WriteLine($"Started the CloudApi stand-in at {server.BaseUrl}; {path} points the program at it.");
        }

        public void Dispose()
        {
            server.Dispose();
            if (saved != null)
            {
                File.WriteAllText(path, saved);
            }
            else
            {
                File.Delete(path);
            }
        }

        private static bool Answers(string url)
        {
            try
            {
                using (WebRequest.Create(url).GetResponse()) return true;
            }
            catch (WebException e)
            {
                return e.Response != null;
            }
        }
    }
}
