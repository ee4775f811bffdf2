/*
 * An event with a caller-chosen name whose extra properties come from a dictionary. A null
 * dictionary becomes an empty one, which leaves only the base properties.
 */
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public class GenericEventMessage : EventMessage
    {
        /// <summary>
        /// This keeps the caller's dictionary itself, so changes the caller makes before
        /// ToDictionary runs show up in the sent event.
        /// </summary>
        private readonly Dictionary<string, object> _additionalProperties;

        public GenericEventMessage(string eventName, MessageMetadata metadata, Dictionary<string, object> additionalProperties) 
            : base(eventName, metadata)
        {
            _additionalProperties = additionalProperties ?? new Dictionary<string, object>();
        }
        
        protected override void AddCustomProperties(Dictionary<string, object> properties)
        {
            foreach (var kvp in _additionalProperties)
            {
                // A key that matches a base property, for example "token", throws
                // ArgumentException and aborts the whole ToDictionary call.
                properties.Add(kvp.Key, kvp.Value);
            }
        }
    }
}
