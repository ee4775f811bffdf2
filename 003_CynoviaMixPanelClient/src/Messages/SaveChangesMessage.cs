/*
 * An event named "Save Changes" carrying two counts under the same keys ReleaseMessage uses.
 * Through IMixPanelClient, the attachmentCount argument arrives here as IncludedDocumentCount.
 */
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public class SaveChangesMessage : EventMessage
    {
        public SaveChangesMessage(MessageMetadata metadata, int includedDocumentCount, int releasedComponentCount) 
            : base("Save Changes", metadata)
        {
            IncludedDocumentCount = includedDocumentCount;
            ReleasedComponentCount = releasedComponentCount;
        }
        public int IncludedDocumentCount { get; private set; }
        
        public int ReleasedComponentCount { get; private set; }
        
        protected override void AddCustomProperties(Dictionary<string, object> properties)
        {
            // The property name and the sent key differ here: "Uploaded Item Count" carries
            // IncludedDocumentCount.
            properties.Add("Uploaded Item Count", IncludedDocumentCount);
            properties.Add("Released Component Count", ReleasedComponentCount);
        }
    }
}
