/*
 * Tree node for a part: on construction it keeps the component's model document as a PartDoc, or
 * null if the cast fails, and then attaches event handlers.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.Suppliers;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using System;
using Unity;

namespace PLM_CAD_SWX.Models.Documents
{
    public class SolidworksPart : SolidworksPhysicalComponent
    {
        public PartDoc PartDoc { get; set; }
        public SolidworksPart(IComponent parent, IComponent2 component, IFeature feature, IUnityContainer container) : base(parent, component, feature, container)
        {
            PartDoc = component.GetModelDoc2() as PartDoc;
            AttachEventHandlers();
        }
        public event EventHandler<Component2> SOLIDWORKSTreeViewComponentSelected;
    }
}
