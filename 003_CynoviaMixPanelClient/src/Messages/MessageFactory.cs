/*
 * Builds each kind of event message around a single MessageMetadata instance given at
 * construction. Every Create method passes that same metadata to the message constructor along
 * with the caller's values. The user and version fields are therefore identical across all
 * messages from one factory.
 */
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public class MessageFactory : IMessageFactory
    {
        /// <summary>
        /// The metadata is not checked here. A null value only surfaces as NullReferenceException
        /// inside the EventMessage constructor, when a Create method first runs.
        /// </summary>
        public MessageFactory(MessageMetadata metadata)
        {
            MessageMetadata = metadata;
        }

        public MessageMetadata MessageMetadata { get; }

        public GenericEventMessage CreateGenericEventMessage(string eventName, Dictionary<string, object> additionalProperties = null)
        {
            // This matches the fallback in GenericEventMessage's constructor, so either path
            // yields a message with only the base properties.
            additionalProperties = additionalProperties ?? new Dictionary<string, object>();
            return new GenericEventMessage(eventName, MessageMetadata, additionalProperties);
        }
        
        public PullPartMessage CreatePullPartMessage(PullPartType type)
        {
            return new PullPartMessage(MessageMetadata, type);
        }

        public OpenModalMessage CreateOpenModalMessage(string modalName)
        {
            return new OpenModalMessage(MessageMetadata, modalName);
        }
        
        public ReleaseMessage CreateReleaseMessage(string releaseName, int includedDocumentCount, int releasedComponentCount)
        {
            return new ReleaseMessage(MessageMetadata, releaseName, includedDocumentCount, releasedComponentCount);
        }

        public SaveChangesMessage CreateSaveChangesMessage(int includedDocumentCount, int releasedComponentCount)
        {
            return new SaveChangesMessage(MessageMetadata, includedDocumentCount, releasedComponentCount);
        }
    }
}
