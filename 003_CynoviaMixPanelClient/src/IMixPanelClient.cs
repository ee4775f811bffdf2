/*
 * The public surface for sending tracked events, one method per kind of event plus a generic one.
 * Initialize must come first, because the implementation stores the client and factory there and
 * every send builds its message through that factory.
 */
using Cynovia.MixPanel.Client.Messages;
using RestSharp;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Cynovia.MixPanel.Client
{
    public interface IMixPanelClient
    {
        void Initialize(IRestClient client, IMessageFactory factory, CancellationToken cancellationToken);
        Task SendGenericMessageAsync(string messageName, Dictionary<string, object> properties = null);
        Task SendOpenModalMessage(string modalName);
        Task SendPullPartMessage(PullPartType type);
        Task SendReleaseMessageAsync(string releaseName, int includedDocumentCount, int releasedComponentCount);
        Task SendSaveChangesMessageAsync(int attachmentCount, int componentCount);
    }
}
