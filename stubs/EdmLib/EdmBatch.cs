// Stand-in for the PDM vault's interop library (EdmLib), which is not served here.
// It is not the real library: only the types and members this repo calls, written from those callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EdmLib
{
    /// <summary>A list of files a batch reports.</summary>
    public class EdmSelectionList5 : List<IEdmFile5>
    {
    }

    /// <summary>The files a batch works on: the EdmSelItem values given to AddSelection.</summary>
    public abstract class EdmBatch
    {
        protected readonly EdmVault5 vault;
        protected readonly List<EdmFile> selection = new List<EdmFile>();

        protected EdmBatch(EdmVault5 vault) => this.vault = vault;

        public void AddSelection(EdmVault5 vault, ref Array selection)
        {
            var files = vault.Root.All().SelectMany(f => f.Files).ToList();
            foreach (EdmSelItem item in selection)
            {
                var file = files.FirstOrDefault(f => f.ID == item.mlDocID && f.Folder.ID == item.mlProjID) ?? throw EdmVault5.Error(2);
                if (!this.selection.Contains(file))
                {
                    this.selection.Add(file);
                }
            }
        }
    }

    /// <summary>
    /// Gets the selected files. With flag 2 on CreateTree (what CheckOut passes) it also checks out
    /// to the session's user those that nobody has checked out.
    /// </summary>
    public class EdmBatchGet : EdmBatch, IEdmBatchGet
    {
        private bool checkOut;

        internal EdmBatchGet(EdmVault5 vault) : base(vault)
        {
        }

        public void CreateTree(int hwnd, int flags) => checkOut = (flags & 2) != 0;

        public void GetFiles(int hwnd, object callback)
        {
            foreach (var file in selection.Where(f => checkOut && !f.IsLocked))
            {
                file.Lock(vault.UserName, file.GetLocalPath(file.Folder.ID));
            }
        }
    }

    /// <summary>Checks in the selected files that the session's user has checked out; the others are listed as not checked in.</summary>
    public class EdmBatchUnlock : EdmBatch, IEdmBatchUnlock
    {
        internal EdmBatchUnlock(EdmVault5 vault) : base(vault)
        {
        }

        public string Comment { get; set; }

        public void CreateTree(int hwnd, int flags, object callback)
        {
        }

        public EdmSelectionList5 GetFileList(int flags)
        {
            var list = new EdmSelectionList5();
            list.AddRange(selection.Where(f => IsReady(f) == (flags == (int)EdmLockBatchGetFlags.Elbgl_ReadyToBeCheckedIn)));
            return list;
        }

        public void UnlockFiles(int hwnd, object callback)
        {
            foreach (var file in selection.Where(IsReady))
            {
                file.Unlock();
            }
        }

        private bool IsReady(EdmFile file) => file.LockedByUser?.Name == vault.UserName;
    }

    /// <summary>
    /// What PDM does with an add-in: Load asks it for its info and the commands it hooks (kept here
    /// for a test to check), and Raise sends it a hooked command with its files, as PDM calls OnCmd.
    /// </summary>
    public class EdmCmdMgr : IEdmCmdMgr5
    {
        private IEdmAddIn5 addIn;

        public EdmAddInInfo Info;

        public List<EdmCmdType> Hooks { get; } = new List<EdmCmdType>();

        public void AddHook(EdmCmdType cmdType, object data) => Hooks.Add(cmdType);

        public void Load(IEdmAddIn5 addIn, IEdmVault5 vault)
        {
            this.addIn = addIn;
            addIn.GetAddInInfo(ref Info, vault, this);
        }

        /// <summary>Sends the command to the add-in if it hooked it; true when sent.</summary>
        public bool Raise(EdmCmdType cmdType, params EdmCmdData[] data)
        {
            if (!Hooks.Contains(cmdType))
            {
                return false;
            }
            var cmd = new EdmCmd { meCmdType = cmdType };
            Array array = data;
            addIn.OnCmd(ref cmd, ref array);
            return true;
        }
    }
}
