/*
 * Wraps one SOLIDWORKS PDM vault file together with its open SOLIDWORKS document. It reports the
 * file's workflow state, revision, lock holder and check-out status, and can move the file, and a
 * matching drawing, to a new workflow state. On construction it copies the vault's "part number"
 * variable into the component's EID when the EID is empty. When the vault file object is missing,
 * GetPDMState asks the PDM manager to reload it once before giving up.
 */
using EdmLib;
using GraphQLCodeGen.Types;
using NLog;
using PLM_CAD.Core.Models.User;
using PLM_CAD_SWX.Models.Documents;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Components;
using Prism.Mvvm;
using PdmActor = PLM_CAD.Core.Models.Pdm.PdmActor;

namespace SolidworksAdvancedPDMAdd_In
{
    public partial class SolidworksPdmFile : BindableBase, ISolidworksPdmFile, IPdmFile
    {
        /// <summary>
        /// Backing field for IsPdmFile. SetProperty raises change notification only when the value
        /// actually changes.
        /// </summary>
        private bool isPdmFile;
        /// <summary>
        /// The vault file and folder are required, but the document is not checked. It is first
        /// used inside SetDocumentPartNumberFromPdmPartNumber, whose failures are only logged.
        /// EdmFile must be assigned before that call because the method reads it.
        /// </summary>
        public SolidworksPdmFile(ISolidworksDocument document, IEdmFile10 edmFile, IEdmFolder5 parentFolder)
        {
            EdmFile = edmFile ?? throw new ArgumentNullException(nameof(edmFile));
            ParentFolder = parentFolder ?? throw new ArgumentNullException(nameof(parentFolder));
		    Document = document;
            Logger = LogManager.GetCurrentClassLogger();
            SetDocumentPartNumberFromPdmPartNumber();
        }
        public bool IsPdmFile
        {
            get => isPdmFile;
            set => SetProperty(ref isPdmFile, value);
        }
        public IEdmFile10 EdmFile { get; private set; }
        public IEdmFolder5 ParentFolder { get;  }
        public ILogger Logger { get;  }
        /// <summary>
        /// Re-entry guard for GetPDMState, so the reload-and-retry path runs at most one nested
        /// call.
        /// </summary>
        public bool GettingPdmState = false;
        /// <summary>
        /// The active view's window handle is passed so PDM has a parent window; 0 is used when no
        /// view is open. A failure changing the main file is caught here, logged, and the user is
        /// told to cycle check-in/check-out.
        /// </summary>
        public void SetState(string newStateName)
        {
            try
            {
                if(Document?.ModelDoc?.IActiveView != null)
                {
                    Logger.Debug($"Setting State of the PDM file to {newStateName}");
                    int handle = Document.ModelDoc.IActiveView.GetViewHWnd();
                    UpdateState(newStateName, handle);
                }
                else
                {
                    UpdateState(newStateName, Convert.ToInt32(0));
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error($"Error in SOLIDWORKS PDM setting state: {newStateName} for: {this.Document.LocalPath} \n Error Message: {ex.Message} Stack Trace: {ex.StackTrace}");
                MessageBox.Show($"Cynovia Change Order state has changed but the Solidworks component could not be transitioned automatically.\nPlease Cycle checkin/checkout to retrieve the new value", "Set State Error");
            }
        }
        private void UpdateState(string newStateName, int handle)
        {
            IEdmFile10 f1 = EdmFile;

            object oNewState = newStateName;


            // The main file is transitioned first and outside the inner try, so its failure goes
            // to SetState's handler and the drawing is not attempted.
            f1.ChangeState(ref oNewState, ParentFolder.ID, "State changed by Cynovia Add-In", handle, 0);
            try
            {
                // The cast assumes the concrete SolidworksDocument. Any other document type throws
                // here and is handled by the drawing catch below, leaving the part's new state in
                // place.
                string drawingFile = ((SolidworksDocument)this.Document).DrawingDocumentPath; 
                if (File.Exists(drawingFile))
                {
                    Logger.Info($"Drawing Document {drawingFile} found for {this.Document.LocalPath} during PDM state transition");
                    string DrawingFileName = Path.GetFileName(drawingFile);
                    // The drawing is looked up by file name in the part's parent folder, so a
                    // drawing stored in another folder is not found by this lookup.
                    IEdmFile5 docfile5 = ParentFolder.GetFile(DrawingFileName);
                    docfile5.Refresh();
                    // Reset because the value is passed by ref and the previous ChangeState call
                    // may have replaced it.
                    oNewState = newStateName;
                    docfile5.ChangeState(ref oNewState, ParentFolder.ID, "State changed by Cynovia Add-In", handle, 0);
                }
                else
                {
                    Logger.Info($"No drawing document found for {this.Document.LocalPath} during PDM state transition");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show($"Exception During changing the state of a solidworks PDM drawing file: {this.Document.DrawingDocumentPath} Message: {ex.Message}", "Update State Error");
                Logger.Error($"Exception During changing the state of a solidworks PDM drawing file: {this.Document.DrawingDocumentPath} Message: {ex.Message} StackTrace: {ex.StackTrace}");
            }
        }
        /// <summary>
        /// True when the vault file exists and is not locked, and false when it is locked or there
        /// is no vault file.
        /// </summary>
        public bool IsFileReadOnly => EdmFile?.IsLocked == false;
        public string State
        {
            get
            {
                // Returned both when there is no vault file and when reading the state throws, so
                // callers cannot tell the two apart.
                string initialPdmState = "N/A";
                try
                {
                    if (EdmFile == null)
                    {
                        return initialPdmState;
                    }
                    return EdmFile.CurrentState.Name;
                }
                catch
                {
                    return initialPdmState;
                }
            }
        }
        /// <summary>
        /// Reads the EID of the first component instance's active configuration, or an empty string
        /// when the metadata or EID is null.
        /// </summary>
        public string PartNumber => this.Document.ComponentInstances.First()?.ActiveConfiguration.Metadata?.EID ?? string.Empty;
        public string CheckedOutUser 
        { 
            get 
            {
                try
                {
                    if (EdmFile?.LockedByUser?.Name != null)
                    {
                        return EdmFile.LockedByUser.Name;
                    }
                }
                catch { }
                return "N/A";
            }
        }
        public void UpdateEdmFile(IEdmFile10 edmFile)
        {
            this.EdmFile = edmFile;
        }
        /// <summary>
        /// Reads the "Revision" card variable for the "@" configuration. It returns an empty string
        /// when there is no vault file or no value, and "—" when the read throws.
        /// </summary>
        public string Revision 
        {
            get
            {
                try
                {
                    if (EdmFile == null)
                    {
                        return string.Empty;
                    }
                    var EdmEnumVar = (IEdmEnumeratorVariable8)EdmFile.GetEnumeratorVariable("");
                    EdmEnumVar.GetVar("Revision", "@", out object rev);
                    if (rev != null)
                    {
                        return rev.ToString();
                    }
                }
                catch
                {
                    return "—";
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Removes the vault base path from the local path to give a vault-relative path.
        /// </summary>
        public string RelativePath => Document.LocalPath.Replace(VaultBasePath, string.Empty);
        public ComponentPdmState PdmState { get => GetPDMState(); set => PdmState = value; }
        /// <summary>
        /// Refreshes the vault file, then compares its lock path with the document's local path,
        /// ignoring case. A match means CheckedOut, a lock elsewhere means Locked, and no lock
        /// means CheckedIn.
        /// </summary>
        public ComponentPdmState GetPDMState()
        {
            if(EdmFile != null)
            {
                EdmFile.Refresh();
                bool isFileLocked = EdmFile.IsLocked;
                string lockPath = EdmFile.LockPath;
                string localPath = Document.LocalPath;
                if (isFileLocked && lockPath.ToLowerInvariant() == localPath.ToLowerInvariant())
                {
                    return ComponentPdmState.CheckedOut;
                }
                else if (isFileLocked && lockPath.ToLowerInvariant() != localPath.ToLowerInvariant())
                {
                    Logger.Info($"File: {localPath} is checked out by another user Lock Path: {lockPath.ToLowerInvariant()}");
                    return ComponentPdmState.Locked;
                }
                else if (!isFileLocked)
                {
                    return ComponentPdmState.CheckedIn;
                }
                else
                {
                    Logger.Error($"Attempted to get PDM state from SWX PDM but state was not recognized: IsLocked: {isFileLocked} LockPath: {lockPath} For file {localPath}");
                    throw new Exception($"Attempted to get PDM state from SWX PDM but state was not recognized: IsLocked: {isFileLocked} LockPath: {lockPath} For file {localPath}");
                }
            }
            try
            {

                // With no vault file, the flag is set, the manager's opened handler is asked to
                // load the file, and the method calls itself. If EdmFile is now set, that result
                // is returned. Otherwise the nested call skips this block, throws, and lands in
                // the catch below, which clears the flag so a later call can retry before the
                // final throw.
                if (!GettingPdmState)
                {
                    GettingPdmState = true;
                    ((SolidworksPdmManager)Document.PdmManager).SolidworksPDMFileOpenedHandler(Document);
                    var pdmState =  GetPDMState();
                    GettingPdmState = false;
                    return pdmState;
                }
            }
            catch (Exception ex)
            {
                GettingPdmState = false;
                Logger.Error($"Exception Trying to refresh PDM File for: {Document.LocalPath} \n Message: {ex.Message} StackTrace: {ex.StackTrace}");
            }
            Logger.Error($"Attempted to Get PDM State from SWX PDM but EdmFile was null for: {Document.LocalPath} ");
            throw new Exception($"Attempted to Get PDM State from SWX PDM but EdmFile was null for: {Document.LocalPath} ");
        }

        public PdmActor PdmCheckedOutActor { get; set; }

        public bool IsPdmAdmin { get; set; }

        public string VaultBasePath { get; set; }
        public string AbsolutePath => Document.LocalPath;

        /// <summary>
        /// Reads the variables for the folder the file is locked in and finds "part number"
        /// case-insensitively. Its "@" value is copied into the first instance's EID only when the
        /// EID is exactly empty, so an existing EID is never overwritten.
        /// </summary>
        private void SetDocumentPartNumberFromPdmPartNumber()
        {
            try
            {
                var edmVarMgr = EdmFile.GetEnumeratorVariable("") as IEdmEnumeratorVariable8;
                edmVarMgr.GetUpdateVars(EdmFile.LockedInFolderID, out Array PDMItemProperties);
                IEdmVariableValue6 value = null;
                if (PDMItemProperties is object[] updateVars)
                {
                    for (int i = 0; i < updateVars.Length; i++)
                    {
                        value = (IEdmVariableValue6)updateVars[i];
                        if (value.VariableName.ToLowerInvariant() == "part number")
                        {
                            edmVarMgr.GetVar(value.VariableName, "@", out object pdmItemNumber);
                            if(pdmItemNumber!= null && pdmItemNumber.ToString() != null)
                            {
                                if (Document.ComponentInstances.First().ActiveConfiguration.Metadata.EID == "")
                                {
                                    Document.ComponentInstances.First().ActiveConfiguration.Metadata.EID = pdmItemNumber.ToString();
                                }
                            }
                            

                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Errors, including a null document or no component instances, are only logged, so
                // construction still succeeds.
                Logger.Error($"Error Getting EID from PDM file: {ex.Message} Stack Trace: {ex.StackTrace}");
            }
        }

        public void Update(PdmComponent component, IUser user)
        {
        }

        public void Update(string s, IUser user)
        {
        }
    }
}
