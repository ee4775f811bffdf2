/*
 * Tracks the document active in SOLIDWORKS and turns host notifications and sign-in state into
 * application events for the rest of the plugin. On sign-in it loads the active document as the
 * base component or flags a drawing. It then reads the PDM configuration and, when the company
 * uses SOLIDWORKS PDM, logs into the vault. On sign-out it detaches component handlers and empties
 * the component repository. Host notification handlers compare the active or closed file with the
 * repository's base component and, when they differ, rebuild the repository through
 * SetActiveDocument.
 */
using EdmLib;
using NLog;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.WPF.Events;

using PLM_CAD_SWX.Events;
using PLM_CAD_SWX.Extensions;
using PLM_CAD_SWX.Factories;

namespace PLM_CAD_SWX
{
    using Cynovia.GraphQl.Client;
    using SolidWorks.Interop.sldworks;
    using System;
    using Prism.Events;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using Unity;
    using System.Threading.Tasks;
    using System.IO;
    using PLM_CAD_SWX.Models.Documents;
    using IComponent = PLM_CAD.Core.Models.Components.IComponent;

    public partial class SolidworksComponentManager : ComponentManager, ISolidworksComponentManager
    {
        /// <summary>
        /// Host application instance given to the constructor; every active-document query in this
        /// class goes through it.
        /// </summary>
        public SldWorks SOLIDWORKS;
        List<Task> tasks;
        public bool SWXPDMStarted = false;
        public bool SWXPDMBusy = false;
        private bool isBusy;
        private bool eventsAttached;

        /// <summary>
        /// Like PdmManager and SolidworksComponentFactory below, resolved from the container on
        /// every access instead of being kept in a field.
        /// </summary>
        public ICynoviaGraphQlClient Client
        {
            get
            {
                return this.Container.Resolve<ICynoviaGraphQlClient>();
            }
        }


        public IPdmManager PdmManager
        {
            get
            {
                return this.Container.Resolve<IPdmManager>();
            }
        }

        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                SetProperty(ref this.isBusy, value, "IsBusy");
            }
        }

        public bool EventsAttached
        {
            get
            {
                return this.eventsAttached;
            }

            private set
            {
                SetProperty(ref this.eventsAttached, value, "EventsAttached");
            }
        }
        public ISolidworksComponentFactory SolidworksComponentFactory
        {
            get
            {
                return this.Container.Resolve<ISolidworksComponentFactory>();
            }
        }

        public SolidworksComponentManager(IUnityContainer container, SldWorks sldWorks) : base(container)
        {
            this.SOLIDWORKS = sldWorks;

            // On sign-out, repository components drop their handlers and are closed first, and
            // only then are the manager's own host handlers detached.
            EventAggregator.GetEvent<Signedout>().Subscribe(() =>
            {
                this.OnLogout();
                this.DettachEventHandlers();
            });


            EventAggregator.GetEvent<SignedIn>().Subscribe(() =>
            {
                this.OnLogin();
            });

            // Component_Closed tears down the repository when the closed component is the base
            // component.
            EventAggregator.GetEvent<ComponentClosed>().Subscribe(Component_Closed);

        }

        private void OnLogout(bool isComponentRenamedSuccessful = false)
        {
            // Guarded on FlatComponents; each component in AllComponents detaches its handlers
            // before the repository forgets its documents and closes them.
            if (this.ComponentRepo.FlatComponents != null)
            {
                foreach (var component in this.ComponentRepo.AllComponents)
                {
                    component.DetachEventHandlers();
                }

                this.ComponentRepo.ClearDocuments();
                this.ComponentRepo.CloseAll();
            }
           
        }

        private void OnLogin(bool isComponentRenamedSuccessful = false)
        {

            //Logic to determine if we should open a new component on signin
            if (this.SOLIDWORKS.IActiveDoc2 != null)
            {
                // A document is loaded only when it reports more than one feature; with one or
                // none, the tree view is left in its loading state by publishing true.
                if (this.SOLIDWORKS.IActiveDoc2.FeatureManager.GetFeatureCount(true) > 1)
                {
                    if (this.SOLIDWORKS.IActiveDoc2.ConvertSWXDocType() == DocumentType.Drawing)
                    {

                        EventAggregator.GetEvent<DrawingLoadedEvent>().Publish(true);
                    }
                    else
                    {
                        // A non-drawing is converted into a component (null arguments plus the
                        // container), announced as the base component, and followed by a file-open
                        // notification.
                        EventAggregator.GetEvent<BaseComponentLoadedEvent>().Publish(this.SOLIDWORKS.IActiveDoc2.GetSolidworksComponent(null, null, this.Container));
                        EventAggregator.GetEvent<FileOpenPostNotify>().Publish();
                    }

                    EventAggregator.GetEvent<SourceChanged>().Publish(false);
                    EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);
                }
                else
                {
                    EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(true);
                }
            }
            else
            {
                EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);
            }

            // Runs on every sign-in, before the PDM branch, whose InitializeSWXPDM reads
            // CynoviaPdmConfig from this manager.
            this.PdmManager.ReadConfig();


            if (this.CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
            {
                this.InitializeSWXPDM();

                if (this.ComponentRepo.BaseComponent != null)
                {
                    EventAggregator.GetEvent<SOLIDWORKSPdmFileFinishedOpening>().Publish(this.ComponentRepo.BaseComponent);
                }


            }

        }

        /// <summary>
        /// Logs into the vault found from the configured base directory when not already logged in.
        /// It then removes an existing ActivationFolder under the vault root or, if there is none,
        /// creates one and deletes it straight away. Any failure is logged and shown in a message
        /// box; nothing is rethrown to the caller.
        /// </summary>
        public void InitializeSWXPDM()
        {
            try
            {
                var vault = new EdmVault5Class();
                if(!vault.IsLoggedIn)
                {
                    string path = this.PdmManager.CynoviaPdmConfig.CynoviaPdmBaseDirectory;
                    // The vault name is looked up from the local base directory path, so that
                    // directory must lie inside a vault view for login to succeed.
                    string vaultName = vault.GetVaultNameFromPath(path);
                    vault.LoginAuto(vaultName, SWXHandle);
                  
                    
                }
              
               

                // Directory.Exists checks the local file system under the vault root's local path,
                // not the vault's own records.
                var path1 = Path.Combine(vault.RootFolder.LocalPath, "ActivationFolder\\");
                if (Directory.Exists(path1))
                {
                    var activationFolder = vault.GetFolderFromPath(path1);
                    vault.RootFolder.DeleteFolder(SWXHandle, activationFolder.ID, true);

                }
                else
                {
                    IEdmFolder5 newFolder = vault.RootFolder.AddFolder(SWXHandle, "ActivationFolder");
                    vault.RootFolder.DeleteFolder(SWXHandle, newFolder.ID, true);
                }


            }
            catch (Exception exception)
            {
               logger.Error("Error initializing Solidworkd PDM vault. message: " + exception.Message + " Stack Trace: " + exception.StackTrace);
                System.Windows.MessageBox.Show("Cynovia could not initialize Solidworks PDM please check the vault and relaunch solidworks. \n \n Error Message: " + exception.Message, "Solidworks PDM Initialize Error");
            }

        }

        /// <summary>
        /// Fetched from NLog on every access; GetCurrentClassLogger names the logger after this
        /// class.
        /// </summary>
        private ILogger logger
        {
            get
            {
                return LogManager.GetCurrentClassLogger();
            }
        }

        /// <summary>
        /// Runs a full sign-out then sign-in cycle: it empties the repository and reloads the
        /// active document. Unlike the Signedout subscription, it leaves the manager's host
        /// handlers attached.
        /// </summary>
        public void RefreshPlugin(bool isComponentRenamedSuccessful = false)
        {
            this.OnLogout(isComponentRenamedSuccessful);
            this.OnLogin(isComponentRenamedSuccessful);

        }

        /// <summary>
        /// Handler of the application's file close notification; it always returns 0. Closing the
        /// base component's file clears the repository and publishes a null base component. Closing
        /// any other file while a base component is loaded still signals a source change.
        /// </summary>
        private int DAssemblyDocEvents_DestroyNotify2EventHandler(string FileName, int reason)
        {
            if (this.ComponentRepo.BaseComponent != null)
            {

                // Exact string comparison of full paths, so a difference in letter case or
                // separators counts as a different file.
                if (this.ComponentRepo.BaseComponent.Document.LocalPath == FileName)
                {
                    this.ComponentRepo.CloseAll();
                    EventAggregator.GetEvent<BaseComponentLoadedEvent>().Publish(null);
                }

                EventAggregator.GetEvent<SourceChanged>().Publish(true);

            }
            else
            {
                // With no base component, the type is judged from the file path alone. Only a
                // drawing closing while no document remains active clears the repository.
                DocumentType type = IComponent2Extension.GetSwTypeFromPath(FileName);
                if (type == DocumentType.Drawing)
                {
                    if (this.SOLIDWORKS.IActiveDoc2 == null)
                    {

                        this.ComponentRepo.CloseAll();
                        EventAggregator.GetEvent<BaseComponentLoadedEvent>().Publish(null);
                        EventAggregator.GetEvent<SourceChanged>().Publish(true);

                    }
                }
            }



            return 0;
        }

        public void LoadComponent(IComponent component, ModelDoc2 activeDoc = null)
        {
            // Forwards the component unchanged to ComponentLoaded subscribers.
            EventAggregator.GetEvent<ComponentLoaded>().Publish(component);
        }

        public void ViewDocument(IDocument document)
        {
        }

        /// <summary>
        /// Reacts only when the closed component's local path equals the base component's; any
        /// other component closing is ignored.
        /// </summary>
        private void Component_Closed(IComponent component)
        {
            if (this.ComponentRepo.BaseComponent != null)
            {

                if (this.ComponentRepo.BaseComponent.Document.LocalPath == component.Document.LocalPath)
                {

                    // ClearRepo sets this flag around its own CloseAll, so a close handled during
                    // that window does not start CloseAll again.
                    if (!this.ComponentRepo.ClosingAllFiles)
                    {
                        this.ComponentRepo.CloseAll();
                    }


                    EventAggregator.GetEvent<SourceChanged>().Publish(true);
                    EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);
                }
            }
        }

        private void publishdrawingDoc(Document document)
        {
        }

        private ObservableCollection<IDocument> FilterOutIDsFromDocumentCollection()
        {
            ObservableCollection<IDocument> documents = new ObservableCollection<IDocument>();

            return documents;

        }

        /// <summary>
        /// Re-raises the host's file-open-complete notification as FileOpenPostNotify without the
        /// file name, and returns 0 in every case.
        /// </summary>
        public int SwApp_FileOpenPostNotify(string FileName)
        {
            EventAggregator.GetEvent<FileOpenPostNotify>().Publish();
            return 0;

        }

        private int SwApp_FileOpenPreNotify(string FileName)
        {
            // Records the file name and the local time at which opening started.
            this.logger.Info(string.Format("File: {0}. STARTING to open:{1}", FileName, DateTime.Now));

            return 0;
        }

        /// <summary>
        /// Reloads through SetActiveDocument when there is no base component or when the active
        /// document's path differs from the base component's. When both paths are empty, as for
        /// documents never saved, paths cannot tell documents apart. In that case the active
        /// configuration's root component name is compared with the base component's active
        /// configuration name instead.
        /// </summary>
        private int SwApp_ActiveModelDocChangeNotify()
        {
            if (this.ComponentRepo.BaseComponent == null)
            {
                this.SetActiveDocument();
                return 0;
            }

            if (this.ComponentRepo.BaseComponent.Document.LocalPath != this.SOLIDWORKS.IActiveDoc2.GetPathName())
            {
                this.SetActiveDocument();
                return 0;
            }


            // Paths are already equal here. Base "" with active "" enters this block, while base
            // "A.sldprt" with active "A.sldprt" skips it and returns 0 without reloading.
            if (this.ComponentRepo.BaseComponent != null &&
                string.IsNullOrEmpty(this.ComponentRepo.BaseComponent.Document.LocalPath) &&
                string.IsNullOrEmpty(this.SOLIDWORKS.IActiveDoc2.GetPathName()))
            {
                // Errors while reading the configuration or root component are swallowed, leaving
                // the current base component in place.
                try
                {
                    string swActiveConfigName = this.SOLIDWORKS.IActiveDoc2.ConfigurationManager.ActiveConfiguration.GetRootComponent3(false).Name2;
                    if (this.ComponentRepo.BaseComponent.ActiveConfiguration.Metadata.Name != swActiveConfigName)
                    {
                        this.SetActiveDocument();
                    }
                }
                catch
                {

                }




            }

            return 0;
        }

        /// <summary>
        /// Holds ClosingAllFiles true while the repository closes everything and clears its
        /// configurations. The flag is reset on both the normal and the exception path, and
        /// exceptions are logged, not rethrown.
        /// </summary>
        private void ClearRepo()
        {
            try
            {
                this.ComponentRepo.ClosingAllFiles = true;
                this.ComponentRepo.CloseAll();
                this.ComponentRepo.Configurations.Clear();
                this.ComponentRepo.ClosingAllFiles = false;
            }
            catch (Exception exception)
            {
                this.ComponentRepo.ClosingAllFiles = false;
               logger.Error("Exception closing all component objects. " + exception.Message + " StackTrace: " + exception.StackTrace);
            }



        }

        /// <summary>
        /// Rebuilds the repository from whatever document SOLIDWORKS now has active, publishing
        /// AssemblyTreeViewLoading(true) before any work. A drawing clears the repository and is
        /// announced with a null base component. Any other document is cleared, converted and
        /// announced as the base component, followed by the PDM notice when SOLIDWORKS PDM is
        /// configured. When no document is active or conversion returns null, the shared tail below
        /// signals a source change and ends the loading state.
        /// </summary>
        private void SetActiveDocument()
        {
            EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(true);
            try
            {
                if (this.SOLIDWORKS?.IActiveDoc2 != null && this.SOLIDWORKS?.IActiveDoc2.ConvertSWXDocType() == DocumentType.Drawing)
                {
                    ClearRepo();
                    EventAggregator.GetEvent<DrawingLoadedEvent>().Publish(true);
                    EventAggregator.GetEvent<BaseComponentLoadedEvent>().Publish(null);
                }
                else
                {
                    if (this.SOLIDWORKS.IActiveDoc2 != null)
                    {
                        ClearRepo();
                        ISolidworksComponent component = this.SOLIDWORKS.IActiveDoc2.GetSolidworksComponent(null, null, this.Container);
                        if (component != null)
                        {


                            EventAggregator.GetEvent<BaseComponentLoadedEvent>().Publish(component);
                            EventAggregator.GetEvent<SourceChanged>().Publish(false);

                            EventAggregator.GetEvent<DrawingLoadedEvent>().Publish(false);
                            if (this.CompanySettings.PdmVersion == PdmVersion.SolidworksPdm)
                            {
                                if (this.ComponentRepo.BaseComponent != null)
                                {
                                    EventAggregator.GetEvent<SOLIDWORKSPdmFileFinishedOpening>().Publish(this.ComponentRepo.BaseComponent);
                                }
                            }
                            // Returning here skips the tail below, which serves only the
                            // no-document and failed-conversion cases.
                            return;
                        }
                        else
                        {
                            this.logger.Error("SWX Active Doc is not null but was unable to get an IComponent Object from it.");
                        }
                    }
                    else
                    {
                        this.ClearRepo();
                    }
                    EventAggregator.GetEvent<SourceChanged>().Publish(true);
                    EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);


                }
            }
            catch (Exception exception)
            {

                // Clears the loading flag so the tree view does not stay in its loading state
                // after an error; the message is also shown to the user.
                EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);
                this.logger.Error("Exception Loading File: " + exception.Message + " \n Stack Trace: " + exception.StackTrace);
                System.Windows.MessageBox.Show("The Cynovia Plugin Encountered an Error Loading the File: \n" + exception.Message, "Set Active Document Error");
            }

        }

        private int SwApp_FileNewNotify2(object NewDoc, int DocType, string TemplateName)
        {
            return 0;

        }

    }


}
