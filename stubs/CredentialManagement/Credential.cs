// Stand-in for the CredentialManagement library (Credential, PersistanceType), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers. The
// Windows credential vault belongs to the host, so this keeps its own per-user store: a file in the
// user's application-data folder, encrypted for the current user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CredentialManagement
{
    /// <summary>
    /// Entries are kept on disk.
    /// </summary>
    public enum PersistanceType
    {
        LocalComputer
    }

    /// <summary>
    /// A user name and password stored under a target name.
    /// </summary>
    public class Credential
    {
        private static readonly string StorePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement", "credentials.dat");
        private static readonly object StoreLock = new object();

        public string Target { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public PersistanceType PersistanceType { get; set; }

        /// <summary>
        /// Fills Username and Password from the entry stored under Target; false when there is none.
        /// </summary>
        public bool Load()
        {
            lock (StoreLock)
            {
                if (!ReadFile().TryGetValue(Target, out var entry))
                    return false;
                Username = entry[0];
                Password = entry[1];
                return true;
            }
        }

        /// <summary>
        /// Stores the entry under Target, replacing any earlier one.
        /// </summary>
        public bool Save()
        {
            lock (StoreLock)
            {
                var store = ReadFile();
                store[Target] = new[] { Username ?? "", Password ?? "" };
                WriteFile(store);
                return true;
            }
        }

        /// <summary>
        /// Removes the entry stored under Target; false when there was none.
        /// </summary>
        public bool Delete()
        {
            lock (StoreLock)
            {
                var store = ReadFile();
                if (!store.Remove(Target))
                    return false;
                WriteFile(store);
                return true;
            }
        }

        /// <summary>
        /// One line per entry: target, user name and password, each Base64, separated by tabs.
        /// </summary>
        private static Dictionary<string, string[]> ReadFile()
        {
            if (!File.Exists(StorePath))
                return new Dictionary<string, string[]>();
            var text = Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(StorePath), null, DataProtectionScope.CurrentUser));
            return text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split('\t').Select(field => Encoding.UTF8.GetString(Convert.FromBase64String(field))).ToArray())
                .ToDictionary(fields => fields[0], fields => new[] { fields[1], fields[2] });
        }

        private static void WriteFile(Dictionary<string, string[]> store)
        {
            var text = string.Join("\n", store.Select(p => string.Join("\t", new[] { p.Key, p.Value[0], p.Value[1] }.Select(field => Convert.ToBase64String(Encoding.UTF8.GetBytes(field))))));
            Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
            File.WriteAllBytes(StorePath, ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }
    }
}
