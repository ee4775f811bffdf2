/*
 * Prism event carrying the ModelDoc2 that became the active document.
 */
using Prism.Events;
using SolidWorks.Interop.sldworks;

namespace PLM_CAD_SWX.Events
{
    public class SOLIDWORKSActiveDocumentChanged : PubSubEvent<ModelDoc2> { }
}
