/*
 * Represents a SolidWorks assembly in the component tree and keeps its child list in step with the
 * assembly's feature tree. Children are built lazily by RefreshChildTree. It walks the top-level
 * features, turning component features into child components and non-empty folders into
 * SolidworksFolder entries. The private children field is the shared cache, and CloseAllChildren
 * and configuration changes discard it so it is rebuilt. Handlers on AssemblyDoc react to
 * configuration changes, newly added components and state changes, and they are attached or
 * detached together with AssemblyDoc when the component moves between lightweight and resolved.
 */
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using PLM_CAD_SWX.Extensions;
using PLM_CAD.Core.WPF.Events;
using PLM_CAD_SWX.Factories;
using NLog.Targets.Wrappers;
using PLM_CAD.Core.Models.Suppliers;
using System.Security.AccessControl;
using System.Security.Principal;
using Unity;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;
using IConfiguration = PLM_CAD.Core.Models.Components.IConfiguration;

namespace PLM_CAD_SWX.Models.Documents
{
    public partial class SolidworksAssembly : SolidworksPhysicalComponent
    {
        /// <summary>
        /// Cache behind Children; RefreshChildTree replaces it with a new collection rather than
        /// clearing it, so a holder of the old collection only sees new children after reading
        /// Children again.
        /// </summary>
        private ObservableCollection<IComponent> children;
        /// <summary>
        /// Occurs when [solidworks component event].
        /// </summary>
        public event EventHandler<Component2> SOLIDWORKSComponentAdded;
        public event EventHandler<Component2> SOLIDWORKSPatternComponentAdded;
        public event EventHandler<string> SOLIDWORKSComponentRemoved;
        public event EventHandler<Tuple<string, string>> ComponentRenamed;
        public event EventHandler<Tuple<ModelDoc2, string, swComponentSuppressionState_e>> SubComponentSuppressionChanged;
        /// <summary>
        /// Gets or sets the SolidWorks assembly document.
        /// </summary>
        /// <value>
        /// The assembly document.
        /// </value>
        public AssemblyDoc AssemblyDoc { get; set; }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        public override ObservableCollection<IComponent> Children
        {
            get
            {
                // An empty collection counts as not loaded, so an assembly that truly has no
                // children walks its feature tree again on every read.
                if ((children == null || children?.Count == 0))
                {
                    RefreshChildTree();
                    return children;
                }
                return children;
            }
        }

        public void CloseAllChildren()
        {
            // Iterates a snapshot taken by ToList so the loop does not enumerate the live
            // collection while children close.
            foreach (var component in Children.ToList())
            {
                component.Close();
            }
            Children.Clear();
            // Dropping the field makes the next Children read rebuild from the feature tree, which
            // is how a child assembly picks up the components of a newly activated configuration.
            children = null;
        }

        public override IConfiguration ActiveConfiguration
        {
            get { return base.ActiveConfiguration; }
            set
            {
                // Only replacing an existing configuration rebuilds the tree and raises a Children
                // change; the first assignment skips both, and the rebuild runs before
                // base.ActiveConfiguration takes the new value.
                if (base.ActiveConfiguration != null)
                {
                    RefreshChildTree();
                    RaisePropertyChanged(nameof(Children));
                }
                base.ActiveConfiguration = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidworksAssembly"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="component">The component.</param>
        /// <param name="feature">The feature.</param>
        /// <param name="container">The container.</param>
        public SolidworksAssembly(IComponent parent, IComponent2 component, IFeature feature,
            IUnityContainer container) : base(parent, component, feature, container)
        {
            // The as-cast leaves AssemblyDoc null when the model is not an assembly document, and
            // AttachEventHandlers then hooks only the base handlers.
            this.AssemblyDoc = component.GetModelDoc2() as AssemblyDoc;
            
            AttachEventHandlers();
            this.UpdateExpanderVisibilityOnLoad();
        }

        public void UpdateExpanderVisibilityOnLoad()
        {
            // Prefers the COM component's child count and falls back to the feature's child count
            // when there is no COM component; any count above zero shows the expander.
            if (this.ComComponent != null)
            {
                if (this.ComComponent.IGetChildrenCount() > 0)
                {
                    AssemblyRowData.ExpanderVisible = true;
                }
                else
                {
                    AssemblyRowData.ExpanderVisible = false;
                }
            }
            else
            {
                if (this.Feature.IGetChildCount() > 0)
                {
                    AssemblyRowData.ExpanderVisible = true;
                }
                else
                {
                    AssemblyRowData.ExpanderVisible = false;
                }
            }
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Adds the assembly's own handlers to those of a part or assembly.
        /// </summary>
        public override void AttachEventHandlers()
        {
            // Base handlers are hooked first, the assembly ones only while AssemblyDoc is set;
            // DetachEventHandlers mirrors this, so it must run before AssemblyDoc is cleared or
            // the assembly handlers stay attached.
            base.AttachEventHandlers();
            if (this.AssemblyDoc != null)
            {
                this.AssemblyDoc.ComponentConfigurationChangeNotify += AssemblyDoc_ComponentConfigurationChangeNotify;
                this.AssemblyDoc.AddItemNotify += SwAssemblyDoc_AddItemNotify;
                this.AssemblyDoc.ComponentStateChangeNotify2 += SwAssemblyDoc_ComponentStateChangeNotify2;
                this.AssemblyDoc.LoadFromStorageNotify += SwAssemblyDoc_LoadFromStorageNotify;
            }
        }

        public override void DetachEventHandlers()
        {
            base.DetachEventHandlers();
            if (this.AssemblyDoc != null)
            {
                this.AssemblyDoc.ComponentConfigurationChangeNotify -= AssemblyDoc_ComponentConfigurationChangeNotify;
                this.AssemblyDoc.AddItemNotify -= SwAssemblyDoc_AddItemNotify;
                this.AssemblyDoc.ComponentStateChangeNotify2 -= SwAssemblyDoc_ComponentStateChangeNotify2;
                this.AssemblyDoc.LoadFromStorageNotify -= SwAssemblyDoc_LoadFromStorageNotify;
            }
        }

        /// <summary>
        /// Occurs when [put solidworks component event].
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <param name="oldConfigurationName">Old name of the configuration.</param>
        /// <param name="newConfigurationName">New name of the configuration.</param>
        /// <returns></returns>
        private int AssemblyDoc_ComponentConfigurationChangeNotify(string componentName, string oldConfigurationName,
            string newConfigurationName)
        {
            // Configuration changes are ignored while the repository is exporting files; otherwise
            // the changed component is looked up among direct Part or Assembly children by feature
            // name.
            if (!this.ComponentRepo.ExportingFiles)
            {
                var childComponent = (SolidworksPhysicalComponent)Children.FirstOrDefault(x =>
                    (x.Document.Type == DocumentType.Part || x.Document.Type == DocumentType.Assembly) &&
                    ((SolidworksPhysicalComponent)x).Feature.Name == componentName);

                // Nothing is redone when no child matches or when the child's SolidWorks
                // configuration already has the new name.
                if (childComponent != null && ((SolidworksConfiguration)childComponent.ActiveConfiguration).SldConfig.Name != newConfigurationName)
                {
                    // A child assembly is collapsed and its children closed, so its tree is
                    // rebuilt for the new configuration on the next read.
                    if (childComponent.Document.Type == DocumentType.Assembly)
                    {
                        if (childComponent.AssemblyRowData.IsExpanded)
                        {
                            childComponent.AssemblyRowData.IsExpanded = false;
                        }

                        ((SolidworksAssembly)childComponent).CloseAllChildren();
                    }

                    // The company setting chooses which population path reloads the child's active
                    // configuration.
                    if (CompanySettings.ConfigurationsEnabled)
                    {
                        childComponent.PopulateActiveConfiguration();
                    }
                    else
                    {
                        childComponent.PopulateActiveConfigurationDisabledConfigs();
                    }
                }
            }
            // Returns 0 to the SolidWorks notification whether or not anything was updated.
            return 0;
        }

        public IFeature GetLastFolderFeature(FeatureFolder featFolder)
        {
            // Takes the last feature listed in the folder and returns the feature after it, where
            // RefreshChildTree resumes its walk; an empty feature array would make Last throw, so
            // it is only reached for folders that produced children.
            return ((IFeature)((IFeature)((object[])((IFeatureFolder)featFolder).GetFeatures()).Last()).GetNextFeature());
        }

        public void RefreshChildTree()
        {
            try
            {
                Logger.Info("Refreshing Child Tree for: " + this.Name);
                // The walk starts at the first feature and follows GetNextFeature, filling a fresh
                // collection in tree order.
                IFeature feature = this.GetFirstFeature();
                children = new ObservableCollection<IComponent>();

                while (feature != null)
                {
                    // Each feature is tried both as a component and as a folder; features that are
                    // neither are passed over.
                    var comp = feature.GetSpecificFeature2() as Component2; 
                    var featFolder = feature.GetSpecificFeature2() as FeatureFolder;
                    if (comp != null)
                    {
                        children.Add((IComponent)this.MakeSolidworksChildForAssembly(comp, feature, this.SolidworksComponentFactory.SOLIDWORKS));
                    }
                    else if (featFolder != null && !feature.Name.Contains("__EndTag__"))
                    {                    
                        // Folders whose name contains __EndTag__ are passed over, and a folder is
                        // only listed when it wraps at least one child.
                        SolidworksFolder newFolder = new SolidworksFolder(this, this.Container, feature);
                        if (newFolder.Children.Count > 0)
                        {
                            children.Add(newFolder);
                            // Jumps past the folder's members so they are not listed again at this
                            // level: with members A and B, feature becomes the one after B, is
                            // stepped once more if it is another non-end-tag folder, and the
                            // loop's GetNextFeature below then advances again.
                            feature = GetLastFolderFeature(featFolder);
                            if (feature.GetSpecificFeature2() is FeatureFolder && !feature.Name.Contains("__EndTag__"))
                            {
                                feature = (feature.GetNextFeature() as IFeature);
                            }
                        }
                    }
                    feature = (feature.GetNextFeature() as IFeature);
                }
                if (children.Count > 0)
                {
                    this.AssemblyRowData.ExpanderVisible = true;
                }
                else
                {
                    this.AssemblyRowData.ExpanderVisible = false;
                }
                // ChildrenLoaded is only set after a complete walk; an exception is logged, leaves
                // the flag unchanged and leaves children holding whatever was added before the
                // failure.
                this.ChildrenLoaded = true;
            }
            catch (Exception e)
            {
                Logger.Error("Exception Refreshing Child tree for " + this.Name + " Message: " + e.Message + " StackTrace: " + e.StackTrace);
            }
        }

        public void SetStatusToLightWeightFromResolved()
        {
            if (this.Document != null)
            {
                ((SolidworksDocument)this.Document).ModelDoc = null;
                // Detaches before clearing AssemblyDoc because DetachEventHandlers needs the
                // document to unhook the assembly events.
                this.DetachEventHandlers();
                this.AssemblyDoc = null;
            }
        }

        public void SetStatusToResolvedFromLightweight()
        {
            // Reloads the model document from the COM component, derives AssemblyDoc from it and
            // re-hooks the handlers; with a null Document nothing changes.
            if (this.Document != null)
            {
                ((SolidworksDocument)this.Document).ModelDoc = (ModelDoc2)this.ComComponent.GetModelDoc2();
                this.AssemblyDoc = ((SolidworksDocument)this.Document).ModelDoc as AssemblyDoc;
                AttachEventHandlers();

            }
        }

        /// <summary>
        /// Handles new component events from the base assembly
        /// </summary>
        /// <param name="EntityType"></param>
        /// <param name="itemName"></param>
        /// <returns></returns>
        private int SwAssemblyDoc_AddItemNotify(int EntityType, string itemName)
        {
            // Only additions reported as faces or attributes entity types are handled. The
            // component is found by name and added only when SolidWorks returns it and no Part or
            // Assembly child already has that feature name, so a repeated notification does not
            // duplicate it.
            if (EntityType == (int)swSelectType_e.swSelFACES || EntityType == (int)swSelectType_e.swSelATTRIBUTES)
            {
                var swxComp = this.AssemblyDoc.GetComponentByName(itemName);
                if (Children.FirstOrDefault(x => (x.Document.Type == DocumentType.Part || x.Document.Type == DocumentType.Assembly) &&
                            ((SolidworksPhysicalComponent)x).Feature.Name == itemName) == null && swxComp != null)
                {
                    this.AddSWXChild(itemName, swxComp);
                }
            }
            return 0;
        }

        /// <summary>
        /// Adds the solidworks child to the swx assembly for new documents that are added after import or saved to project
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="addedComp"></param>
        private void AddSWXChild(string itemName, IComponent2 addedComp)
        {
            // The feature found by item name is passed to the child's construction;
            // ComponentAddedEvent is published before ComponentLoaded, and both run after the
            // child is in the collection.
            var feature = this.AssemblyDoc.FeatureByName(itemName) as IFeature;
            var child = addedComp.GetSolidworksComponent(feature, this, this.Container);
            AddChild((IComponent)child);
            this.EventAggregator.GetEvent<ComponentAddedEvent>().Publish((IComponent)child);
            this.EventAggregator.GetEvent<ComponentLoaded>().Publish((IComponent)child);
        }

        /// <summary>
        /// Occurs when [put solidworks component state change event].
        /// </summary>
        /// <param name="componentModel">The component model.</param>
        /// <param name="CompName">Name of the comp.</param>
        /// <param name="oldCompState">Old state of the comp.</param>
        /// <param name="newCompState">New state of the comp.</param>
        /// <returns></returns>
        private int SwAssemblyDoc_ComponentStateChangeNotify2(object componentModel, string CompName, short oldCompState,
            short newCompState)
        {
            // The new state is passed to the repository by component name; the old state and the
            // model object are not used.
            ComponentRepo.UpdateComponentStatus(CompName, newCompState);
            return 0;
        }

        public void Document_SOLIDWORKSPatternComponentAdded(object sender, Component2 e) { }

        private void Document_ComponentRenamed(object sender, Tuple<string, string> e) { }

        /// <summary>
        /// Called when [sub component suppression changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="componentModel">The component model.</param>
        public void OnSubComponentSuppressionChanged(
            object sender,
            Tuple<ModelDoc2, string, swComponentSuppressionState_e> componentModel)
        {

        }
        private void set_Unsaved_Assembly_Flag(GraphQLCodeGen.Types.Document parent)
        {
        }

        /// <summary>
        /// Handles the load from storage notification
        /// </summary>
        /// <returns></returns>
        private int SwAssemblyDoc_LoadFromStorageNotify()
        {
            return 0;
        }
    }
}
