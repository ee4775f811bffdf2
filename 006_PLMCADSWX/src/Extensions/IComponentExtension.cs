/*
 * Builds PLM components from SOLIDWORKS models and keeps their configuration state in step.
 * MakeSolidworksChildForAssembly turns an assembly's Component2 into a child component, preferring
 * the component's own model document. GetActiveConfigName picks the configuration name a component
 * should use. It takes that name from the parent assembly's active configuration, from the
 * document's own active configuration, or from the Component2's referenced configuration. The two
 * Populate methods use that name to find or create a SolidworksConfiguration in the component's
 * document and make it active. They then rename the component as metadata name plus instance id
 * and update the component repository's configuration list.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD_SWX.Models.Documents;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.sldworks;
using static PLM_CAD_SWX.Extensions.IFeatureExtension;
using System;
using System.Linq;
using PLM_CAD.Core.Repositories;
using System.Collections.Concurrent;
using Configuration = SolidWorks.Interop.sldworks.Configuration;

namespace PLM_CAD_SWX.Extensions
{
    public static class IComponentExtension
    {
        /// <summary>
        /// Builds the child from the component's loaded model document when there is one. When none
        /// is loaded and settings allow lightweight files, it asks GetModelDocLightweight for one.
        /// Only if that also yields null is the child built from the Component2 itself; both paths
        /// pass the parent's container.
        /// </summary>
        public static ISolidworksComponent MakeSolidworksChildForAssembly(
            this IComponent parent,
            Component2 featType,
            IFeature feature,
            SolidWorks.Interop.sldworks.SldWorks SOLIDWORKS
        )
        {
            var modelDoc = (IModelDoc2)featType.GetModelDoc2();
            if (modelDoc == null && parent.ApplicationSettings.LoadLightWeightFiles) { modelDoc = featType.GetModelDocLightweight(SOLIDWORKS); }
            if (modelDoc != null) { return modelDoc.GetSolidworksComponent(feature, parent, parent.Container); }
            return featType.GetSolidworksComponent(feature, parent, parent.Container);
        }

        /// <summary>
        /// Runs when configurations are disabled. It acts only when the active configuration's
        /// SOLIDWORKS name differs from the name GetActiveConfigName reports. It then swaps in a
        /// matching or new SolidworksConfiguration and carries the previous configuration's
        /// metadata over to it.
        /// </summary>
        public static void PopulateActiveConfigurationDisabledConfigs(this IComponent component)
        {
            // The cast through object reaches the SOLIDWORKS configuration name. A missing active
            // configuration or SldConfig gives null, and if the resolved name is also null the
            // method does nothing.
            string solidworksConfigName = ((SolidworksConfiguration)(object)component.ActiveConfiguration)?.SldConfig?.Name;
            var activeConfigName = component.GetActiveConfigName();
            if (activeConfigName != solidworksConfigName)
            {
                bool isDefault = false;
                // Only a configuration named exactly "Default" is flagged as default, and the flag
                // is used only when a new configuration is created.
                if (activeConfigName ==  "Default")
                {
                    isDefault = true;
                }
                var oldConfig = component.ActiveConfiguration;
                // Matches document configurations by their SOLIDWORKS name. The same search is
                // repeated below to fetch the match.
                if (component.Document.Configurations.FirstOrDefault(c => ((SolidworksConfiguration)c).SldConfig?.Name == activeConfigName) != null)
                {
                    var config = component.Document.Configurations.FirstOrDefault(c => ((SolidworksConfiguration)c).SldConfig?.Name == activeConfigName);
                    // A matched configuration can still lack its SOLIDWORKS object. It is filled
                    // from the document's model by name and stays null when ModelDoc is null.
                    if (((SolidworksConfiguration)config).SldConfig == null)
                    {
                        Configuration sldConfig = (Configuration)((SolidworksDocument)component.Document).ModelDoc?.GetConfigurationByName(activeConfigName);
                        ((SolidworksConfiguration)config).SldConfig = sldConfig;
                    }

                    // The component name is the metadata name followed by InstanceId, e.g.
                    // metadata name Bracket with instance id 2 gives Bracket2.
                    component.Name = config.Metadata.Name + component.InstanceId;
                    component.ActiveConfiguration = config;

                    // The new active configuration takes the previous configuration's metadata
                    // object, so both share it afterwards.
                    if(oldConfig != null)
                    {
                        component.ActiveConfiguration.Metadata = oldConfig.Metadata;
                    }
                    // Keeps the component from being listed twice under the configuration.
                    if (!component.ActiveConfiguration.Components.Contains(component))
                    {
                        component.ActiveConfiguration.Components.Add(component);
                    }
                    //add if document configs do not have the metadata.Name
                    if (component.ComponentRepo.Configurations.FirstOrDefault(c => c.Metadata.Name == component.ActiveConfiguration?.Metadata.Name) == null)
                    {
                        // The repository list swaps the old configuration for the new one only
                        // when no entry already has the new metadata name; otherwise the list is
                        // left unchanged.
                        component.ComponentRepo.Configurations.Add(component.ActiveConfiguration);
                        component.ComponentRepo.Configurations.Remove(oldConfig);
                    }
                }
                else
                {
                    // No document configuration has this SOLIDWORKS name, so a new one is built
                    // from the model's configuration of that name and added to the document. That
                    // configuration is null when ModelDoc is null.
                    Configuration sldConfig = (Configuration)((SolidworksDocument)component.Document).ModelDoc?.GetConfigurationByName(activeConfigName);
                    var newConfig = new SolidworksConfiguration(component.Container, component.Document,
                        component, sldConfig, isDefault);
                    component.Name = newConfig.Metadata.Name + component.InstanceId;
                    component.ActiveConfiguration = newConfig;
                    if (oldConfig != null)
                    {
                        component.ActiveConfiguration.Metadata = oldConfig.Metadata;
                    }
                    if (component.ComponentRepo.Configurations.FirstOrDefault(c => c.Metadata.Name == component.ActiveConfiguration?.Metadata.Name) == null)
                    {
                        component.ComponentRepo.Configurations.Add(component.ActiveConfiguration);
                        component.ComponentRepo.Configurations.Remove(oldConfig);
                    }
                    component.Document.Configurations.Add(component.ActiveConfiguration);
                    // Renames the component again because the metadata was replaced after the
                    // first rename, so the name now follows the metadata that is actually
                    // attached.
                    component.Name = component.ActiveConfiguration.Metadata.Name + component.InstanceId;
                }
            }
        }

        /// <summary>
        /// Resolves the configuration name in several ways. For a loaded child with a feature, it
        /// takes the name that the parent assembly's active configuration assigns to that feature.
        /// If the parent's model is not loaded, it asks the assembly found by GetParentAssembly,
        /// falling back to the feature name. A top-level component uses its own active
        /// configuration name, and an unloaded one uses the Component2's referenced configuration.
        /// Nulls along the way yield null.
        /// </summary>
        public static string GetActiveConfigName(this IComponent comp)
        {
            string selectedConfigName = null;
            if (((SolidworksDocument)comp.Document).ModelDoc != null)
            {
                // The direct casts require a SolidworksPhysicalComponent; any other component type
                // throws InvalidCastException here.
                if (comp.Parent != null && ((SolidworksPhysicalComponent)comp).Feature != null)
                {
                    var featName = ((SolidworksPhysicalComponent)comp).Feature?.Name;
                    if (((SolidworksDocument)comp.Parent?.Document).ModelDoc != null)
                    {
                        selectedConfigName = ((SolidworksDocument)comp.Parent.Document).ModelDoc?.ConfigurationManager?.ActiveConfiguration?.GetComponentConfigName(featName);
                    }
                    else
                    {
                        // The parent's model is not loaded. For an assembly parent the name comes
                        // from the assembly GetParentAssembly returns, and otherwise the feature
                        // name stands in.
                        if (((SolidworksDocument)comp.Parent?.Document).Type == DocumentType.Assembly)
                        {
                            var activeAssembly = ((SolidworksPhysicalComponent)comp).GetParentAssembly(comp);
                            if (activeAssembly != null)
                            {
                                selectedConfigName = ((SolidworksDocument)activeAssembly.Document).ModelDoc?.ConfigurationManager?.ActiveConfiguration
                                    ?.GetComponentConfigName(featName);
                            }
                            else
                            {
                                selectedConfigName = featName;
                            }
                        }
                        else
                        {
                            selectedConfigName = featName;
                        }
                    }
                }
                else
                {
                    //this scenario is for when the top level components reference configuration
                    selectedConfigName = ((SolidworksDocument)comp.Document).ModelDoc?.ConfigurationManager?.ActiveConfiguration?.Name;
                }
                
            }
            else
            {
                selectedConfigName = ((SolidworksPhysicalComponent)comp).Component2?.ReferencedConfiguration;
            }
            return selectedConfigName;
        }

        /// <summary>
        /// Runs when configurations are enabled. It binds the component to the document
        /// configuration whose metadata name matches the resolved name and creates one when none
        /// exists. It then drops the previous configuration from the repository if no component
        /// still uses its name.
        /// </summary>
        public static void PopulateActiveConfiguration(this IComponent comp)
        {
            string activeConfigName = GetActiveConfigName(comp);
            bool isDefault = false;
            // Keeps the SOLIDWORKS name, because for "Default" activeConfigName is replaced by a
            // metadata name while the model lookups below still need the original.
            string currentActiveConfigName = activeConfigName;
            // "Default" maps to the metadata name of the configuration already bound to the
            // SOLIDWORKS Default, or else to the document file name without extension. For
            // example, Bracket.sldprt with no bound Default is then matched as "Bracket".
            if (activeConfigName == "Default")
            {
                isDefault = true;

                if (comp.Document.Configurations.Any(c => ((SolidworksConfiguration)c).SldConfig?.Name == activeConfigName))
                {
                    activeConfigName = comp.Document.Configurations.First(c => ((SolidworksConfiguration)c).SldConfig?.Name == activeConfigName).Metadata.Name;
                }
                else
                {
                    activeConfigName = comp.Document.FileNameWithoutExtension;
                }
            }
            PLM_CAD.Core.Models.Components.IConfiguration oldConfig = null;
            // Unlike the disabled-configurations variant, this match is by metadata name.
            if (comp.Document.Configurations.FirstOrDefault(c => c.Metadata.Name == activeConfigName) != null)
            {
                oldConfig = comp.ActiveConfiguration;
                var compActiveConfig = comp.Document.Configurations
                    .FirstOrDefault(c => c.Metadata.Name == activeConfigName);
                // Fills a missing SOLIDWORKS configuration using the original name, which may
                // differ from the metadata name for "Default".
                if (((SolidworksConfiguration)compActiveConfig).SldConfig == null)
                {
                    Configuration sldConfig = (Configuration)((SolidworksDocument)comp.Document).ModelDoc?.GetConfigurationByName(currentActiveConfigName);
                    ((SolidworksConfiguration)compActiveConfig).SldConfig = sldConfig;
                }
                comp.Name = compActiveConfig.Metadata.Name + comp.InstanceId;
                comp.ActiveConfiguration = compActiveConfig;

                if (!comp.ActiveConfiguration.Components.Contains(comp))
                {
                    comp.ActiveConfiguration.Components.Add(comp);
                }

                //add if document configs do not have the metadata.Name
                if (comp.ComponentRepo.Configurations.FirstOrDefault(c => c.Metadata.Name == activeConfigName) == null)
                {
                    // The repository receives this configuration only when no entry already has
                    // the same metadata name, which avoids duplicates by name.
                    comp.ComponentRepo.Configurations.Add(comp.ActiveConfiguration);
                }

                // Only this reuse branch reloads custom properties here.
                comp.ActiveConfiguration.Metadata.GetCustomProperties();
            }
            else
            {
                oldConfig = comp.ActiveConfiguration;
                // The model's configuration is looked up by the original SOLIDWORKS name and is
                // null when ModelDoc is null.
                Configuration sldConfig = (Configuration)((SolidworksDocument)comp.Document).ModelDoc?.GetConfigurationByName(currentActiveConfigName);
                var newConfig = new SolidworksConfiguration(comp.Container, comp.Document,
                    comp, sldConfig, isDefault);
                comp.Name = newConfig.Metadata.Name + comp.InstanceId;
                comp.ActiveConfiguration = newConfig;

                if (comp.ComponentRepo.Configurations.FirstOrDefault(c => c.Metadata.Name == activeConfigName) == null)
                {
                    comp.ComponentRepo.Configurations.Add(comp.ActiveConfiguration);
                }

                // Registering the new configuration on the document lets later instances of the
                // same document find it by metadata name.
                comp.Document.Configurations.Add(comp.ActiveConfiguration);
            }
            if (oldConfig != null)
            {
                // The old configuration is removed only when no component in the repository still
                // has an active configuration with its metadata name. When the old and new
                // configurations share a name, it is therefore kept.
                if (!comp.ComponentRepo.AllComponents.Any(c => c.ActiveConfiguration?.Metadata.Name == oldConfig?.Metadata.Name))
                {
                    comp.ComponentRepo.Configurations.Remove(oldConfig);
                }
                
            }
        }
    }
}
