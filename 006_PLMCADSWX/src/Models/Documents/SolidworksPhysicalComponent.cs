/*
 * Models a part or assembly placed in a SOLIDWORKS tree and keeps that model in step with the CAD
 * application's document events. The constructor reads the suppression state, document,
 * lightweight flag and active configuration from the COM component. It then builds the display
 * name from the active configuration name followed by the instance id. AttachEventHandlers
 * subscribes the handler methods to the part or assembly document, and those handlers update
 * configurations, custom properties, selection, paths and names in the shared component
 * repository. Rename and Save As work runs on a background task whose failures are logged on the
 * captured synchronization context.
 */
using Microsoft.Win32;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using UIViewModels = PLM_CAD.Core.ViewModels;
using PLM_CAD_SWX.Extensions;
using PLM_CAD.Core.ViewModels;
using PLM_CAD.Core.Models;
using Swx = SolidWorks.Interop.sldworks;
using Log = NLog.LogManager;
using IEntity = SolidWorks.Interop.sldworks.IEntity;
using IComponent = PLM_CAD.Core.Models.Components.IComponent;

namespace PLM_CAD_SWX.Models.Documents
{
    public class SolidworksPhysicalComponent : SolidworksComponent
    {
        /// <summary>
        /// Named codes that the handlers compare with the integer entity, change and save type
        /// arguments passed in by the document events.
        /// </summary>
        private const int ConfigNotifyPreUpdateComponentInfo = 5;
        private const int NotifyEntityConfiguration = 1;
        private const int NotifyEntityComponent = 2;
        private const int NotifyEntityFeature = 3;
        private const int NotifyEntityDerivedConfiguration = 4;
        private const int NotifyEntityComponentInternal = 8;
        private const int SaveTypeSaveAs = 2;

        /// <summary>
        /// Holds the last value computed by the ExcludeFromBOM getter.
        /// </summary>
        bool excludeFromBOM;
        public NLog.Logger Logger { get; }
        public Swx.IComponent2 Component2 { get; }

        /// <summary>
        /// Recomputed on every read from the owning assembly document. A direct assembly parent is
        /// queried at once, and a folder parent walks up through folders to the nearest assembly. A
        /// null parent, any other parent type, or no component with this feature's name gives
        /// false.
        /// </summary>
        public override bool ExcludeFromBOM
        {
            get
            {
                var val = false;
                if (Parent != null)
                {
                    if(Parent.Document.Type == DocumentType.Assembly)
                    {
                        // The component is looked up by the feature's name, its instance name. If
                        // no component matches, the value stays false.
                        var comp = ((SolidworksAssembly)Parent).AssemblyDoc.GetComponentByName(Feature.Name);
                        if (comp != null) { val = comp.ExcludeFromBOM; }
                    }
                    else if(Parent.Document.Type == DocumentType.Folder)
                    {
                        SolidworksAssembly parentAsm = this.GetParentAssembly(this);
                        if(parentAsm != null)
                        {
                            var comp = parentAsm.AssemblyDoc.GetComponentByName(Feature.Name);
                            if (comp != null) { val = comp.ExcludeFromBOM; }
                        }
                    }
                }
                excludeFromBOM = val;
                return val;
            }
        }

        /// <summary>
        /// Recurses up through folder parents until it reaches an assembly, and returns null on
        /// meeting any other parent type. Each Parent on the way is dereferenced directly, so the
        /// chain must not reach a null parent.
        /// </summary>
        public SolidworksAssembly GetParentAssembly(IComponent comp)
        {
            if(comp.Parent.Document.Type == DocumentType.Folder)
            {
                 return GetParentAssembly(comp.Parent);
            }
            else if(comp.Parent.Document.Type == DocumentType.Assembly)
            {
                return (SolidworksAssembly)comp.Parent;
            }
            return null;
        }

        public SolidworksPhysicalComponent(IComponent parent, Swx.IComponent2 component, Swx.IFeature feature, IUnityContainer container) : base(parent, component, feature, container)
        {
            this.Component2 = component;
            Logger = LogManager.GetCurrentClassLogger();
            // This one raw code feeds both the suppression state and the lightweight flag below.
            var suppressionState = component.GetSuppression2();
            this.SuppressionState = GetSolidworksSuppressionState(suppressionState);
            Document = this.GetDocument(component);
            Document.IsComponentLightWeight = GetSolidworksLightweightState(suppressionState);
            // With configurations disabled a separate population path is used; either way
            // ActiveConfiguration must be set here, because the next line reads its metadata.
            if (CompanySettings.ConfigurationsEnabled) { this.PopulateActiveConfiguration(); }
            else{ this.PopulateActiveConfigurationDisabledConfigs(); }
            // The instance id is appended directly with no separator; delete and rename handlers
            // below match components by this same pattern.
            Name = ActiveConfiguration.Metadata.Name + InstanceId;
        }

        /// <summary>
        /// Attaches the handlers below to the part's or assembly's document (none while it is not
        /// loaded); the handlers already attached are removed first, so a second call adds none.
        /// </summary>
        public override void AttachEventHandlers()
        {
            DetachEventHandlers();
            // Parts and assemblies share the same handler methods, so the PartDoc_ names serve
            // both document kinds.
            if ((this as SolidworksPart)?.PartDoc is PartDoc part)
            {
                part.ActiveConfigurationChangedPostNotify += PartDoc_ActiveConfigurationChangedPostNotify;
                part.ConfigurationChangeNotify += PartDoc_ConfigurationChangeNotify;
                part.SuppressionStateChangeNotify += PartDoc_SuppressionStateChangeNotify;
                part.AddCustomPropertyNotify += PartDoc_AddCustomPropertyNotify;
                part.ChangeCustomPropertyNotify += PartDoc_ChangeCustomPropertyNotify;
                part.DeleteCustomPropertyNotify += PartDoc_DeleteCustomPropertyNotify;
                part.ClearSelectionsNotify += SwModelClearSelectionsNotify;
                part.UserSelectionPostNotify += SwModelUserSelectionPostNotify;
                part.DeleteItemNotify += swModel_DeleteItemNotify;
                part.RenameItemNotify += swModel_RenameItemNotify;
                part.FileSavePostNotify += SwModelDoc_FileSavePostNotify;
                part.SaveToStorageNotify += swModelDoc_SaveToStorageNotify;
                part.LoadFromStorageNotify += SwModel_LoadFromStorageNotify;
                part.DestroyNotify2 += SwModelDoc_DestroyNotify2;
            }
            else if ((this as SolidworksAssembly)?.AssemblyDoc is AssemblyDoc assembly)
            {
                assembly.ActiveConfigurationChangedPostNotify += PartDoc_ActiveConfigurationChangedPostNotify;
                assembly.ConfigurationChangeNotify += PartDoc_ConfigurationChangeNotify;
                assembly.SuppressionStateChangeNotify += PartDoc_SuppressionStateChangeNotify;
                assembly.AddCustomPropertyNotify += PartDoc_AddCustomPropertyNotify;
                assembly.ChangeCustomPropertyNotify += PartDoc_ChangeCustomPropertyNotify;
                assembly.DeleteCustomPropertyNotify += PartDoc_DeleteCustomPropertyNotify;
                assembly.ClearSelectionsNotify += SwModelClearSelectionsNotify;
                assembly.UserSelectionPostNotify += SwModelUserSelectionPostNotify;
                assembly.DeleteItemNotify += swModel_DeleteItemNotify;
                assembly.RenameItemNotify += swModel_RenameItemNotify;
                assembly.FileSavePostNotify += SwModelDoc_FileSavePostNotify;
                assembly.SaveToStorageNotify += swModelDoc_SaveToStorageNotify;
                assembly.LoadFromStorageNotify += SwModel_LoadFromStorageNotify;
                assembly.DestroyNotify2 += SwModelDoc_DestroyNotify2;
            }
        }

        /// <summary>
        /// Removes exactly the handlers that AttachEventHandlers adds, from whichever document is
        /// loaded now, and does nothing when none is loaded. It must stay in step with
        /// AttachEventHandlers, or a repeated attach would add a handler twice.
        /// </summary>
        public override void DetachEventHandlers()
        {
            if ((this as SolidworksPart)?.PartDoc is PartDoc part)
            {
                part.ActiveConfigurationChangedPostNotify -= PartDoc_ActiveConfigurationChangedPostNotify;
                part.ConfigurationChangeNotify -= PartDoc_ConfigurationChangeNotify;
                part.SuppressionStateChangeNotify -= PartDoc_SuppressionStateChangeNotify;
                part.AddCustomPropertyNotify -= PartDoc_AddCustomPropertyNotify;
                part.ChangeCustomPropertyNotify -= PartDoc_ChangeCustomPropertyNotify;
                part.DeleteCustomPropertyNotify -= PartDoc_DeleteCustomPropertyNotify;
                part.ClearSelectionsNotify -= SwModelClearSelectionsNotify;
                part.UserSelectionPostNotify -= SwModelUserSelectionPostNotify;
                part.DeleteItemNotify -= swModel_DeleteItemNotify;
                part.RenameItemNotify -= swModel_RenameItemNotify;
                part.FileSavePostNotify -= SwModelDoc_FileSavePostNotify;
                part.SaveToStorageNotify -= swModelDoc_SaveToStorageNotify;
                part.LoadFromStorageNotify -= SwModel_LoadFromStorageNotify;
                part.DestroyNotify2 -= SwModelDoc_DestroyNotify2;
            }
            else if ((this as SolidworksAssembly)?.AssemblyDoc is AssemblyDoc assembly)
            {
                assembly.ActiveConfigurationChangedPostNotify -= PartDoc_ActiveConfigurationChangedPostNotify;
                assembly.ConfigurationChangeNotify -= PartDoc_ConfigurationChangeNotify;
                assembly.SuppressionStateChangeNotify -= PartDoc_SuppressionStateChangeNotify;
                assembly.AddCustomPropertyNotify -= PartDoc_AddCustomPropertyNotify;
                assembly.ChangeCustomPropertyNotify -= PartDoc_ChangeCustomPropertyNotify;
                assembly.DeleteCustomPropertyNotify -= PartDoc_DeleteCustomPropertyNotify;
                assembly.ClearSelectionsNotify -= SwModelClearSelectionsNotify;
                assembly.UserSelectionPostNotify -= SwModelUserSelectionPostNotify;
                assembly.DeleteItemNotify -= swModel_DeleteItemNotify;
                assembly.RenameItemNotify -= swModel_RenameItemNotify;
                assembly.FileSavePostNotify -= SwModelDoc_FileSavePostNotify;
                assembly.SaveToStorageNotify -= swModelDoc_SaveToStorageNotify;
                assembly.LoadFromStorageNotify -= SwModel_LoadFromStorageNotify;
                assembly.DestroyNotify2 -= SwModelDoc_DestroyNotify2;
            }
        }

        /// <summary>
        /// Refreshes the local path from the COM component, which is needed after a rename or Save
        /// As. The PDM file state is refreshed only under the company PDM setting and only when a
        /// PDM file exists.
        /// </summary>
        public void UpdatePath()
        {
            var path = ComComponent.GetPathName();
            Document.LocalPath = path;
            if(CompanySettings.IsCynoviaOwnedPdm && Document.PdmFile != null)
            {
                Document.PdmFile.UpdateIsPdmFile();
            }
        }

        #region EventHandlers

        /// <summary>
        /// Like every handler here it returns 0 as the event result. While files are not being
        /// exported, an assembly has its expanded row collapsed and its children closed before the
        /// active configuration is repopulated.
        /// </summary>
        public int PartDoc_ActiveConfigurationChangedPostNotify()
        {
            if(ComponentRepo.ExportingFiles == false)
            {
                if (Document.Type == DocumentType.Assembly)
                {
                    //This checks if the asm is open so it can close it;
                    if (AssemblyRowData.IsExpanded)
                    {
                        AssemblyRowData.IsExpanded = false;
                    }
                    ((SolidworksAssembly)this).CloseAllChildren();
                }

                if (CompanySettings.ConfigurationsEnabled) { this.PopulateActiveConfiguration(); }
                else { this.PopulateActiveConfigurationDisabledConfigs(); }
            }
            return 0;
        }

        public int PartDoc_ConfigurationChangeNotify(string ConfigurationName, object Object, int ObjectType, int changeType)
        {
            // The pre-update notification code is ignored. Otherwise, outside exports, it acts
            // only when the notified configuration differs from the active one, then collapses and
            // repopulates as the post-notify handler above does.
            if(changeType != ConfigNotifyPreUpdateComponentInfo)
            {
                if (ComponentRepo.ExportingFiles == false)
                {
                    if (((SolidworksConfiguration)ActiveConfiguration).SldConfig.Name != ConfigurationName)
                    {
                        if(Document.Type == DocumentType.Assembly)
                        {
                            //This checks if the asm is open so it can close it;
                            if (AssemblyRowData.IsExpanded)
                            {
                                AssemblyRowData.IsExpanded = false;
                            }
                            ((SolidworksAssembly)this).CloseAllChildren();
                        }

                        if (CompanySettings.ConfigurationsEnabled) { this.PopulateActiveConfiguration(); }
                        else { this.PopulateActiveConfigurationDisabledConfigs(); }
                    }
                }
            }
            return 0;
        }

        public int PartDoc_SuppressionStateChangeNotify(SolidWorks.Interop.sldworks.Feature Feature, int NewSuppressionState, int PreviousSuppressionState, int ConfigurationOption, ref object ConfigurationNames)
        {
            // ConfigurationNames can arrive as configuration objects or as name strings, and both
            // branches apply the same test; any other shape is ignored. The repository is updated
            // only when the active configuration is among those named, the feature is a feature
            // folder, and its name lacks the __EndTag__ marker.
            if(ConfigurationNames is Swx.Configuration[] configs)
            {
                    if (configs.Any(c => c.Name == ((SolidworksConfiguration)ActiveConfiguration).SldConfig.Name) && Feature.GetSpecificFeature2() is FeatureFolder && !Feature.Name.Contains("__EndTag__"))
                {
                    // Applies the new raw state to every repository component whose feature
                    // carries this folder's name.
                    ComponentRepo.UpdateComponentStatus(Feature.Name, NewSuppressionState);
                }
            }
            else if(ConfigurationNames is string[] strArrConfigs)
            {
                    if (strArrConfigs.Any(c => c == ((SolidworksConfiguration)ActiveConfiguration).SldConfig.Name) && Feature.GetSpecificFeature2() is FeatureFolder && !Feature.Name.Contains("__EndTag__"))
                {
                    ComponentRepo.UpdateComponentStatus(Feature.Name, NewSuppressionState);
                }
            }
            return 0;
        }

        public int PartDoc_DeleteCustomPropertyNotify(string propName, string configurationName, string value, int valueType)
        {
            // Only the configuration whose CAD name matches loses the property; an unknown
            // configuration name changes nothing.
            if (Document.Configurations.Any(c => ((SolidworksConfiguration)c).SldConfig.Name == configurationName))
            {
                Document.Configurations.First(c => ((SolidworksConfiguration)c).SldConfig.Name == configurationName).Metadata.RemoveSupportedCustomPropertyByKey(propName);
            }
            return 0;
        }

        public int PartDoc_ChangeCustomPropertyNotify(string propName, string configurationName, string oldValue, string newValue, int valueType)
        {
            if (Document.Configurations.Any(c => ((SolidworksConfiguration)c).SldConfig.Name == configurationName))
            {
                var config = Document.Configurations.First(c => ((SolidworksConfiguration)c).SldConfig.Name == configurationName);
                // A new value containing @ is replaced by the value GetSWXPropertyValue reads
                // through the active configuration's custom property manager. If that manager is
                // null, the raw value is kept and an error is logged.
                if(newValue.Contains("@"))
                {
                    var cpm = ((SolidworksMetadata)ActiveConfiguration.Metadata).GetCustomPropertyManagerCOM();
                    if(cpm != null)
                    {
                        newValue = ((SolidworksMetadata)config.Metadata).GetSWXPropertyValue(propName, cpm);
                    }
                    else { Logger.Error($"Failed to update custom property {propName} Custom Property Manager was null"); }
                }
                config.Metadata.UpdateSupportedCustomPropertyByKey(propName, newValue);
                // The active configuration's name is refreshed after any property change, even one
                // made on another configuration.
                ActiveConfiguration.UpdateName();

            }
            return 0;
        }

        public int PartDoc_AddCustomPropertyNotify(string propName, string configurationName, string value, int valueType)
        {
            if (Document.Configurations.Any(c => ((SolidworksConfiguration)c).SldConfig.Name == configurationName))
            {
                var config = Document.Configurations.First(c => ((SolidworksConfiguration)c).SldConfig.Name == configurationName);
                if (config != null)
                {
                    // Handled the same way as in the change handler, except that the active
                    // configuration's name is not refreshed afterwards.
                    if (value.Contains("@"))
                    {
                        var cpm = ((SolidworksMetadata)ActiveConfiguration.Metadata).GetCustomPropertyManagerCOM();
                        if (cpm != null)
                        {
                            value = ((SolidworksMetadata)config.Metadata).GetSWXPropertyValue(propName, cpm);
                        }
                        else { Logger.Error($"Failed to proccess added custom property {propName} Custom Property Manager was null"); }
                    }
                    config.Metadata.UpdateSupportedCustomPropertyByKey(propName, value);
                }
            }
            return 0;
        }

        public int SwModelClearSelectionsNotify()
        {
            // A cleared selection in the CAD tool deselects every component in the repository.
            ComponentRepo.DeselectAll();
            return 0;
        }

        public int swModel_DeleteItemNotify(int EntityType, string itemName)
        {
            switch (EntityType)
            {
                case NotifyEntityComponent:
                case NotifyEntityComponentInternal:
                case NotifyEntityFeature:
                    {
                        // With CPN file renaming on, a component matches when its file name
                        // without extension followed by its instance id equals itemName; otherwise
                        // its Name must equal itemName. Only the first match is closed.
                        if (CompanySettings.ShouldRenameFileToCpn)
                        {
                            foreach (var comp in ComponentRepo.AllComponents)
                            {
                                if ((Path.GetFileNameWithoutExtension(comp.Document.LocalPath) + comp.InstanceId) == itemName)
                                {
                                    comp.Close();
                                    return 0;
                                }
                            }
                        }
                        else
                        {
                            var comp = ComponentRepo.AllComponents.FirstOrDefault(c => c.Name == itemName);
                            if (comp != null)
                            {
                                comp.Close();
                                return 0;
                            }
                        }
                        break;
                    }
                case NotifyEntityConfiguration:
                case NotifyEntityDerivedConfiguration:
                {
                    // The CAD tool's Default configuration is looked up under the document's file
                    // name instead.
                    if (itemName == "Default") { itemName = Document.FileNameWithoutExtension; }
                    var config = Document.Configurations.FirstOrDefault(c => c.Metadata.Name == itemName);
                    Document.Configurations.Remove(config);
                    break;
                }
            }
            return 0;
        }

        public int swModel_RenameItemNotify(int EntityType, string oldPath, string NewName)
        {
            // Covers a component or feature rename, or any rename whose oldPath is an existing
            // file. Every component whose name starts with the old base name gets its
            // configuration name, path and display name refreshed on a background task.
            if (EntityType == NotifyEntityComponent || EntityType == NotifyEntityFeature || File.Exists(oldPath))
            {
                Task.Run(async () =>
                {
                    // Strips a trailing dash and digits: for example, C:\x\Bracket-2.sldprt gives
                    // Bracket, which then matches Bracket-1 and bracket-3 because the prefix test
                    // ignores case.
                    var baseOldName = System.Text.RegularExpressions.Regex.Replace(Path.GetFileNameWithoutExtension(oldPath), @"-\d+$", "");
                    // ToList takes the matches before any of them are renamed.
                    foreach (var comp in ComponentRepo.AllComponents.Where(c => c.Name.StartsWith(baseOldName, StringComparison.OrdinalIgnoreCase)).ToList())
                    {
                        if (comp is SolidworksPhysicalComponent solidworksComp)
                        {
                            solidworksComp.ActiveConfiguration.UpdateName();
                            solidworksComp.UpdatePath();
                            solidworksComp.Name = solidworksComp.ActiveConfiguration.Metadata.Name + solidworksComp.InstanceId;
                        }
                    }
                }).ContinueWith((task) =>
                {
                    if (task.Exception != null)
                    {
                        Logger.Error(task.Exception);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else if(EntityType == NotifyEntityConfiguration)
            {
                // For the Default configuration the lookup key becomes the file name, except in
                // one case. When CPN renaming is on, some configuration has a CPN, and one has
                // Default as its custom property name, that one is renamed directly and the method
                // returns.
                if(oldPath == "Default") {
                    if (CompanySettings.ShouldRenameFileToCpn)
                    {
                        if (Document.Configurations.Any(c => !String.IsNullOrEmpty(c.Metadata.Cpn)))
                        {
                            if (Document.Configurations.Any(c => c.Metadata.CustomPropertyName == oldPath))
                            {
                                Document.Configurations.First(c => c.Metadata.CustomPropertyName == oldPath).UpdateName(true);
                                return 0;
                            }
                            else { oldPath = Path.GetFileNameWithoutExtension(Document.LocalPath); }
                        }
                        else
                        {
                            oldPath = Path.GetFileNameWithoutExtension(Document.LocalPath);
                        }
                    }
                    else
                    {
                        oldPath = Path.GetFileNameWithoutExtension(Document.LocalPath);
                    }
                }
                var config = Document.Configurations.FirstOrDefault(c => c.Metadata.Name == oldPath);
                if (config != null)
                {
                    config.UpdateName(true);
                    // Renaming the active configuration also rebuilds this component's display
                    // name.
                    if (ActiveConfiguration == config) { Name = ActiveConfiguration.Metadata.Name + InstanceId; }
                }
            }
            return 0;
        }

        //swSaveAs
        public int SwModelDoc_FileSavePostNotify(int saveType, string FileName)
        {
            // Only Save As is handled. On a background task the path is refreshed and
            // configurations are reloaded when their count differs. Each configuration then has
            // its custom properties cleared, its name updated and its read-only state relinked,
            // before the display name is rebuilt.
            if(saveType == SaveTypeSaveAs)
            {
                Task.Run(async () =>
                {
                    UpdatePath();
                    if(Document.ConfigurationCount != Document.Configurations.Count)
                    {
                        Document.GetAllConfigurations();
                    }
                    foreach (var config in Document.Configurations.ToList())
                    {
                        config.Metadata.ClearCustomProperties(true);
                        config.UpdateName();
                        ComponentRepo.UnlinkUpdateReadOnlyState(config);
                    }
                    Name = ActiveConfiguration.Metadata.Name + InstanceId;
                }).ContinueWith((task) => {
                    if (task.Exception != null)
                    {
                        Logger.Error(task.Exception);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            return 0;
        }

        public int swModelDoc_SaveToStorageNotify()
        {
            // Storage save and load notifications need no action here.
            return 0;
        }
        public int SwModel_LoadFromStorageNotify()
        {
            return 0;
        }

        public int SwModelUserSelectionPostNotify()
        {
            try
            {
                // The names selected in the CAD tool are forwarded to the repository, or null when
                // there is no model document. Any exception is swallowed, so the event still
                // returns 0.
                ComponentRepo.SelectComponentsByName(((SolidworksDocument)Document).ModelDoc?.GetSelectedItemNames());
            }
            catch(Exception)
            { }
            return 0;
        }
        #endregion
        public void Document_SOLIDWORKSTreeViewComponentSelected(object sender, Swx.Component2 e)
        {
            // Republishes a tree selection from the CAD tool as a
            // SOLIDWORKSTreeViewComponentSelectedChanged event through the event aggregator.
            EventAggregator.GetEvent<Events.SOLIDWORKSTreeViewComponentSelectedChanged>().Publish(e);
        }

        public void set_Unsaved_Part_Flag(Document parent)
        {
        }
    }
}
