using Cynovia.GraphQl.Client;
using NXOpen;
using NXOpen.Assemblies;
using NXOpen.Utilities;
using PLM_CAD.Core.Events;
using NXOpen.UF;
using PLM_CAD.Core.Models.Components;
using System;
using NLog;
using System.Collections.Generic;
using Prism.Events;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.WPF.Events;
using Unity;
using PLM_CAD_NX.Extensions;
using System.Linq;
using PLM_CAD_NX.Models.Component;
using PLM_CAD.Core;
using Enum_e = PLM_CAD.Core.Enum_e;

namespace PLM_CAD_NX.Models
{
    /// <summary>
    /// Links NX part, work-part and selection events to the component repository and reloads the
    /// base component when the work part changes or is saved.
    /// </summary>
    public class NxComponentManager : ComponentManager
    {
        public static IUnityContainer _container;
        public IPdmManager PdmManager { get; set; }
        protected static ILogger Logger { get; set; }
        public SelectionSubscriber SelectionSubscriber { get; set; }
        public bool GeneratingFiles { get; set; }
        //Used to prevent reloading of files on source change when the plugin is initializing
        public static bool PluginInitializing { get; set; }

        public NxComponentManager(Session session, UFSession ufSession, NXObjectManager objectManager, UI theUI,
            IUnityContainer container, IPdmManager pdmManager) : base(container)
        {
            GeneratingFiles = false;
            // Stays true until SignedIn arrives, so part events before sign-in do not touch the
            // repository.
            PluginInitializing = true;
            Session = session;
            ObjectManager = objectManager;
            UFSession = ufSession;
            _container = container;
            NXUI = theUI;
            SelectionManager = NXUI.SelectionManager;
            PdmManager = pdmManager;
            Logger = LogManager.GetCurrentClassLogger();
            EventAggregator.GetEvent<SignedIn>().Subscribe(SignedInEventHandler);
            EventAggregator.GetEvent<Signedout>().Subscribe(() => OnLogout());
        }

        /// <summary>
        /// Publishing FileOpenPostNotify before clearing the flag lets handlers still see the
        /// plugin as initializing.
        /// </summary>
        public void SignedInEventHandler()
        {
            //Trigger File Open Post Notify to ensure properties are properly triggered 
            EventAggregator.GetEvent<FileOpenPostNotify>().Publish();
            //The plugin is no longer initializing
            PluginInitializing = false;
        }
        public override void AttachEventHandlers()
        {
            Session.Parts.AddPartCreatedHandler(PartCreated1);
            Session.Parts.AddPartOpenedHandler(PartOpened1);
            Session.Parts.AddPartSavedHandler(PartSaved1);
            Session.Parts.AddPartSavedAsHandler(PartSavedAs1);
            Session.Parts.AddPartClosedHandler(PartClosed1);
            Session.Parts.AddPartModifiedHandler(PartModified1);
            Session.Parts.AddPartRenamedHandler(PartRenamed1);
            Session.Parts.AddWorkPartChangedHandler(WorkPartChanged1);
            SelectionSubscriber = SelectionManager.CreateSelectionSubscriber();
            SelectionSubscriber.RegisterOnSelectionChangeCallback(selection_cb);
            EventAggregator.GetEvent<AssemblyTreeViewLoading>().Subscribe(OnAssemblyTreeViewLoading, ThreadOption.UIThread);
            Logger.Info("NX Events Subscribed");
        }

        /// <summary>
        /// Order matters: a clear-all runs before this call's deselections and selections, so new
        /// selections survive.
        /// </summary>
        public void selection_cb(bool clearAll, TaggedObject[] deselectedObjects, TaggedObject[] selectedObjects)
        {
            if (clearAll)
            {
                ComponentRepo.DeselectAll();
            }

            if (deselectedObjects.Length != 0)
            {
                HashSet<string> tagIds = GetTagIdsFromTaggedObjects(deselectedObjects);
                ComponentRepo.DeSelectComponentsByTagId(tagIds);
            }

            if (selectedObjects.Length != 0)
            {
                HashSet<string> tagIds = GetTagIdsFromTaggedObjects(selectedObjects);
                ComponentRepo.SelectComponentsByTagId(tagIds);
            }

            // Reactivates the subscriber if NX has deactivated it, so later selection changes
            // still arrive.
            if (!SelectionSubscriber.IsActive())
            {
                SelectionSubscriber.Activate();
            }
        }

        /// <summary>
        /// Only assembly components and component assemblies are mapped; other selected objects are
        /// ignored. Tags come back as strings to match TagIdentifier.
        /// </summary>
        public HashSet<string> GetTagIdsFromTaggedObjects(TaggedObject[] objects)
        {
            HashSet<string> tagIdsAsString = new HashSet<string>();
            foreach (var tagObject in objects)
            {
                if (tagObject is NXOpen.Assemblies.Component nxComponent)
                {
                    var tagObjectAsString = nxComponent.Tag.ToString();
                    tagIdsAsString.Add(tagObjectAsString);
                    continue;
                }

                if (tagObject is ComponentAssembly comp)
                {
                    var tagObjectAsString = comp.Tag.ToString();
                    if (string.IsNullOrEmpty(tagObjectAsString))
                    {
                        tagObjectAsString = comp.RootComponent.Tag.ToString();
                    }
                    tagIdsAsString.Add(tagObjectAsString);
                }
            }

            return tagIdsAsString;
        }

        /// <summary>
        /// Acts only on the false value, which marks the end of tree loading; a true value is
        /// ignored.
        /// </summary>
        private void OnAssemblyTreeViewLoading(bool isAssemblyTreeViewLoading)
        {
            //Run once the assembly tree is done loading and links have been established
            if (!isAssemblyTreeViewLoading)
            {
                //Governs whether on not the source is reloaded
                bool sourceStayedTheSame = Session.Parts.Work != null;
                if (sourceStayedTheSame)
                {
                    //Only load a new base component if the source is the same
                    Part part = Session.Parts.Work;
                    NXOpen.Assemblies.Component displayedComponent = part.ComponentAssembly.RootComponent;
                    
                    var baseComponent = new Models.Component.NxComponent(null, part, displayedComponent, Container);
                    ComponentRepo.BaseComponent = baseComponent;
                    Logger.Info($"Loaded {baseComponent.Name}");
                }
                //Since the source was reloaded, publish to the topbar to update the properties and the view
                //source was changed is opposite of source stayed the same
                EventAggregator.GetEvent<PLM_CAD.Core.WPF.Events.SourceChanged>().Publish(!sourceStayedTheSame);
            }
        }

        /// <summary>
        /// Publishing the end of tree loading rebuilds the base component through
        /// OnAssemblyTreeViewLoading.
        /// </summary>
        private void OnLogout(bool isComponentRenamedSuccessful = false)
        {
            EventAggregator.GetEvent<AssemblyTreeViewLoading>().Publish(false);

            //We do not need to do anything with the tree since we are refreshing it
        }

        public Session Session { get; }
        public NXObjectManager ObjectManager { get; }
        public UFSession UFSession { get; }
        public UI NXUI { get; }
        public Selection SelectionManager { get; }
        public ICynoviaGraphQlClient GraphQlClient { get; }

        public void PartCreated1(BasePart p)
        {
        }

        public void PartOpened1(BasePart p)
        {
            Console.WriteLine("We just opened a part!");
            if (!PluginInitializing)
            {
                if (ComponentRepo.BaseComponent is NxComponent component)
                {
                    //Set the NxBasePart for a component (drawing)
                    component.PartOpened(p);
                    //Update Document Pdm states for all components of the basecomponent. This has to do with
                    //double clicking on a new component as opposed to the item search
                    ComponentRepo.UpdateDocumentPdmFileStates();
                }
            }
        }

        public void PartSaved1(BasePart p)
        {
            if (!PluginInitializing)
            {
                if (!SelectionSubscriber.IsActive())
                {
                    SelectionSubscriber.Activate();
                }

                if (ComponentRepo.BaseComponent != null)
                {
                    // Reloads only when the saved work part is the base component and no
                    // background file generation is running, so generated files are not reloaded
                    // over.
                    if (Session.Parts.Work.Tag.ToString() == ((NxComponent)ComponentRepo.BaseComponent).TagIdentifier && !GeneratingFiles)
                    {
                        Logger.Info("Part Saved, Triggering Reload");
                        UpdateBaseComponent(this);
                    }
                }
            }
        }

        public void PartSavedAs1(BasePart p)
        {
            if (!PluginInitializing)
            {
                //Prevent a part from reloading over files that need to be written to in the background such as Published Files
                if (ComponentRepo.BaseComponent != null)
                {
                    if (Session.Parts.Work.Tag.ToString() == ((NxComponent)ComponentRepo.BaseComponent).TagIdentifier && !GeneratingFiles)
                    {
                        //When we save as, we do not want it to push and preserve old properties
                        Logger.Info("Part Saved as new name, clearing custom properties");
                        ((NxComponent)ComponentRepo.BaseComponent).ActiveConfiguration.Metadata.ClearCustomProperties();
                        Logger.Info("Part Saved as, triggering reload");
                        UpdateBaseComponent(this);
                    }
                }
            }
        }

        public void PartClosed1(BasePart p)
        {
        }

        /// <summary>
        /// Static close user exit called by NX, so the manager is resolved from the container
        /// instead of through an instance.
        /// </summary>
        public static int ufdcp(string[] args)
        {
            if (!PluginInitializing)
            {
                //You can get the component manager 
                NxComponentManager thisComponentManager = (NxComponentManager) _container.Resolve<IComponentManager>();

                Logger.Info("Component Closed User Exit Triggered");

                //Remove the closed child from the component repo while maintaining the same instances (they should not have been updated or changed).
                //Otherwise, opening another part, saving, and then reopening the previous part will cause No Document exceptions

                try
                {
                    //With GetObjectsOnDeleteList, we can make sure we got to the ug_close_user_exit due to deletion

                    var deletedObjectList = thisComponentManager.Session.UpdateManager.GetObjectsOnDeleteList();
                    HashSet<string> removedObjectTagIds = new HashSet<string>();
                    // Only components on NX's delete list are removed, so a close not caused by
                    // deletion leaves the repository alone.
                    foreach (var obj in deletedObjectList)
                    {
                        if (obj is NXOpen.Assemblies.Component comp)
                        {
                            removedObjectTagIds.Add(comp.Tag.ToString());
                            // Copied to a list so the repository can change while it is being
                            // walked.
                            var componentList = thisComponentManager.ComponentRepo.AllComponents.ToList();
                            foreach (NxComponent component in componentList)
                            {
                                if (removedObjectTagIds.Contains(component.TagIdentifier))
                                {
                                    thisComponentManager.ComponentRepo.HandleComponentRemoved(component);
                                    thisComponentManager.ComponentRepo.BaseComponent.Children.Remove(component);
                                    // When the last child is gone the base component is rebuilt
                                    // from the work part's root, because NX still treats the old
                                    // root as current.
                                    if (thisComponentManager.ComponentRepo.BaseComponent.Children.Count == 0)
                                    {
                                        thisComponentManager.ComponentRepo.BaseComponent.Close();
                                        thisComponentManager.ComponentRepo.BaseComponent = null;
                                        thisComponentManager.ComponentRepo.BaseComponent = ReturnAssemblyRootAsPart();
                                    }
                                    Logger.Info($"Removed Component {component.Name}");
                                }
                            }
                        }
                    }
                }
                catch (NXOpen.NXException nx)
                {
                    Logger.Error($"NX Exception during closing a child of an assembly, Message: {nx.Message} \n Stack Trace: {nx.StackTrace}");
                    // The original NX exception is logged and replaced by a plain Exception that
                    // carries only a message.
                    throw new Exception("NX Exception during closing a child of an assembly");
                }
            }
            return 0;
        }

        /// <summary>
        /// If a part is closed which is a child of the open assembly, we cannot simply remove the part
        /// From the list of open parts because NX does not consider the assembly root
        /// to have totally changed until the root is changed.
        /// To get around this issue, we pretend the customer opens the root part and create a new NxComponent for it
        /// </summary>
        /// <returns></returns>
        public static NxComponent ReturnAssemblyRootAsPart()
        {
            NxComponentManager thisComponentManager = (NxComponentManager)_container.Resolve<IComponentManager>();

            //This removes the offending child, so we pretend we open the root again and return the new NxComponent
            Part part = thisComponentManager.Session.Parts.Work;
            var updated = new NxComponent(null, part, part.ComponentAssembly.RootComponent, thisComponentManager.Container);
            return updated;
        }

        public void PartModified1(BasePart p)
        {
            //Part needs to be either saved or active to update
            if (!PluginInitializing)
            {
                if (ComponentRepo.BaseComponent != null)
                {
                    // Matches by local path; a modified part that is neither the base component
                    // nor in FlatComponents is left as it is.
                    if (ComponentRepo.BaseComponent.Document.LocalPath == p.FullPath)
                    {
                        if (ComponentRepo.BaseComponent.Document.Type == DocumentType.Drawing)
                        {
                            ComponentRepo.BaseComponent.ActiveConfiguration.Metadata.Sync = Enum_e.SyncStates.OUT_OF_DATE_DRAWING_NOT_SAVED;
                        }
                        else
                        {
                            ComponentRepo.BaseComponent.ActiveConfiguration.Metadata.Sync = Enum_e.SyncStates.OUT_OF_DATE_MODEL_NOT_SAVED;
                        }
                    }
                    else
                    {
                        //Search children of base component (and recursively of the children) for the overlap
                        //If the overlap exists,
                        ComponentRepo.FlatComponents.Where(v => v.Document.LocalPath == p.FullPath).Select(v =>
                        {
                            if (v.Document.Type == DocumentType.Drawing)
                            {
                                v.ActiveConfiguration.Metadata.Sync = Enum_e.SyncStates.OUT_OF_DATE_DRAWING_NOT_SAVED;
                            }
                            else
                            {
                                v.ActiveConfiguration.Metadata.Sync = Enum_e.SyncStates.OUT_OF_DATE_MODEL_NOT_SAVED;
                            }
                            return v;
                        }).ToList();
                    }
                }
            }
        }

        public void PartRenamed1(BasePart p)
        {
        }
        /// <summary>
        /// Each work part change closes and rebuilds the repository, refreshes PDM states and
        /// republishes file-open properties.
        /// </summary>
        public void WorkPartChanged1(BasePart p)
        {
            //Don't reload if we are generating files
            if (!GeneratingFiles && !PluginInitializing)
            {
                //React and update when we change document
                Logger.Info("Work Part Changed, Triggering Reload");
                UpdateBaseComponent(this);
                //Reload all the properties
                ComponentRepo.UpdateDocumentPdmFileStates();
                EventAggregator.GetEvent<FileOpenPostNotify>().Publish();
            }
        }

        /// <summary>
        /// Closes every component first, so the old tree is gone even if rebuilding fails.
        /// </summary>
        public static void UpdateBaseComponent(NxComponentManager manager)
        {
            manager.ComponentRepo.CloseAll();

            try
            {
                if (manager.Session.Parts.Work != null)
                {
                    //Create and notify
                    Part part = manager.Session.Parts.Work;

                    //If we are working with a drawing, we cannot return the root component
                    //Treat a drawing as if it has no children
                    if (part.DrawingSheets.CurrentDrawingSheet != null)
                    {
                        manager.EventAggregator.GetEvent<DrawingLoadedEvent>().Publish(true);
                        manager.EventAggregator.GetEvent<BaseComponentLoadedEvent>().Publish(null);
                    }
                    else
                    {
                        NXOpen.Assemblies.Component displayedComponent = part.ComponentAssembly.RootComponent;

                        var baseComponent = new NxComponent(null, part, displayedComponent, manager.Container);
                        Logger.Info($"Created Component {baseComponent.Name}");
                        manager.ComponentRepo.BaseComponent = baseComponent;
                        manager.EventAggregator.GetEvent<DrawingLoadedEvent>().Publish(false);
                        manager.EventAggregator.GetEvent<PLM_CAD.Core.WPF.Events.SourceChanged>().Publish(false);
                    }
                }
                else
                {
                    //Catch no part open
                    manager.EventAggregator.GetEvent<PLM_CAD.Core.WPF.Events.SourceChanged>().Publish(true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception updating the base component, Message: {ex.Message}, Stack Trace: {ex.StackTrace}");
                manager.EventAggregator.GetEvent<DrawingLoadedEvent>().Publish(true);
                manager.EventAggregator.GetEvent<BaseComponentLoadedEvent>().Publish(null);
            }
        }
    }
}
