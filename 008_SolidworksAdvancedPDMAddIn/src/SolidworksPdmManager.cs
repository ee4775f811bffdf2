/*
 * Connects SOLIDWORKS PDM vault commands to the surrounding application's component, change-order
 * and release services. PDM calls GetAddInInfo once to register hooks, then calls OnCmd for each
 * hooked command. OnCmd resolves shared services from the Unity container through
 * GetPluginObjects, and HandleCommand routes the command to a handler. Pre and post handlers are
 * paired through instance state: HandlePreStateChanged fills StateChangedPdmFiles and
 * changedFromState for HandlePostStateChanged, and HandlePreUnlock fills StatesToChange for
 * HandlePostUnlock. Handlers toggle the SWXPDMBusy and SOLIDWORKS UserControl flags around their
 * work, while a timer separately checks the active document for change orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Windows;

using EdmLib;
using Prism.Events;
using Unity;
using CommonServiceLocator;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;

using PLM_CAD.Core;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Repositories;

using PLM_CAD_SWX;
using PLM_CAD_SWX.Events;
using PLM_CAD_SWX.Models.Documents;

using SolidworksAdvancedPDMAdd_In.Extensions;

using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Settings;
using IConfiguration = PLM_CAD.Core.Models.Components.IConfiguration;
using PLM_CAD.Core.Models.Pdm.StateMachine;
using NLog;
using GraphQL;
using System.Timers;


namespace SolidworksAdvancedPDMAdd_In
{
    /// <summary>
    /// COM visibility and the fixed Guid let the PDM client create this class as an add-in through
    /// IEdmAddIn5; a different Guid makes it a different COM class.
    /// </summary>
    [ComVisible(true)]
    [Guid("961897BD-C0A0-4C7B-BEAD-AB92DB679F73")]
    public class SolidworksPdmManager : PdmManager, IEdmAddIn5
    {
        #region IPdmManager Properties

        /// <summary>
        /// Gets / Sets ILogger
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Gets / Sets IUnityContainer
        /// </summary>
        public IUnityContainer Container { get; set; }

        /// <summary>
        /// IEventAggregator for Prism EventSystem
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Resolved from the container by GetPluginObjects; the post-lock path and
        /// UpdateDocsOnCurrentRevision use it to regenerate release files, and the post-state path
        /// passes it to the state mapper.
        /// </summary>
        public IReleaseManager ReleaseManager { get; set; }

        /// <summary>
        /// Resolved as IPdmManager in GetPluginObjects; its PDM configuration supplies the base
        /// directory used to log into the vault when a document opens.
        /// </summary>
        public IPdmManager CynoviaPdmManager { get; set; }

        /// <summary>
        /// The SOLIDWORKS add-in's component manager, resolved by GetPluginObjects.
        /// </summary>
        public SolidworksComponentManager SolidworksComponentManager { get; set; }

        /// <summary>
        /// Backing field for Vault; it stays null until a construction succeeds.
        /// </summary>
        private IEdmVault8 vault;
        /// <summary>
        /// The vault object is created on the first read and cached. If construction throws,
        /// isVaultUnavailable is set, and every later read returns null without retrying.
        /// TryGetFile and AutoLogintoVault test the result for null.
        /// </summary>
        public IEdmVault8 Vault
        {
            get
            {
                try
                {
                    if (!isVaultUnavailable)
                    {
                        vault ??= new EdmVault5();
                    }
                }
                catch
                {
                    vault = null;
                    isVaultUnavailable = true;
                }

                return vault;
            }
            private set => vault = value;
        }

        /// <summary>
        /// Maps each component that is due a change-order state transition to the action key
        /// CheckCO produced for it. HandlePreUnlock rebuilds it, and HandlePostUnlock consumes and
        /// clears it.
        /// </summary>
        public Dictionary<IComponent, CynoviaEcoActionKey> StatesToChange { get; private set; }
        /// <summary>
        /// Components gathered by HandlePreStateChanged whose transition HandlePostStateChanged
        /// executes. The list is cleared at the start of the pre step and after the post step.
        /// </summary>
        private List<IComponent> StateChangedPdmFiles { get; } = new List<IComponent>();

        /// <summary>
        /// Decides which change-order action keys are valid and sets the resulting state through
        /// IsValidAction and FindAndSetState.
        /// </summary>
        public CynoviaStateChangeActionMapper CynoviaStateMapper { get; }
        /// <summary>
        /// Maps a from/to PDM state pair to the action that runs after a state change, through
        /// FindAndExecute.
        /// </summary>
        public PdmStateChangeActionMapper PdmStateMapper { get; }

        /// <summary>
        /// Set once the vault object fails to construct and never reset, so vault access stays off
        /// for the rest of this instance's life.
        /// </summary>
        private bool isVaultUnavailable;
        /// <summary>
        /// Name of the state the files are leaving. It is captured in the pre-state step and read
        /// in the post-state step to build the transition key.
        /// </summary>
        private string changedFromState;
        /// <summary>
        /// This is a System.Timers timer, so CheckActiveDocForCOs runs on a thread-pool thread
        /// rather than the UI thread.
        /// </summary>
        private Timer ChangeOrderChecker;

        /// <summary>
        /// Resolved from the container on every access, so GetPluginObjects must have set Container
        /// before anything reads this.
        /// </summary>
        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();

        /// <summary>
        /// Always false for this manager, overriding the base class flag.
        /// </summary>
        public override bool IsCynoviaPdmEnabled => false;

        #endregion


        /// <summary>
        /// Builds and initializes both state mappers. A failure is shown in a message box and
        /// swallowed, so the instance still exists but any mapper assigned after the failing step
        /// stays null.
        /// </summary>
        public SolidworksPdmManager()
        {
            try
            {
                Logger = LogManager.GetCurrentClassLogger();
                CynoviaStateMapper = new CynoviaStateChangeActionMapper();
                PdmStateMapper = new SolidworksPdmStateChangeActionMapper();

                PdmStateMapper?.Initialize();
                CynoviaStateMapper?.Initialize();

            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show("Error Starting PDM Add-in: " + e.Message, "Solidworks PDM Failure");
            }
        }

        #region EdmAddIn5 Implementation

        /// <summary>
        /// The PDM client calls this to describe the add-in and to register the command hooks that
        /// later arrive at OnCmd. The required major and minor numbers declare the minimum client
        /// version.
        /// </summary>
        public void GetAddInInfo(ref EdmAddInInfo poInfo, IEdmVault5 poVault, IEdmCmdMgr5 poCmdMgr)
        {
            try
            {
                poInfo.mbsAddInName = "Cynovia Solidworks PDM Add-In";
                poInfo.mbsCompany = "Cynovia Labs Inc.";
                poInfo.mbsDescription = "Cynovia Labs plugin for Solidworks PDM.";
                poInfo.mlAddInVersion = 1;
                poInfo.mlRequiredVersionMajor = 6;
                poInfo.mlRequiredVersionMinor = 4;

                #region Startup Commands Needed
                // Only hooked command types are delivered to OnCmd, so removing a hook here
                // silently disables its handler in HandleCommand.
                poCmdMgr.AddHook(EdmCmdType.EdmCmd_PreState, null);
                poCmdMgr.AddHook(EdmCmdType.EdmCmd_PostState, null);

                poCmdMgr.AddHook(EdmCmdType.EdmCmd_PreUnlock, null);
                poCmdMgr.AddHook(EdmCmdType.EdmCmd_PostUnlock, null);

                poCmdMgr.AddHook(EdmCmdType.EdmCmd_PostLock, null);

                poCmdMgr.AddHook(EdmCmdType.EdmCmd_PostAdd, null);

                // These command types are given only as numbers. HandleCommand has no case for
                // them, so they are logged at debug level and nothing else happens.
                poCmdMgr.AddHook((EdmCmdType)26, null);
                poCmdMgr.AddHook((EdmCmdType)25, null);

                poCmdMgr.AddHook((EdmCmdType)54, null);

                poCmdMgr.AddHook((EdmCmdType)44, null);
                poCmdMgr.AddHook((EdmCmdType)28, null);
                poCmdMgr.AddHook((EdmCmdType)30, null);
                #endregion

            }
            catch (COMException e)
            {
                // The HRESULT is shown in hexadecimal so it can be matched against PDM error
                // codes.
                System.Windows.MessageBox.Show("HRESULT = 0x" + e.ErrorCode.ToString("X") + e.Message, "Get Add-In Info Error");
                this.Logger.Error(e);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message, "Get Add-In Info Error");
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Entry point for every hooked command. GetPluginObjects must run first because every
        /// handler depends on the services it resolves. A data array that is not an EdmCmdData[]
        /// becomes null after the as cast. Exceptions are logged and not passed back to PDM.
        /// </summary>
        public void OnCmd(ref EdmCmd poCmd, ref System.Array ppoData)
        {
            try
            {
                // Loads singletons from the plugin container into the plugin.
                this.GetPluginObjects();

                var data = ppoData as EdmCmdData[];
                this.HandleCommand(poCmd.meCmdType, ref data);
            }
            catch (Exception e)
            {
                this.Logger.Error(e);
            }
        }

        /// <summary>
        /// Commands run only while the GraphQL client is connected. When it is not, only post-state
        /// and post-unlock show a login warning, and every command returns without work, so pre
        /// steps record no state either. Handler exceptions are logged and shown to the user, and
        /// they clear SWXPDMBusy so later work is not blocked.
        /// </summary>
        public void HandleCommand(EdmCmdType meCmdType, ref EdmCmdData[] ppoData)
        {
            try
            {
                if (!GraphQlClient.IsConnected)
                {
                    if (meCmdType == EdmCmdType.EdmCmd_PostState || meCmdType == EdmCmdType.EdmCmd_PostUnlock)
                    {
                        System.Windows.MessageBox.Show("Cynovia plugin is not logged in.\nPlease login for PDM plugin to work properly.", "Login Warning", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    }

                    return;
                }

                this.Logger.Debug($"Solidworks PDM Command Type: {meCmdType}");
                switch (meCmdType)
                {
                    case EdmCmdType.EdmCmd_PostAdd:
                        this.HandleFileAddedToVault(ppoData);
                        break;

                   case EdmCmdType.EdmCmd_PreState:
                        this.HandlePreStateChanged(ppoData);
                        break;

                    case EdmCmdType.EdmCmd_PostState:
                        // This generally happens from clicking Release.
                        this.HandlePostStateChanged(ppoData);
                        break;

                    case EdmCmdType.EdmCmd_PostUnlock:
                        // This happens after checking-in an item
                        this.HandlePostUnlock(ppoData);
                        break;

                    case EdmCmdType.EdmCmd_PreUnlock:
                        this.HandlePreUnlock(ppoData);
                        break;

                    case EdmCmdType.EdmCmd_PostLock:
                        this.HandlePostLock(ppoData);
                        break;
                }
            }
            catch (COMException ce)
            {
                Logger.Error(ce);
                SolidworksComponentManager.SWXPDMBusy = false;
                System.Windows.MessageBox.Show("HRESULT = 0x" + ce.ErrorCode.ToString("X") + ce.Message, "Handle Command COM Error");
            }
            catch (Exception e)
            {
                Logger.Error(e);
                SolidworksComponentManager.SWXPDMBusy = false;
                System.Windows.MessageBox.Show(e.Message, "Handle Command Error");
            }
        }

        #endregion

        #region PDM Interface Implementation

        /// <summary>
        /// Checks in the given configurations synchronously and returns an already completed task.
        /// Other open component files are closed first and reopened afterwards so they are not
        /// marked lost, and each configuration's ModelDoc is then pointed at the reopened document.
        /// An empty sequence makes First throw, which lands in the catch, and UserControl is
        /// restored on both paths.
        /// </summary>
        public override Task CheckIn(IEnumerable<IConfiguration> configs, IUser user = null)
        {
            try
            {
                configs.RefreshPDMFiles();
                string pathsCheckIn = string.Join(" , ", configs.Select(c => c.Document.LocalPath));
                Logger.Info($"Checking in {configs.Count()} SWX PDM Files: {pathsCheckIn}");
                // The vault name comes only from the first configuration's path; the other paths
                // play no part in logging in.
                AutoLogintoVault(configs.First().Document.LocalPath);

                // close all other checked out files so that they don't get marked as IsLost after check in.
                var closedDocuments = ComponentRepo.CloseAllComponentsFiles();

                // Runs after CloseAllComponentsFiles and before BatchCheckInFiles, so no document
                // handle to these files is held during the check-in.
                foreach (var config in configs)
                {
                    // simply needs to be closed
                    ((SolidworksDocument)config.Document).ModelDoc = null;
                }

                // Extension method that checks in all the configurations as one batch against this
                // manager's vault.
                configs.BatchCheckInFiles(this);

                // reopen all closed files and save pointer to new ModelDoc2s for all loaded docs
                ComponentRepo.ReopenClosedComponents(closedDocuments);

                // update pointer after reopen
                foreach (SolidworksConfiguration config in configs)
                {
                    // closes current doc
                    // releases sldsworks handle
                    ((SolidworksDocument)config.Document).ModelDoc = null;

                    // cause WithEvents doesn't work in this situation.
                    var localConfig = ComponentRepo.Configurations.FirstOrDefault(c =>
                        c.Metadata.Name == config.Metadata.Name
                    );
                    // Configurations are matched by Metadata.Name. If no reopened configuration
                    // has that name, this configuration's ModelDoc stays null.
                    if (localConfig != null)
                    {
                        ((SolidworksDocument)config.Document).ModelDoc = ((SolidworksDocument)localConfig.Document).ModelDoc;
                    }

                }

                Logger.Info($"Successfully Checked in SWX PDM files: {pathsCheckIn}");
                // A second refresh picks up the vault changes made by the check-in before the
                // state update runs.
                configs.RefreshPDMFiles();

                configs.UpdateStateAfterCheckIn(this);

                SolidworksComponentManager.SOLIDWORKS.UserControl = true;
            }
            catch (Exception ex)
            {
                Logger.Error($"Error Checking in SWX PDM files, message: {ex.Message}, StackTrace: {ex.StackTrace}");
                SolidworksComponentManager.SOLIDWORKS.UserControl = true;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Checks out the given configurations synchronously through a batch-get utility and
        /// returns a completed task. The selection is built from the configurations against the
        /// vault, then a tree is created and the files are fetched with the SOLIDWORKS window as
        /// parent. Failures are logged and swallowed, including the exception First throws on an
        /// empty sequence.
        /// </summary>
        public override Task CheckOut(IEnumerable<IConfiguration> configs, IUser user = null)
        {
            try
            {
                configs.RefreshPDMFiles();
                string fullPathsList = string.Join(" , ", configs.Select(c => c.Document.LocalPath));
                Logger.Info($"Checking out SWX PDM Files: {fullPathsList}");

                AutoLogintoVault(configs.First().Document.LocalPath);
                // Reads the vault backing field directly. The earlier AutoLogintoVault call
                // populated that field through the Vault getter if construction succeeded;
                // otherwise the null leads to the catch.
                IEdmBatchGet batchGet = (IEdmBatchGet)vault.CreateUtility((EdmUtility)12);

                var selection = configs.GetBatchSelectionArray(Vault);
                batchGet.AddSelection((EdmVault5)vault, ref selection);
                batchGet.CreateTree(SolidworksComponentManager.SWXHandle, 2);
                batchGet.GetFiles(SolidworksComponentManager.SWXHandle, null);

                Logger.Info($"Successfully Checked out SWX PDM files: {fullPathsList}");
                configs.RefreshPDMFiles();

            }
            catch (Exception ex)
            {
                Logger.Error($"Error Checking out SWX PDM files, message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
            return Task.CompletedTask;
        }

        #endregion

        /// <summary>
        /// Checks every 20 seconds for new change orders and if any apply to changes or new revision
        /// of remote files that the active ModelDoc2 currently holds.
        ///
        /// This also automatically updates the entire component to the current revision when a change order
        /// is approved. Which solidworks must handle differently than the check-in or checkout process or it will
        /// cause a crash.
        /// </summary>
        public void StartCOCheckerTimer()
        {
            // The interval is in milliseconds, so 20000 ms is 20 seconds. Setting SWXPDMStarted
            // afterwards is what stops GetPluginObjects from starting a second timer.
            ChangeOrderChecker = new Timer(20000);
            ChangeOrderChecker.Elapsed -= CheckActiveDocForCOs;
            ChangeOrderChecker.Elapsed += CheckActiveDocForCOs;
            ChangeOrderChecker.Start();
            SolidworksComponentManager.SWXPDMStarted = true;
        }

        /// <summary>
        /// Timer callback declared async void, so only the catch here can handle its exceptions. It
        /// runs only when the repository has a base component whose active configuration has an ID.
        /// UserControl stays off for the whole update, and HandlePostLock skips its remote
        /// comparison while it is off. On failure, both flags are reset so the UI is not left
        /// locked.
        /// </summary>
        private async void CheckActiveDocForCOs(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (ComponentRepo != null && ComponentRepo.BaseComponent != null && !string.IsNullOrEmpty(ComponentRepo.BaseComponent.ActiveConfiguration.Metadata.ID))
                {
                    // Block users from making any SWX PDM interations while updates
                    SolidworksComponentManager.SOLIDWORKS.UserControl = false;
                    await ComponentRepo.BaseComponent.CheckCOsAndUpdateComponentAndChildren(this);
                    SolidworksComponentManager.SOLIDWORKS.UserControl = true;
                }
            }
            catch (Exception ex)
            {
                SolidworksComponentManager.SWXPDMBusy = false;
                SolidworksComponentManager.SOLIDWORKS.UserControl = true;
                Logger.Error($"Exception During Automatic Checking of SWX PDM file for Change Order Transitions \n Message: {ex.Message} Stack Trace: {ex.StackTrace}");
            }
        }

        #region Eventhandlers

        public void SolidworksPDMFileFinishedOpeningHandler(IComponent component)
        {
        }

        /// <summary>
        /// Creates a PDM file object using strictly the local path of the file and the configuration object.
        /// </summary>
        /// <param name="document"></param>
        public void SolidworksPDMFileOpenedHandler(IDocument document)
        {
            // Somestimes Vault is lost and doesn't persis throughout the session.
            // This should prevent a crash from trying to use a null vault object.
            AutoLogintoVault(CynoviaPdmManager.CynoviaPdmConfig.CynoviaPdmBaseDirectory);
            // If either the vault file or its folder comes back null, a warning is logged and the
            // document's PdmFile is left as it was.
            var file = (IEdmFile10)Vault.GetFileFromPath(document.LocalPath, out IEdmFolder5 folder5);
            if (folder5 != null && file != null)
            {
                document.PdmFile = new SolidworksPdmFile((ISolidworksDocument)document, file, folder5);
            }
            else
            {
                Logger.Warn($"SolidworksPDMFileOpenedHandler could not get PdmFile object for: {document.LocalPath}");
            }
        }

        /// <summary>
        /// Runs TryGetFile for each added path, and its only effect is that a loaded component at
        /// that path gets a PdmFile if it lacked one. Paths that no loaded component has are
        /// ignored.
        /// </summary>
        private void HandleFileAddedToVault(EdmCmdData[] ppoData)
        {
            foreach (var pEdmData in ppoData)
            {
                var pdmAddInFile = TryGetFile(pEdmData.mbsStrData1, out IComponent file);
            }
        }

        /// <summary>
        /// Pre step of a state change. It resets the shared list and the from-state. For each path
        /// that maps to a loaded component, it makes sure a PdmFile exists, records the state being
        /// left, and adds the component for HandlePostStateChanged. Paths with no loaded component
        /// are skipped. Each throw clears SWXPDMBusy first, and HandleCommand catches and shows the
        /// exception.
        /// </summary>
        private void HandlePreStateChanged(EdmCmdData[] ppoData)
        {
            SolidworksComponentManager.SWXPDMBusy = true;

            StateChangedPdmFiles.Clear();
            changedFromState = string.Empty;

            foreach (var pEdmData in ppoData)
            {
                _ = TryGetFile(pEdmData.mbsStrData1, out IComponent file);

                if (file != null)
                {
                    // A component can be loaded without a PdmFile, so the open handler tries once
                    // more to attach one from the vault.
                    if (file.Document.PdmFile == null)
                    {
                        Logger.Warn($"PdmFile was null during HandlePreStateChanged for {file.Document.LocalPath}, attempting to get object");
                        SolidworksPDMFileOpenedHandler(file.Document);
                    }

                    var pdmAddinFile = file.Document.PdmFile;
                    if (pdmAddinFile == null)
                    {
                        var msg = $"PdmFile is null for {file.Document.LocalPath} Cannot continue with HandlePreStateChanged.";
                        Logger.Error(msg);
                        SolidworksComponentManager.SWXPDMBusy = false;
                        throw new Exception(msg);
                    }

                    // With no cached state, the file is re-read from the vault and pushed into the
                    // PdmFile, and its current state name becomes the from-state. Otherwise the
                    // cached state is used.
                    if (string.IsNullOrEmpty(((SolidworksPdmFile)pdmAddinFile).State))
                    {
                        var editFile = Vault.GetFileFromPath(file.Document.LocalPath, out IEdmFolder5 _);
                        var edmFile = (IEdmFile10)editFile;
                        ((SolidworksPdmFile)pdmAddinFile).UpdateEdmFile(edmFile);

                        var stateChangedFromState = editFile.CurrentState.Name;
                        changedFromState = stateChangedFromState;
                    }
                    else
                    {
                        changedFromState = ((SolidworksPdmFile)pdmAddinFile).State;
                    }

                    // A null state after that step stops the whole transition with a
                    // KeyNotFoundException.
                    if(pdmAddinFile.State == null)
                    {
                        SolidworksComponentManager.SWXPDMBusy = false;
                        throw new KeyNotFoundException($"Did not find {pEdmData.mbsStrData1} in SolidworksPdmManager.\n");
                    }

                    // Currently Cynovia doesn't support changing from two states at once.
                    // This is because each state could have a different action to perform once a state change is completed
                    // and you would need to chain the actions together in the StatusChangedActionKey class.
                    if (!string.IsNullOrEmpty(changedFromState) && changedFromState != ((SolidworksPdmFile)pdmAddinFile).State)
                    {
                        var msg = "Cynovia does not handle changing files from two or more states at one time.\nPlease only change from a single state at one time";
                        Logger.Error(msg);
                        SolidworksComponentManager.SWXPDMBusy = false;
                        throw new ArgumentException(msg);
                    }
                    StateChangedPdmFiles.Add(file);
                }
            }

            Logger.Info($"HandlePreStateChanged set changedFromState to: {changedFromState}");
            SolidworksComponentManager.SWXPDMBusy = false;
        }

        /// <summary>
        /// Post step of a state change, paired with HandlePreStateChanged through changedFromState
        /// and StateChangedPdmFiles. The target state is the first non-empty mbsStrData2 among the
        /// entries, so entries holding "" and "Released" give "Released". The state mapper then
        /// runs the action for that from/to pair on the collected components.
        /// </summary>
        private void HandlePostStateChanged(EdmCmdData[] ppoData)
        {
            SolidworksComponentManager.SWXPDMBusy = true;

            var changedToState = string.Empty;
            foreach (var pEdmData in ppoData)
            {
                if (string.IsNullOrEmpty(changedToState))
                {
                    changedToState = pEdmData.mbsStrData2;
                }
            }

            Logger.Info($"Attempting to find State & action for changedFromState: {changedFromState} , ChangedToState: {changedToState}");
            FindAndExecute(StateChangedPdmFiles, new StatusChangedActionKey(changedFromState, changedToState), ReleaseManager, this.Company.Settings);

            StateChangedPdmFiles.Clear();
            SolidworksComponentManager.SWXPDMBusy = false;
        }

        /// <summary>
        /// Runs after files are checked out. Because it is async void, HandleCommand regains
        /// control at the first await, and exceptions end in the catch here. Each locked component
        /// is compared with its remote copy, and components whose change order calls for it are
        /// updated and saved. It then refreshes the cached latest versions and re-activates the
        /// previously active document.
        /// </summary>
        private async void HandlePostLock(EdmCmdData[] ppoData)
        {
            // Records whether this call took the busy flag, so it clears only a flag it set itself
            // and leaves one held by another operation alone.
            var isBusy = false;
            try
            {
                if (!SolidworksComponentManager.SWXPDMBusy)
                {
                    SolidworksComponentManager.SWXPDMBusy = true;
                    isBusy = true;
                }

                // Locking can change the active SOLIDWORKS document, so its path is kept here to
                // re-activate it at the end.
                var activeDocPath = string.Empty;

                if (SolidworksComponentManager.SOLIDWORKS.ActiveDoc != null)
                {
                    activeDocPath = ((ModelDoc2)SolidworksComponentManager.SOLIDWORKS.ActiveDoc).GetPathName();
                }

                // A deferred sequence from GetFilesByPath; each enumeration below repeats the
                // vault lookups in TryGetFile.
                var constParam = GetComponentsLocal(ppoData);

                // Skipped while UserControl is false, which is how CheckActiveDocForCOs marks that
                // its timer update is running.
                if (SolidworksComponentManager.SOLIDWORKS.UserControl)
                {
                    var cynoviaComps = GetCynoviaComponentsFromAPI(constParam);
                    foreach (var component in cynoviaComps)
                    {
                        Logger.Info($"Checking component id: {component.id} if it should be updated from Cynovia.");
                        // Local and remote components are paired by the local active
                        // configuration's metadata ID.
                        var file = constParam.FirstOrDefault(f => f?.ActiveConfiguration?.Metadata?.ID == component.id);

                        if (file != null)
                        {
                            // CheckCO sets shouldUpdate, and the result's IsApproved decides
                            // whether release files are regenerated after the update.
                            var checkCOResult = file.CheckCO(component, this, out bool shouldUpdate);
                            if (shouldUpdate)
                            {
                                await file.UpdateAndSaveComponent(component);

                                var isCOApproved = checkCOResult.IsApproved;
                                if (isCOApproved)
                                {
                                    // Release-level export of STEP and PDF production files,
                                    // without source files, for the active configuration at its
                                    // current revision.
                                    var saveInput = new SaveInput()
                                    {
                                        Vendor = ApplicationSettings.CADProgram,
                                        ShouldIncludeProductionFiles = true,
                                        ShouldIncludeSourceFiles = false,
                                        FileExportLevel = FileExportLevel.Release,
                                        FileExportTypes = new List<FileType>
                                        {
                                            FileType.Step,
                                            FileType.Pdf
                                        },
                                        DocumentRevisions = new List<DocumentReleaseInfo>()
                                        {
                                            new DocumentReleaseInfo
                                            {
                                                Config = file.ActiveConfiguration,
                                                Revision = file.ActiveConfiguration.Metadata.Revision
                                            }
                                        }
                                    };

                                    // Task.Run(...).Result blocks this handler until the release
                                    // update finishes. A failure is only logged, and the loop
                                    // continues.
                                    var releaseResult = Task.Run(() => ReleaseManager.UpdateDocumentsOnCurrentRevision(file, component, saveInput)).Result;
                                    if (!releaseResult.WasSuccessful)
                                    {
                                        Logger.Error($"SWX PDM Integration failed to update documents on current revision for document: {file.Document.LocalPath} with this message: {releaseResult.FailureMessage} and this exception: {releaseResult.Exception}");
                                    }
                                }

                            }
                            else
                            {
                                Logger.Info($"SWX File id: {file.ActiveConfiguration.Metadata.ID}, Path: {file.Document.LocalPath} is not being updated, action is not valid");
                            }
                        }
                        else
                        {
                            Logger.Error($"File with Id: {component.id} not found in files during HandlePostLock, cannot attempt to update file.");
                        }
                    }
                }

                // Gets latest from cynovia and then caches the latest versions
                await this.ComponentRepo.GetLatestFromCynovia(constParam.Select(c => c.ActiveConfiguration).ToList());

                // Re-activates the earlier document by file name only when a document is active
                // and differs from the one recorded before the lock. A non-zero error count is
                // logged.
                if (!string.IsNullOrEmpty(activeDocPath) && SolidworksComponentManager.SOLIDWORKS.ActiveDoc != null &&
                    activeDocPath != ((ModelDoc2)SolidworksComponentManager.SOLIDWORKS.ActiveDoc).GetPathName())
                {
                    int openDocErrors = 0;
                    SolidworksComponentManager.SOLIDWORKS.ActivateDoc3(System.IO.Path.GetFileName(activeDocPath), true, 1, ref openDocErrors);

                    if (openDocErrors != 0)
                    {
                        Logger.Error($"Solidworks PDM Post Check Out action returned errors resetting the active document Errors: {openDocErrors}");
                    }
                }

                if (isBusy)
                {
                    SolidworksComponentManager.SWXPDMBusy = false;
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Error in Post Lock from Solidworks File Explorer message: {e.Message}, StackTrace: {e.StackTrace}");
            }
        }

        /// <summary>
        /// Updates the document on the currently selected revision. If there is no
        /// selected revision nothing happens.
        /// </summary>
        /// <param name="configs"></param>
        /// <returns></returns>
        public async Task UpdateDocsOnCurrentRevision(List<IConfiguration> configs)
        {
            // For each configuration, the remote component is fetched by ID. A null response, API
            // errors or a missing component is logged and the loop moves on. The local component
            // is the first in config.Components, or else the repository component with the same
            // active configuration ID. When CheckCO says to update, the component is updated and
            // saved, and an approved change order also regenerates STEP and PDF release files for
            // this configuration at its revision.
            foreach (var config in configs)
            {
                Logger.Info($"Checking component id: {config.Metadata.ID} if it should be updated from Cynovia.");

                var response = await GraphQlClient.GetComponentById(config.Metadata.ID);

                string message;
                if(response == null)
                {
                    message = $"Failed to get component by id. Results were null. Likely an exception happened during the API call.";
                    Logger.Error(message);
                    continue;
                }

                if (response.Errors != null)
                {
                    var messages = GatewayClient.GetErrorMessages(response.Errors);
                    message = string.Join(", ", messages);
                    Logger.Error(message);
                    continue;
                }

                // Only the first returned component is used; any further matches are ignored.
                var remoteComp = (response.Data)?.componentsByIds?.First();
                if (remoteComp != null)
                {
                    IComponent comp = null;

                    if (config.Components?.Count > 0)
                    {
                        comp = config.Components.First();
                    }
                    else
                    {
                        // Fallback for configurations with no attached components: it searches
                        // every component in the document's repository by active configuration ID.
                        comp = config.Document.ComponentRepo.AllComponents.FirstOrDefault(c => c.ActiveConfiguration.Metadata.ID == config.Metadata.ID);
                    }

                    if (comp == null)
                    {
                        Logger.Error($"Unable to get IComponent object for ID: {config.Metadata.ID} in UpdateDocsOnCurrentRevision Component Array count: {config.Components?.Count()} AllComponentsCount: {config.Document.ComponentRepo.AllComponents.Count()}");
                        continue;
                    }

                    var checkCOResult = comp.CheckCO(remoteComp, this, out bool shouldUpdate);

                    if (shouldUpdate)
                    {
                        await comp.UpdateAndSaveComponent(remoteComp);

                        var isCOApproved = checkCOResult.IsApproved;
                        if (isCOApproved)
                        {
                            var saveInput = new SaveInput()
                            {
                                Vendor = ApplicationSettings.CADProgram,
                                ShouldIncludeProductionFiles = true,
                                ShouldIncludeSourceFiles = false,
                                FileExportLevel = FileExportLevel.Release,
                                FileExportTypes = new List<FileType>
                                {
                                    FileType.Step,
                                    FileType.Pdf
                                },
                                DocumentRevisions = new List<DocumentReleaseInfo>()
                                {
                                    new DocumentReleaseInfo
                                    {
                                        Config = config,
                                        Revision = config.Metadata.Revision
                                    }
                                }
                            };

                            // Blocks until the release update completes; a failure is logged and
                            // the next configuration is still processed.
                            var releaseResult = Task.Run(() => ReleaseManager.UpdateDocumentsOnCurrentRevision(comp, remoteComp, saveInput)).Result;
                            if (!releaseResult.WasSuccessful)
                            {
                                Logger.Error($"SWX PDM Integration failed to update documents on current revision for document: {config.Document.LocalPath} with this message: {releaseResult.FailureMessage} and this exception: {releaseResult.Exception}");
                            }
                        }
                    }
                    else
                    {
                        Logger.Info($"SWX File id: {config.Metadata.ID}, Path: {config.Document.LocalPath} is not being updated, action is not valid");
                    }

                    // This continue skips the failure log below, which therefore runs only when
                    // remoteComp is null.
                    continue;
                }

                Logger.Error($"Failed to get component from Cynovia API for ID: {config.Metadata.ID}");
            }

            return;
        }

        /// <summary>
        /// Pre step of check-in. It rebuilds StatesToChange from the components at the given paths,
        /// adding each one whose remote copy CheckCO says should change state, together with its
        /// action key for HandlePostUnlock. A component reached twice, for example through a
        /// repeated path, makes Dictionary.Add throw.
        /// </summary>
        public void HandlePreUnlock(EdmCmdData[] ppoData)
        {
            // The previous map is cleared before a new dictionary replaces it.
            if (StatesToChange != null)
            {
                StatesToChange.Clear();
            }

            var constParam = GetComponentsLocal(ppoData);
            var cynoviaComps = GetCynoviaComponentsFromAPI(constParam);

            StatesToChange = new Dictionary<IComponent, CynoviaEcoActionKey>();
            foreach (var component in cynoviaComps)
            {
                var file = constParam.FirstOrDefault(f => f?.ActiveConfiguration?.Metadata?.ID == component.id);
                var key = file.CheckCO(component, this, out bool shouldAdd);

                if (shouldAdd)
                {
                    Logger.Info($"SWX File id: {file.ActiveConfiguration.Metadata.ID} added to statesToChange with workflow state: {key.WorkflowState}");
                    StatesToChange.Add(file, key);
                }
            }
        }

        /// <summary>
        /// Post step of check-in. It logs into the vault for each recorded file's path, then
        /// applies the action through the change-order state mapper. COM errors are logged with
        /// PDM's error name and message when the vault supports IEdmVault11, and other exceptions
        /// go on to HandleCommand. The finally clears the map so entries never carry over into the
        /// next check-in.
        /// </summary>
        public void HandlePostUnlock(EdmCmdData[] ppoData)
        {
            try
            {
                if (StatesToChange != null && StatesToChange.Count > 0)
                {
                    foreach (var item in StatesToChange)
                    {
                        AutoLogintoVault(item.Key.Document.LocalPath);
                        FindAndSetState(item.Value, item.Key);
                    }
                }
            }
            catch (COMException COMex)
            {
                var iEdmVault11 = Vault as IEdmVault11;
                if (iEdmVault11 != null)
                {
                    var errorName = iEdmVault11.GetErrorName(COMex.HResult);
                    var errorMessage = iEdmVault11.GetErrorMessage(COMex.HResult);
                    Logger.Error(COMex, "name: " + errorName + ". message: " + errorMessage);
                }
            }
            finally
            {
                if (StatesToChange != null)
                {
                    StatesToChange.Clear();
                }
            }
        }

        #endregion Eventhandlers

        #region Plugin Helper methods

        /// <summary>
        /// Resolves each shared dependency from the Unity container the first time it is missing,
        /// then keeps it for later commands. Container must come first because every other step
        /// reads it. Resolving the component manager also starts the change-order timer unless one
        /// is already running, and resolving the event aggregator subscribes the file-open
        /// handlers, so both happen once per instance.
        /// </summary>
        public void GetPluginObjects()
        {
            // Container that can resolve all dependancies for the EdmAddIn5 Plugin for Solidworks PDW
            Container ??= ServiceLocator.Current.GetInstance(typeof(IUnityContainer)) as IUnityContainer;

            if (ApplicationSettings == null)
            {
                ApplicationSettings = Container.Resolve<IApplicationSettings>();
            }

            if (Company == null)
            {
                Company = Container.Resolve<ICompany>();
                // Marks the company settings as using SOLIDWORKS PDM as soon as they are resolved.
                Company.Settings.PdmVersion = PLM_CAD.Core.Models.CynoviaPdm.PdmVersion.SolidworksPdm;
            }

            if (GraphQlClient == null)
            {
                GraphQlClient = Container.Resolve<Cynovia.GraphQl.Client.ICynoviaGraphQlClient>();
            }

            if (GatewayClient == null)
            {
                GatewayClient = Container.Resolve<Cynovia.APIGateway.IGatewayClient>();
            }

            if (ReleaseManager == null)
            {
                ReleaseManager = Container.Resolve<IReleaseManager>();
            }

            if (CynoviaPdmManager == null)
            {
                CynoviaPdmManager = Container.Resolve<IPdmManager>();
            }

            if (SolidworksComponentManager == null)
            {
                // The as cast yields null if the registered component manager is a different type,
                // and the next line then throws.
                SolidworksComponentManager = Container.Resolve<IComponentManager>() as SolidworksComponentManager;
                if (!SolidworksComponentManager.SWXPDMStarted)
                {
                    StartCOCheckerTimer();
                }
            }

            if (EventAggregator == null)
            {
                EventAggregator = Container.Resolve<IEventAggregator>();
                EventAggregator.GetEvent<SOLIDWORKSPdmFileOpened>().Subscribe(SolidworksPDMFileOpenedHandler);
                EventAggregator.GetEvent<SOLIDWORKSPdmFileFinishedOpening>().Subscribe(SolidworksPDMFileFinishedOpeningHandler);
            }
        }

        #region Commands

        /// <summary>
        /// Returns the active configurations of local components whose remote counterpart passes
        /// CheckCO, with the two matched by active configuration ID. Local components with no
        /// remote entry in the list are never checked.
        /// </summary>
        public List<IConfiguration> GetFilesToTransition(List<GraphQLCodeGen.Types.Component> apiComponents, List<IComponent> files)
        {
            var filesToTransition = new List<IConfiguration>();

            foreach (var apiComp in apiComponents)
            {
                var file = files.FirstOrDefault(f => f.ActiveConfiguration.Metadata.ID == apiComp.id);
                bool shouldTransition;
                var key = file.CheckCO(apiComp, this, out shouldTransition);

                if (shouldTransition)
                {
                    filesToTransition.Add(file.ActiveConfiguration);
                }

            }

            return filesToTransition;
        }

        #region AddFile

        /// <summary>
        /// Adds the file to the vault folder that contains its path, using the SOLIDWORKS window as
        /// parent, then reads it back so both the vault file and its folder are returned.
        /// </summary>
        public EdmLib.IEdmFile5 AddFileToPDMVault(string path, out IEdmFolder5 folder5)
        {
            var folderPath = System.IO.Path.GetDirectoryName(path);
            var add_folder = (IEdmFolder8)Vault.GetFolderFromPath(folderPath);

            var fileId = 0;

            add_folder.AddFile2(SolidworksComponentManager.SWXHandle, path, out fileId,
               "", 512);

            return Vault.GetFileFromPath(path, out folder5);
        }

        #endregion AddFile

        #endregion

        #region Helpers

        /// <summary>
        /// Lazily yields the component for each path TryGetFile resolves, skipping unresolved
        /// paths. Nothing runs until the sequence is enumerated, and each enumeration repeats the
        /// lookups.
        /// </summary>
        public IEnumerable<IComponent> GetFilesByPath(List<string> paths)
        {
            foreach (var path in paths)
            {
                if (TryGetFile(path, out IComponent file))
                {
                    yield return file;
                }
            }

            yield break;
        }

        /// <summary>
        /// Gets a file object from the SWX Document Manager for the locally saved copy of
        /// the file.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool TryGetFile(string path, out IComponent file)
        {
            // Returns true only when the vault is available, the path is a vault file, and a
            // loaded component has exactly that LocalPath, compared ordinally and
            // case-sensitively. A matching component that has no PdmFile gets one attached here.
            // Any exception is logged and reported as false.
            file = null;

            if (Vault == null)
            {
                return false;
            }

            try
            {
                AutoLogintoVault(path);

                var swFile = Vault.GetFileFromPath(path, out IEdmFolder5 folder5) as IEdmFile10;
                if (swFile != null)
                {
                    // The components are copied to a list before searching, and the first
                    // component with an identical local path wins.
                    file = ComponentRepo.AllComponents.ToList().FirstOrDefault(d => d.Document.LocalPath == path);
                    if (file != null && file.Document.PdmFile == null)
                    {
                        file.Document.PdmFile = new SolidworksPdmFile((SolidworksDocument)file.Document, swFile, folder5);
                    }

                    return file != null;
                }
                return false;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Collects the non-empty active configuration IDs from the files and looks them up
        /// remotely. With no files or no usable IDs, it returns an empty list without calling the
        /// API.
        /// </summary>
        private List<GraphQLCodeGen.Types.Component> GetCynoviaComponentsFromAPI(IEnumerable<IComponent> files)
        {
            var remoteComps = new List<GraphQLCodeGen.Types.Component>();

            if (files.Count() > 0)
            {
                IEnumerable<string> ids = files.Select(f => f?.ActiveConfiguration?.Metadata?.ID);
                ids = ids.Where(id => !string.IsNullOrEmpty(id));

                if (ids.Count() > 0)
                {
                    // Blocks on the async lookup. GetCynoviaComps returns null on any failure, in
                    // which case the caller's foreach throws.
                    remoteComps = Task.Run(() => GetCynoviaComps(ids.ToList())).Result;
                }
            }

            return remoteComps;
        }

        private IEnumerable<IComponent> GetComponentsLocal(EdmCmdData[] ppoData)
        {
            // Whenever PostLock is fired, the sldswork.dll lock handle becomes invalidated since the plugin no longer sees the file as being open.
            // so we cache this away
            var paths = ppoData.Select(p => p.mbsStrData1).ToList();
            IEnumerable<IComponent> files = Enumerable.Empty<IComponent>();
            // Command data with no entries gives an empty sequence.
            if (paths.Count > 0)
            {
                files = GetFilesByPath(paths);
            }
            return files;
        }

        /// <summary>
        /// Looks up each ID in order, one request at a time. A null response, errors, a null result
        /// list or more than one match aborts the whole lookup with null and discards earlier
        /// results; for IDs A and B where B fails, the caller gets null rather than a list holding
        /// A. An ID with zero matches adds a null entry.
        /// </summary>
        public async Task<List<GraphQLCodeGen.Types.Component>> GetCynoviaComps(List<string> ids)
        {
            var remoteComps = new List<GraphQLCodeGen.Types.Component>();
            foreach (var id in ids)
            {
                var response = await GraphQlClient.GetComponentById(id);
                if (response == null)
                {
                    Logger.Error($"GetComponentById returned null for Id: {id}");
                    return null;
                }

                if (response.Errors != null)
                {
                    Logger.Error($"GetComponentById returned errors: {string.Join(" , ", response.Errors.Select(e => e.Message))} for Id: {id}");
                    return null;
                }

                if (response.Data.componentsByIds == null)
                {
                    Logger.Error($"GetComponentById returned no errors but componentsByIds was null for Id: {id}");
                    return null;
                }

                if (response.Data.componentsByIds.Count > 1)
                {
                    Logger.Error($"GetComponentById returned multiple components for Id: {id}");
                    return null;
                }

                remoteComps.Add(response.Data.componentsByIds.FirstOrDefault());
            }
            return remoteComps;
        }

        /// <summary>
        /// Delegates to the change-order state mapper.
        /// </summary>
        public bool IsValidAction(CynoviaEcoActionKey actionKey)
        {
            return CynoviaStateMapper.IsValidAction(actionKey);
        }

        /// <summary>
        /// Delegates to the change-order state mapper, which sets the file's PDM state for the
        /// action key.
        /// </summary>
        protected void FindAndSetState(CynoviaEcoActionKey actionKey, IComponent file)
        {
            CynoviaStateMapper.FindAndSetState(actionKey, file);
        }

        /// <summary>
        /// Delegates to the PDM state mapper for the from/to transition, passing the release
        /// manager and company settings along.
        /// </summary>
        protected void FindAndExecute(List<IComponent> files, StatusChangedActionKey actionKey, IReleaseManager releaseManager, ICompanySettings companySettings)
        {
            PdmStateMapper.FindAndExecute(files, actionKey, releaseManager, companySettings);
        }

        /// <summary>
        /// Logs in only when the vault exists and is not already logged in. The vault name is
        /// derived from the given path, and the SOLIDWORKS window handle is passed as the parent
        /// window.
        /// </summary>
        private void AutoLogintoVault(string path)
        {
            if (Vault != null && Vault.IsLoggedIn == false)
            {
                // Login to vault
                var vaultName = Vault.GetVaultNameFromPath(path);
                Vault.LoginAuto(vaultName, SolidworksComponentManager.SWXHandle);
            }
        }

        #endregion Helpers

        #endregion
    }
}
