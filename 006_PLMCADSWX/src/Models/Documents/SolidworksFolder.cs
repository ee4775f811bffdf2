/*
 * Builds the tree node for a feature folder. The base gets no component, and the node's document
 * is a FolderDocument named after the feature. Children come from
 * SolidworksFolderExtension.GetFolderContents, and the suppression state is read from the feature.
 * The node is left out of the BOM, and its event handler methods do nothing.
 */
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.ViewModels;
using PLM_CAD_SWX.Extensions;
using SolidWorks.Interop.sldworks;
using Unity;

namespace PLM_CAD_SWX.Models.Documents
{
    public class SolidworksFolder : SolidworksComponent, IComponentContainer
    {
        private string name = string.Empty;
        public SolidworksFolder(IComponent parent, IUnityContainer container, IFeature feature) : base(parent, null, feature, container)
        {
            Name = feature.Name;
            // Create the Folder document
            Document = new FolderDocument(Container, feature.Name, DocumentType.Folder, null);
            // Get the children in the folder
            Children.AddRange(SolidworksFolderExtension.GetFolderContents(this));

            // Get the supression state of the folder
            SuppressionState = IFeatureExtension.GetFeatureSuppression(feature);

            AttachEventHandlers();
            // The expander is shown only when the folder has at least one child, so an empty
            // folder shows no expander.
            if (Children.Count > 0)
            {
                AssemblyRowData.ExpanderVisible = true;
            }
        }
        public override string Name { get => name; set => SetProperty(ref name, value); }
        public override bool ExcludeFromBOM => true;
        public override void AttachEventHandlers()
        {
        }
        public override void DetachEventHandlers()
        {
        }
    }
} 
