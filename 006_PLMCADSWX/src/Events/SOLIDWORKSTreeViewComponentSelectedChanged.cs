/*
 * Prism event carrying the Component2 selected in the tree view.
 */
using Prism.Events;
using SolidWorks.Interop.sldworks;

namespace PLM_CAD_SWX.Events
{
    public class SOLIDWORKSTreeViewComponentSelectedChanged: PubSubEvent<Component2> { }
}
