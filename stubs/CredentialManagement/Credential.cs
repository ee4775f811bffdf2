// Stand-in for the CredentialManagement library (Credential, PersistanceType), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers. The
// Windows credential vault belongs to the host, so this keeps its own per-user store: a file in the
// user's application-data folder, encrypted for the current user, and memory for session entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CredentialManagement
{
    /// <summary>
    /// Session entries last as long as this process; LocalComputer entries are kept on disk.
    /// </summary>
    public enum PersistanceType
    {
        Session,
        LocalComputer
    }

    /// <summary>
    /// A user name and password stored under a target name.
    /// </summary>
    public class Credential
    {
        private static readonly string StorePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement", "credentials.dat");
        private static readonly Dictionary<string, string[]> SessionStore = new Dictionary<string, string[]>();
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
                if (!SessionStore.TryGetValue(Target, out var entry) && !ReadFile().TryGetValue(Target, out entry))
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
                Remove();
                var entry = new[] { Username ?? "", Password ?? "" };
                if (PersistanceType == PersistanceType.Session)
                {
                    SessionStore[Target] = entry;
                    return true;
                }
                var store = ReadFile();
                store[Target] = entry;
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
                return Remove();
        }

        private bool Remove()
        {
            var removed = SessionStore.Remove(Target);
            var store = ReadFile();
            if (!store.Remove(Target))
                return removed;
            WriteFile(store);
            return true;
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
