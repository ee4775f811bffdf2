/*
 * An event named "Pull Part" whose single extra property, "Type", holds the label of the
 * PullPartType, for example "Two Variable" for TwoVariable.
 */
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public class PullPartMessage : EventMessage
    {
        public PullPartMessage(MessageMetadata metadata, PullPartType type) : base("Pull Part", metadata)
        {
            Type = type;
        }

        public PullPartType Type { get; }
        
        protected override void AddCustomProperties(Dictionary<string, object> properties)
        {
            properties.Add("Type", Type.GetDescription());
        }
    }
}
