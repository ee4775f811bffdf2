/*
 * Attaches a SOLIDWORKS component to a SolidworksDocument, reusing one already known to the
 * component repository when possible. GetDocument derives the document type from the Component2
 * and defers to GetExistingDocumentOrCreate. A reused document that had no model receives the
 * newly available one. That model is then pushed into each instance's metadata, its part or
 * assembly reference, and its configuration. Finally the component joins the document's instances
 * and the suppression state is refreshed.
 */
using SolidWorks.Interop.sldworks;
using PLM_CAD.Core.Models.Components;
using PLM_CAD_SWX.Models.Documents;
using System.Linq;

namespace PLM_CAD_SWX.Extensions
{
    public static class SolidworksComponentExtension
    {
        public static ISolidworksDocument GetDocument(
            this SolidworksComponent part,
            IComponent2 component)
        {
            DocumentType type = component.GetSWType();
            return part.GetExistingDocumentOrCreate(component, type);
        }

        public static ISolidworksDocument GetExistingDocumentOrCreate(
            this SolidworksComponent part, 
            IComponent2 component, 
            DocumentType type
        )
        {
            SolidworksDocument doc = null;
            SolidworksComponent foundComponent = null;
            // Components with a file path are matched by the document's local path. Those without
            // a path are matched by comparing the active configuration's metadata name with Name2.
            if (!string.IsNullOrEmpty(component.GetPathName()))
            {
                foundComponent = (SolidworksComponent)part.ComponentRepo.AllComponents.ToList()
                    .FirstOrDefault(c => c.Document?.LocalPath == component.GetPathName());
            }
            else
            {
                foundComponent = (SolidworksComponent)part.ComponentRepo.AllComponents.ToList()
                    .FirstOrDefault(c => c.ActiveConfiguration?.Metadata.Name == component.Name2);
            }
            if (foundComponent == null)
            {
                // With no match, a new document wraps the Component2's model document, which may
                // be null, along with the path and the factory's container.
                doc = new SolidworksDocument((IModelDoc2)component.GetModelDoc2(), type, part.SolidworksComponentFactory.Container, component.GetPathName());
            }
            else
            {
                doc = (SolidworksDocument)foundComponent.Document;
                // A reused document is upgraded only when it has no model and the Component2 now
                // provides one; otherwise it is reused unchanged.
                if(doc.ModelDoc == null)
                {
                    IModelDoc2 newModelDoc = (IModelDoc2)component.GetModelDoc2();
                    if (newModelDoc != null)
                    {
                        doc.ModelDoc = newModelDoc;
                       
                        foreach (var comp in doc.ComponentInstances)
                        {
                            // Only empty references are filled, so instances that already hold a
                            // model keep it.
                            if (((SolidworksMetadata)comp.ActiveConfiguration.Metadata).SldwrksPart == null)
                            {
                                ((SolidworksMetadata)comp.ActiveConfiguration.Metadata).SldwrksPart = newModelDoc;
                            }
                        }
                        
                        // These casts expect every instance of a Part document to be a
                        // SolidworksPart and every instance of an Assembly document to be a
                        // SolidworksAssembly.
                        if (doc.Type == DocumentType.Part)
                        {
                            foreach (var comp in doc.ComponentInstances)
                            {
                                if (((SolidworksPart)comp).PartDoc == null)
                                {
                                    ((SolidworksPart)comp).PartDoc = (PartDoc)newModelDoc;
                                }
                            }
                        }
                        else if (doc.Type == DocumentType.Assembly)
                        {
                            foreach (var comp in doc.ComponentInstances)
                            {
                                if (((SolidworksAssembly)comp).AssemblyDoc == null)
                                {
                                    ((SolidworksAssembly)comp).AssemblyDoc = (AssemblyDoc)newModelDoc;
                                }
                            }
                        }

                        foreach (var item in doc.ComponentInstances)
                        {
                            // Instances whose configuration still lacks a SOLIDWORKS object are
                            // resolved again now that a model exists, through the Populate variant
                            // that matches the company setting. The rest reload custom properties,
                            // refresh the name, and rename the component as metadata name plus
                            // InstanceId.
                            if (((SolidworksConfiguration)item.ActiveConfiguration).SldConfig == null)
                            {
                                if (doc.CompanySettings.ConfigurationsEnabled)
                                {
                                    item.PopulateActiveConfiguration();
                                }
                                else
                                {
                                    item.PopulateActiveConfigurationDisabledConfigs();
                                }
                            }
                            else
                            {
                                item.ActiveConfiguration.Metadata.GetCustomProperties();
                                item.ActiveConfiguration.UpdateName(false);
                                item.Name = item.ActiveConfiguration.Metadata.Name + item.InstanceId;
                            }
                        }
                    }
                }
            }
            // The incoming component is added after the loops, so they never process it.
            // Suppression is refreshed for new and reused documents alike.
            doc.ComponentInstances.Add(part);
            doc.UpdateSuppressionState();
            return doc;
        }
    }
}
