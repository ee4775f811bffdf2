// Stand-in for the PDM vault's interop library (EdmLib), which is not served here.
// It is not the real library: only the types and members this repo calls, written from those callers,
// over an in-memory vault whose folders are local folders on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace EdmLib
{
    /// <summary>
    /// A vault session. The vaults live in memory for the whole process (made with CreateVault), so
    /// every new session sees the same folders, files, states, variables and locks; each session
    /// logs in on its own, as the user this program runs as.
    /// </summary>
    public class EdmVault5 : IEdmVault11
    {
        private static readonly Dictionary<string, EdmFolder> vaults = new Dictionary<string, EdmFolder>(StringComparer.OrdinalIgnoreCase);
        private static readonly string[,] errors =
        {
            { "NotLoggedIn", "The session is not logged in to a vault." },
            { "UnknownVault", "There is no vault of that name." },
            { "NotFound", "The vault holds no such folder, file or utility." }
        };
        private const int ErrorBase = unchecked((int)0x80040200);
        internal static int lastId;
        private EdmFolder root;

        /// <summary>Makes (or replaces) the vault whose local view is the folder rootPath and returns its root folder.</summary>
        public static IEdmFolder8 CreateVault(string name, string rootPath)
        {
            Directory.CreateDirectory(rootPath);
            return vaults[name] = new EdmFolder(rootPath);
        }

        internal string UserName { get; private set; }

        public bool IsLoggedIn => root != null;

        /// <summary>The name of the vault whose local folder holds path, or null.</summary>
        public string GetVaultNameFromPath(string path) => vaults.FirstOrDefault(v => EdmFolder.IsUnder(path, v.Value.LocalPath)).Key;

        public void LoginAuto(string vaultName, int hwnd)
        {
            root = vaultName != null && vaults.TryGetValue(vaultName, out var folder) ? folder : throw Error(1);
            UserName = Environment.UserName;
        }

        public IEdmFolder5 RootFolder => Root;

        internal EdmFolder Root => root ?? throw Error(0);

        /// <summary>The vault folder at that local path, or null.</summary>
        public IEdmFolder5 GetFolderFromPath(string path) => Root.All().FirstOrDefault(f => EdmFolder.Same(f.LocalPath, path));

        /// <summary>The vault file at that local path and its folder, or null for both.</summary>
        public IEdmFile5 GetFileFromPath(string path, out IEdmFolder5 folder)
        {
            path = EdmFolder.Norm(path);
            var parent = GetFolderFromPath(Path.GetDirectoryName(path));
            var file = parent?.GetFile(Path.GetFileName(path));
            folder = file == null ? null : parent;
            return file;
        }

        /// <summary>Makes a batch check-in, or a batch get for 12 (the number the callers ask it by).</summary>
        public object CreateUtility(EdmUtility utility) =>
            utility == EdmUtility.EdmUtil_BatchUnlock ? new EdmBatchUnlock(this) : (int)utility == 12 ? (object)new EdmBatchGet(this) : throw Error(2);

        public string GetErrorName(int hresult) => IsOwn(hresult) ? errors[hresult - ErrorBase, 0] : $"0x{hresult:X8}";

        public string GetErrorMessage(int hresult) => IsOwn(hresult) ? errors[hresult - ErrorBase, 1] : "Not an error of the vault.";

        private static bool IsOwn(int hresult) => hresult >= ErrorBase && hresult < ErrorBase + errors.GetLength(0);

        internal static COMException Error(int code) => new COMException(errors[code, 1], ErrorBase + code);
    }

    /// <summary>The same session under the name that 006 creates.</summary>
    public class EdmVault5Class : EdmVault5
    {
    }

    /// <summary>A vault folder: a local folder, its subfolders and the files added to it.</summary>
    public class EdmFolder : IEdmFolder8
    {
        private readonly List<EdmFolder> folders = new List<EdmFolder>();
        private readonly List<EdmFile> files = new List<EdmFile>();

        internal EdmFolder(string localPath)
        {
            ID = ++EdmVault5.lastId;
            LocalPath = Norm(localPath);
        }

        public int ID { get; }

        public string LocalPath { get; }

        public IEdmFile5 GetFile(string name) => files.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEdmFolder5 AddFolder(int hwnd, string name)
        {
            var folder = new EdmFolder(Path.Combine(LocalPath, name));
            Directory.CreateDirectory(folder.LocalPath);
            folders.Add(folder);
            return folder;
        }

        /// <summary>Removes a subfolder and its local folder (the flag is not read).</summary>
        public void DeleteFolder(int hwnd, int folderId, bool flag)
        {
            var folder = folders.FirstOrDefault(f => f.ID == folderId) ?? throw EdmVault5.Error(2);
            folders.Remove(folder);
            if (Directory.Exists(folder.LocalPath))
            {
                Directory.Delete(folder.LocalPath, true);
            }
        }

        public void Refresh()
        {
        }

        /// <summary>Adds the file at path, copied in under newName (or its own name) when it lies elsewhere; it starts unlocked at version 1.</summary>
        public void AddFile2(int hwnd, string path, out int fileId, string newName, int flags)
        {
            string name = string.IsNullOrEmpty(newName) ? Path.GetFileName(path) : newName;
            if (!Same(path, Path.Combine(LocalPath, name)))
            {
                File.Copy(path, Path.Combine(LocalPath, name), true);
            }
            var file = new EdmFile(this, name);
            files.Add(file);
            fileId = file.ID;
        }

        internal IEnumerable<EdmFolder> All() => folders.SelectMany(f => f.All()).Prepend(this);

        internal IEnumerable<EdmFile> Files => files;

        internal static string Norm(string path) => Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar);

        /// <summary>Paths compare ignoring case and the kind of slash.</summary>
        internal static bool Same(string a, string b) => string.Equals(Norm(a), Norm(b), StringComparison.OrdinalIgnoreCase);

        /// <summary>True when path is folder or lies in it.</summary>
        internal static bool IsUnder(string path, string folder) =>
            Same(path, folder) || Norm(path).StartsWith(Norm(folder) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A vault file: its workflow state, its variables and its lock. A check-out locks it (Lock),
    /// a check-in unlocks it and makes a new version (Unlock).
    /// </summary>
    public class EdmFile : IEdmFile10
    {
        private readonly EdmVariables variables = new EdmVariables();

        internal EdmFile(EdmFolder folder, string name)
        {
            ID = ++EdmVault5.lastId;
            Folder = folder;
            Name = name;
        }

        public int ID { get; }

        public string Name { get; private set; }

        public EdmFolder Folder { get; }

        public int Version { get; private set; } = 1;

        public IEdmState5 CurrentState { get; private set; } = new EdmName("New");

        public bool IsLocked => LockedByUser != null;

        public string LockPath { get; private set; } = string.Empty;

        public IEdmUser5 LockedByUser { get; private set; }

        public int LockedInFolderID => IsLocked ? Folder.ID : 0;

        public void Refresh()
        {
        }

        /// <summary>Moves the file to the state of that name. It raises no hook: PDM sends PreState/PostState to the add-ins (EdmCmdMgr.Raise).</summary>
        public void ChangeState(ref object state, int folderId, string comment, int hwnd, int flags) => CurrentState = new EdmName((string)state);

        public IEdmEnumeratorVariable5 GetEnumeratorVariable(string path) => variables;

        public string GetLocalPath(int folderId) => Path.Combine(Folder.LocalPath, Name);

        /// <summary>Renames the file in the vault and its local copy.</summary>
        public void RenameEx(int hwnd, string newName, int flags)
        {
            string path = GetLocalPath(Folder.ID);
            if (File.Exists(path))
            {
                File.Move(path, Path.Combine(Folder.LocalPath, newName));
            }
            Name = newName;
        }

        /// <summary>Checks the file out to user, with its local copy at lockPath.</summary>
        public void Lock(string user, string lockPath)
        {
            LockedByUser = new EdmName(user);
            LockPath = lockPath;
        }

        /// <summary>Checks the file in as a new version.</summary>
        public void Unlock()
        {
            LockedByUser = null;
            LockPath = string.Empty;
            Version++;
        }
    }

    /// <summary>A name: of a workflow state, a user or a variable.</summary>
    internal class EdmName : IEdmState5, IEdmUser5, IEdmVariableValue6
    {
        public EdmName(string name) => Name = name;

        public string Name { get; }

        public string VariableName => Name;
    }

    /// <summary>A file's variables by name (any case), each with a value per configuration.</summary>
    internal class EdmVariables : IEdmEnumeratorVariable8
    {
        private readonly Dictionary<string, Dictionary<string, object>> values = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);

        public void GetVar(string name, string configuration, out object value) =>
            value = values.TryGetValue(name, out var byConfiguration) && byConfiguration.TryGetValue(configuration, out var v) ? v : null;

        public void SetVar(string name, string configuration, object value)
        {
            if (!values.TryGetValue(name, out var byConfiguration))
            {
                values[name] = byConfiguration = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            }
            byConfiguration[configuration] = value;
        }

        /// <summary>Every variable the file holds, as IEdmVariableValue6 items in an object[].</summary>
        public void GetUpdateVars(int folderId, out Array values) => values = this.values.Keys.Select(n => (object)new EdmName(n)).ToArray();
    }
}
