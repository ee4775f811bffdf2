/*
 * Prism event carrying the IDocument of a file that was opened.
 */
using PLM_CAD.Core.Models.Components;
using Prism.Events;

namespace PLM_CAD_SWX.Events
{
    public class SOLIDWORKSPdmFileOpened : PubSubEvent<IDocument> { }
}
