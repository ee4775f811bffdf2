/*
 * The contract for building each kind of EventMessage from caller values. MixPanelClient calls one
 * of these methods in every send, so an implementation must supply the metadata each message
 * needs.
 */
using System.Collections.Generic;

namespace Cynovia.MixPanel.Client.Messages
{
    public interface IMessageFactory
    {
        GenericEventMessage CreateGenericEventMessage(string eventName, Dictionary<string, object> additionalProperties = null);
        OpenModalMessage CreateOpenModalMessage(string modalName);
        PullPartMessage CreatePullPartMessage(PullPartType type);
        ReleaseMessage CreateReleaseMessage(string releaseName, int includedDocumentCount, int releasedComponentCount);
        SaveChangesMessage CreateSaveChangesMessage(int includedDocumentCount, int releasedComponentCount);
    }
}
