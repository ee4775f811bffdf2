using NXOpen;
using PLM_CAD.Core.Models.Components;
using System.Linq;
using Unity;

namespace PLM_CAD_NX.Models.Component
{
    /// <summary>
    /// A node of the tree over NX: the work part at the top, then one node for each component of
    /// its assembly, made down the whole component tree with the top one.
    /// </summary>
    public class NxComponent : PLM_CAD.Core.Models.Components.Component
    {
        /// <summary>
        /// The node over the work part is known by the part's tag and the others by their assembly
        /// component's, as NX names them when it saves, selects or deletes. Nodes over the same file
        /// share its document.
        /// </summary>
        public NxComponent(IComponent parent, Part part, NXOpen.Assemblies.Component component, IUnityContainer container) : base(parent, container)
        {
            TagIdentifier = (parent == null ? part.Tag : component.Tag).ToString();
            var children = component?.GetChildren() ?? new NXOpen.Assemblies.Component[0];
            Document = ComponentRepo.AllComponents.OfType<NxComponent>().FirstOrDefault(c => c.Document?.LocalPath == part.FullPath)?.Document
                ?? new NxDocument(part, part.DrawingSheets.CurrentDrawingSheet != null ? DocumentType.Drawing : children.Any() ? DocumentType.Assembly : DocumentType.Part, container);
            ActiveConfiguration = ((NxDocument)Document).GetActiveConfiguration(this);
            ActiveConfiguration.Metadata.PropertyChanged += Metadata_PropertyChanged;
            Name = ActiveConfiguration.Metadata.Name + InstanceId;
            if (!ComponentRepo.Configurations.Contains(ActiveConfiguration))
            {
                ComponentRepo.Configurations.Add(ActiveConfiguration);
            }

            foreach (var child in children)
            {
                AddChild(new NxComponent(this, child.Prototype, child, container));
            }
            AssemblyRowData.ExpanderVisible = HasChildren;
            ChildrenLoaded = true;
        }

        public string TagIdentifier { get; }

        public Part NxBasePart => ((NxDocument)Document).NxBasePart;

        public override IConfiguration ActiveConfiguration { get; set; }

        public override IDocument Document { get; set; }

        public override bool ExcludeFromBOM => false;

        /// <summary>
        /// NX names a component after its part; its instances are told apart by their tags.
        /// </summary>
        public override string InstanceId => string.Empty;

        /// <summary>
        /// NX's events are the session's, attached once by the component manager.
        /// </summary>
        public override void AttachEventHandlers()
        {
        }

        public override void DetachEventHandlers()
        {
        }

        /// <summary>
        /// A part opened in NX, such as one opened from its component, becomes the part of the
        /// documents over its file in this tree.
        /// </summary>
        public void PartOpened(BasePart part)
        {
            foreach (var document in GetAllDocuments().OfType<NxDocument>().Where(d => part is Part && d.LocalPath == part.FullPath))
            {
                document.NxBasePart = (Part)part;
            }
        }
    }
}
