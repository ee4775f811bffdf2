using PLM_CAD.Core.Models.Components;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using NLog;
using Unity;
using DrawingDoc = SolidWorks.Interop.sldworks.DrawingDoc;

namespace PLM_CAD_SWX.Models.Documents
{
    /// <summary>
    /// A drawing inside the assembly tree; it is kept out of the bill of materials.
    /// </summary>
    public class SolidworksDrawing : SolidworksComponent
    {
        private DrawingDoc DrawingDoc { get; set; }

        public SolidworksDrawing(IComponent parent, IComponent2 component, IFeature feature, IUnityContainer container) : base(parent, component, feature, container)
        {
            // As-cast gives null when the component's model is not a drawing, rather than
            // throwing.
            DrawingDoc = component.GetModelDoc2() as DrawingDoc;
            AttachEventHandlers();
        }

        public override bool ExcludeFromBOM => true;

        /// <summary>
        /// A drawing in the tree gets no document of its own (Document stays unset), so the
        /// document handlers of parts and assemblies would fail for it; none is attached.
        /// </summary>
        public override void AttachEventHandlers()
        {
        }
        public override void DetachEventHandlers()
        {
        }
    }
}
