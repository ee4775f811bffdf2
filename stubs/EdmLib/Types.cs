// Stand-in for the PDM vault's interop library (EdmLib), which is not served here.
// It is not the real library: only the types and members this repo calls, written from those callers.
using System;

namespace EdmLib
{
    /// <summary>The command types an add-in hooks. Callers also hook some by number (25, 26, 28, 30, 44, 54).</summary>
    public enum EdmCmdType
    {
        EdmCmd_PreState = 1,
        EdmCmd_PostState,
        EdmCmd_PreUnlock,
        EdmCmd_PostUnlock,
        EdmCmd_PostLock,
        EdmCmd_PostAdd
    }

    /// <summary>Utilities made by IEdmVault8.CreateUtility; callers ask for the batch get by number (12).</summary>
    public enum EdmUtility
    {
        EdmUtil_BatchUnlock = 1
    }

    [Flags]
    public enum EdmUnlockBatchCreateFlags
    {
        Eubc_SkipNonRelatedFiles = 1,
        Eubc_SkipNonWritableFiles = 2
    }

    public enum EdmLockBatchGetFlags
    {
        Elbgl_ReadyToBeCheckedIn = 1,
        Elbgl_NotCheckedIn = 2
    }

    /// <summary>What an add-in tells the vault about itself in GetAddInInfo.</summary>
    public struct EdmAddInInfo
    {
        public string mbsAddInName;
        public string mbsCompany;
        public string mbsDescription;
        public int mlAddInVersion;
        public int mlRequiredVersionMajor;
        public int mlRequiredVersionMinor;
    }

    /// <summary>The command sent to OnCmd.</summary>
    public struct EdmCmd
    {
        public EdmCmdType meCmdType;
    }

    /// <summary>One file of a command: its local path and, for a state change, the new state's name.</summary>
    public struct EdmCmdData
    {
        public string mbsStrData1;
        public string mbsStrData2;
    }

    /// <summary>One file of a batch selection: the file's ID and its folder's ID.</summary>
    public struct EdmSelItem
    {
        public int mlDocID;
        public int mlProjID;
    }

    public interface IEdmAddIn5
    {
        void GetAddInInfo(ref EdmAddInInfo poInfo, IEdmVault5 poVault, IEdmCmdMgr5 poCmdMgr);
        void OnCmd(ref EdmCmd poCmd, ref Array ppoData);
    }

    public interface IEdmCmdMgr5
    {
        void AddHook(EdmCmdType cmdType, object data);
    }

    public interface IEdmVault5
    {
        bool IsLoggedIn { get; }
        string GetVaultNameFromPath(string path);
        void LoginAuto(string vaultName, int hwnd);
        IEdmFolder5 RootFolder { get; }
        IEdmFolder5 GetFolderFromPath(string path);
        IEdmFile5 GetFileFromPath(string path, out IEdmFolder5 folder);
    }

    public interface IEdmVault8 : IEdmVault5
    {
        object CreateUtility(EdmUtility utility);
    }

    public interface IEdmVault11 : IEdmVault8
    {
        string GetErrorName(int hresult);
        string GetErrorMessage(int hresult);
    }

    public interface IEdmFolder5
    {
        int ID { get; }
        string LocalPath { get; }
        IEdmFile5 GetFile(string name);
        IEdmFolder5 AddFolder(int hwnd, string name);
        void DeleteFolder(int hwnd, int folderId, bool flag);
        void Refresh();
    }

    public interface IEdmFolder8 : IEdmFolder5
    {
        void AddFile2(int hwnd, string path, out int fileId, string newName, int flags);
    }

    public interface IEdmFile5
    {
        int ID { get; }
        IEdmState5 CurrentState { get; }
        bool IsLocked { get; }
        string LockPath { get; }
        IEdmUser5 LockedByUser { get; }
        int LockedInFolderID { get; }
        void Refresh();
        void ChangeState(ref object state, int folderId, string comment, int hwnd, int flags);
        IEdmEnumeratorVariable5 GetEnumeratorVariable(string path);
        string GetLocalPath(int folderId);
    }

    public interface IEdmFile6 : IEdmFile5
    {
        void RenameEx(int hwnd, string newName, int flags);
    }

    public interface IEdmFile10 : IEdmFile6
    {
    }

    public interface IEdmState5
    {
        string Name { get; }
    }

    public interface IEdmUser5
    {
        string Name { get; }
    }

    public interface IEdmVariableValue6
    {
        string VariableName { get; }
    }

    /// <summary>A file's variables, one value per variable and configuration ("@" for the file itself).</summary>
    public interface IEdmEnumeratorVariable5
    {
        void GetVar(string name, string configuration, out object value);
        void SetVar(string name, string configuration, object value);
    }

    public interface IEdmEnumeratorVariable8 : IEdmEnumeratorVariable5
    {
        void GetUpdateVars(int folderId, out Array values);
    }

    public interface IEdmBatchGet
    {
        void AddSelection(EdmVault5 vault, ref Array selection);
        void CreateTree(int hwnd, int flags);
        void GetFiles(int hwnd, object callback);
    }

    public interface IEdmBatchUnlock
    {
        void AddSelection(EdmVault5 vault, ref Array selection);
        void CreateTree(int hwnd, int flags, object callback);
        string Comment { get; set; }
        EdmSelectionList5 GetFileList(int flags);
        void UnlockFiles(int hwnd, object callback);
    }
}
