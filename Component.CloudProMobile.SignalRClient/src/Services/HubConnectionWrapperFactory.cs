/*
 * Creates a wrapper around a new SignalR HubConnection for the given URL on each call.
 */
using Microsoft.AspNet.SignalR.Client;

namespace Component.CloudProMobile.SignalRClient.Services
{
    public class HubConnectionWrapperFactory : IHubConnectionWrapperFactory
    {
        public IHubConnectionWrapper CreateHubConnectionWrapper(string url) => new HubConnectionWrapper(new HubConnection(url));
    }
}
