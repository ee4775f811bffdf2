/*
 * An event named "Release" that adds three properties: the release name and two counts. The counts
 * are stored as int, so they serialize as JSON numbers.
 */
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public class ReleaseMessage : EventMessage
    {
        public ReleaseMessage(MessageMetadata metadata, string releaseName, int includedDocumentCount, int releasedComponentCount) 
            : base("Release", metadata)
        {
            ReleaseName = releaseName;
            IncludedDocumentCount = includedDocumentCount;
            ReleasedComponentCount = releasedComponentCount;
        }

        public string ReleaseName { get; private set; }
        
        public int IncludedDocumentCount { get; private set; }
        
        public int ReleasedComponentCount { get; private set; }
        
        protected override void AddCustomProperties(Dictionary<string, object> properties)
        {
            properties.Add("Release Name", ReleaseName);
            // IncludedDocumentCount is sent under the key "Uploaded Item Count", not under a key
            // matching its own name.
            properties.Add("Uploaded Item Count", IncludedDocumentCount);
            properties.Add("Released Component Count", ReleasedComponentCount);
        }
    }
}
