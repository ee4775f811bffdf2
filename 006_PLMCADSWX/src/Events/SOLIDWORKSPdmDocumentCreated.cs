/*
 * Prism event published with a single string payload for a created document.
 */
using Prism.Events;

namespace PLM_CAD_SWX.Events
{
    public class SOLIDWORKSPdmDocumentCreated : PubSubEvent<string> { }
}
