/*
 * Sends analytics events to the Mixpanel track endpoint through RestSharp. Initialize must run
 * first. It stores the REST client and points it at the track URL, and it also stores the message
 * factory and a cancellation token shared by all later sends. Each public send method asks the
 * factory for the matching EventMessage and hands it to SendEventAsync. That method turns the
 * message into a dictionary, serializes it with Json.NET, wraps it in a one-element JSON array and
 * posts it. Results are only printed to the console, and send errors are never thrown back to
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Cynovia.MixPanel.Client.Messages;
using RestSharp;

namespace Cynovia.MixPanel.Client
{
    public class MixPanelClient : IMixPanelClient
    {
        private IRestClient _client;

        private IMessageFactory _factory;

        private CancellationToken _cancellationToken;

        private const string BaseUrl = "https://api.mixpanel.com/track";
        
        public void Initialize(IRestClient client, IMessageFactory factory, CancellationToken cancellationToken)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
            // This overwrites any BaseUrl the caller already set on the injected client.
            _client.BaseUrl = new Uri(BaseUrl);
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _cancellationToken = cancellationToken;
        }

        /// <summary>
        /// This is null until Initialize runs. A send before then throws NullReferenceException
        /// from the returned task, because the factory call sits outside SendEventAsync's try
        /// block.
        /// </summary>
        public IMessageFactory Factory => _factory;
        
        public async Task SendGenericMessageAsync(string messageName, Dictionary<string, object> properties = null)
        {
            var message = Factory.CreateGenericEventMessage(messageName, properties);
            await SendEventAsync(message);
        }

        public async Task SendPullPartMessage(PullPartType type)
        {
            var message = Factory.CreatePullPartMessage(type);
            await SendEventAsync(message);
        }

        public async Task SendOpenModalMessage(string modalName)
        {
            var message = Factory.CreateOpenModalMessage(modalName);
            await SendEventAsync(message);
        }
        
        public async Task SendReleaseMessageAsync(string releaseName, int includedDocumentCount, int releasedComponentCount)
        {
            var message = Factory.CreateReleaseMessage(releaseName, includedDocumentCount, releasedComponentCount);
            await SendEventAsync(message);
        }

        public async Task SendSaveChangesMessageAsync(int includedDocumentCount, int releasedComponentCount)
        {
            var message = Factory.CreateSaveChangesMessage(includedDocumentCount, releasedComponentCount);
            await SendEventAsync(message);
        }

        private async Task SendEventAsync(EventMessage message)
        {
            try
            {
                var messageDictionary = message.ToDictionary();
                var jsonContent = JsonConvert.SerializeObject(messageDictionary);
                // A serialized object such as {"event":"Pull Part",...} becomes [{"event":"Pull
                // Part",...}], which is a batch holding one event.
                var jsonArrayContent = $"[{jsonContent}]";

                var request = new RestRequest(Method.POST);
                request.AddJsonBody(jsonArrayContent);
                request.AddHeader("accept", "text/plain");
                // The same token from Initialize goes to every request, so canceling it affects
                // all later sends.
                var response = await _client.ExecuteAsync(request, _cancellationToken);
                
                if (response.IsSuccessful)
                {
                    Console.WriteLine("Event sent successfully.");
                }
                else
                {
                    Console.WriteLine($"Failed to send event: {response.StatusCode} - {response.Content}");
                }
            }
            catch (OperationCanceledException)
            {
                Console.WriteLine("Event sending was canceled.");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error sending event: " + ex.Message);
            }
        }
    }
}
