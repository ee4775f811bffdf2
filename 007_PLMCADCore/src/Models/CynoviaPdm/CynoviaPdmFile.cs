/*
 * Tracks the PDM state of one open CAD document and mirrors it onto the document's read-only flag,
 * raising property-change notifications through Prism's BindableBase. A file counts as part of the
 * vault when its local path contains the base directory from the manager's config. Update takes
 * either a PdmComponent returned by the server or just a lock owner id. Both overloads derive a
 * ComponentPdmState from the lock owner and check-in permission, record the lock holder and admin
 * flag, then set or clear read-only on the document.
 */
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Enums;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Pdm.Config;
using PLM_CAD.Core.Models.User;
using Prism.Mvvm;
using System;
using System.Linq;
using NLog;
using PdmActor = PLM_CAD.Core.Models.Pdm.PdmActor;

namespace PLM_CAD.Core.Models.CynoviaPdm
{
    public class CynoviaPdmFile : BindableBase, IPdmFile
    {
        public IPdmManager Manager { get; }

        public CynoviaPdmFile(IDocument document, IPdmManager cynoviaPdmManager)
        {
            Manager = cynoviaPdmManager;
            Logger = NLog.LogManager.GetCurrentClassLogger();

            Document = document;           
            // Doubled backslashes in the local path are collapsed to single ones before testing
            // whether it lies under VaultBasePath.
            IsPdmFile = Document.LocalPath.Replace("\\\\", "\\").Contains(VaultBasePath) ? true : false;
        }

        public void UpdateIsPdmFile()
        {
            // Tests the local path as stored, without collapsing doubled backslashes first.
            IsPdmFile = Document.LocalPath.Contains(VaultBasePath) ? true : false;
        }

        protected ILogger Logger { get; set; }

        private GraphQLCodeGen.Types.User lockedBy;
        public GraphQLCodeGen.Types.User LockedBy
        {
            get
            {
                return lockedBy;
            }
            set
            {
                SetProperty(ref lockedBy, value);
            }
        }

        private bool isPdmFile;
        public bool IsPdmFile
        {
            get => isPdmFile;
            set => SetProperty(ref isPdmFile, value);
        }

        public string State { get => throw new NotImplementedException(); }

        public void Update(PdmComponent component, IUser user)
        {
            if(component is null) { return; }
            // When nobody holds the lock, the component's library check-in permissions decide
            // between ReadOnly and CheckedIn.
            var pdmState = GetPdmState(user, component.lockOwner, component.library.checkinPermissions);
            PdmState = pdmState;

            if(component.lockOwner != null)
            {
                PdmCheckedOutActor = new PdmActor(component.lockOwner);
                LockedBy = (GraphQLCodeGen.Types.User)component.lockOwner;
            }

            IsPdmAdmin = user.IsPdmAdmin;

            // CheckedIn falls in neither branch, so the document's read-only flag is left as it
            // was.
            if(PdmState == ComponentPdmState.ReadOnly || PdmState == ComponentPdmState.Locked || PdmState == ComponentPdmState.None)
            {
                Document.SetFileToReadOnly();
            }
            if(PdmState == ComponentPdmState.CheckedOut)
            {
                Document.RemoveReadOnly();
            }
        }

        public void Update(string lockOwnerId, IUser user)
        {
            // Only the id is known, so a bare User carrying that id stands in for the lock owner,
            // and GetPdmState compares it with the current user's id.
            var lockowner = lockOwnerId is null ? null : new GraphQLCodeGen.Types.User { id = lockOwnerId };
            // Zero permissions are READ_ONLY, so an unlocked file always resolves to ReadOnly
            // here.
            var pdmState = GetPdmState(user, lockowner, 0);
            PdmState = pdmState;

            if (lockowner != null)
            {
                PdmCheckedOutActor = new PdmActor(lockowner);
                LockedBy = lockowner;
            }

            IsPdmAdmin = user.IsPdmAdmin;

            // Every state except CheckedOut sets the document read-only here, including CheckedIn
            // and None.
            if (PdmState != ComponentPdmState.CheckedOut)
            {
                Document.SetFileToReadOnly();
            }
            else
            {
                Document.RemoveReadOnly();
            }
        }

        /// <summary>
        /// Only ReadOnly and Locked count as read-only; None, CheckedIn and CheckedOut report
        /// false.
        /// </summary>
        public bool IsFileReadOnly => 
            PdmState == ComponentPdmState.ReadOnly ||
            PdmState == ComponentPdmState.Locked;

        /// <summary>
        /// Every occurrence of the base path is removed and the leading separator stays. With base
        /// "C:\Vault", the path "C:\Vault\a.sldprt" gives "\a.sldprt".
        /// </summary>
        public string RelativePath => AbsolutePath.Replace(VaultBasePath, string.Empty);
        public string AbsolutePath => Document.LocalPath;

        private bool isPdmAdmin;
        public bool IsPdmAdmin
        {
            get => isPdmAdmin;
            set => SetProperty(ref isPdmAdmin, value);
        }

        private PdmActor pdmCheckedOutActor;
        public PdmActor PdmCheckedOutActor
        {
            get => pdmCheckedOutActor;
            set => SetProperty(ref pdmCheckedOutActor, value);
        }

        private ComponentPdmState pdmState = ComponentPdmState.None;
        public ComponentPdmState PdmState
        {
            get => pdmState;
            set
            {
                SetProperty(ref pdmState, value);
            }
        }

        public IDocument Document { get; private set; }
        /// <summary>
        /// Read through the manager on each access, so a config the manager reloads is seen without
        /// rebuilding this file.
        /// </summary>
        public string VaultBasePath => Manager.CynoviaPdmConfig.CynoviaPdmBaseDirectory;
        public CynoviaPdmConfig CynoviaPdmConfig { get; private set; }

        public void SetState(string actionKey)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A lock held by another user is Locked, by the current user CheckedOut; otherwise READ_ONLY
        /// check-in permission gives ReadOnly and anything else CheckedIn.
        /// </summary>
        private static ComponentPdmState GetPdmState(IUser currentUser, GraphQLCodeGen.Types.PdmActor lockOwner, PdmPermissions pdmPermissions)
        {
            // Only a lock owner that is a User counts as a lock; any other actor type, or null,
            // falls through to the permission check.
            if (lockOwner is GraphQLCodeGen.Types.User lockedUser)
            {
                // Ids are compared exactly. A lock owner "u1" with current user "u2" gives Locked;
                // with current user "u1" it gives CheckedOut.
                if (currentUser.Id != lockedUser.id)
                    return ComponentPdmState.Locked;

                return ComponentPdmState.CheckedOut;
            }

            if (pdmPermissions != PdmPermissions.READ_ONLY)
            {
                return ComponentPdmState.CheckedIn;
            }

            return ComponentPdmState.ReadOnly;            
        }
    }
}
