/*
 * An event named "Open Modal" that adds the caller's modal name under "Modal Name". A null name is
 * still added, with a null value.
 */
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public class OpenModalMessage : EventMessage
    {
        public OpenModalMessage(MessageMetadata metadata, string modalName) : base("Open Modal", metadata)
        {
            ModalName = modalName;
        }

        public string ModalName { get; private set; }
        
        protected override void AddCustomProperties(Dictionary<string, object> properties)
        {
            properties.Add("Modal Name", ModalName);
        }
    }
}
