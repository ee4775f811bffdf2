/*
 * Connection states stored in PlmApiClient.Status, which OpenWithToken sets to Connected.
 */
namespace Cynovia.PlmApi.Client
{
    public enum Status_e
    {
        Closed,
        Connecting,
        Disconnected,
        Disconnecting,
        Connected,
        Disposed
    }
}
