/*
 * Prism event carrying the IComponent whose file has finished opening.
 */
using PLM_CAD.Core.Models.Components;
using PLM_CAD_SWX.Models.Documents;
using Prism.Events;

namespace PLM_CAD_SWX.Events
{
    public class SOLIDWORKSPdmFileFinishedOpening : PubSubEvent<IComponent> { }
}
