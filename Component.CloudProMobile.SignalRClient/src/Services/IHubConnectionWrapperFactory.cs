/*
 * Builds a hub connection wrapper for a given server URL.
 */
namespace Component.CloudProMobile.SignalRClient.Services
{
    public interface IHubConnectionWrapperFactory
    {
        IHubConnectionWrapper CreateHubConnectionWrapper(string url);
    }
}
