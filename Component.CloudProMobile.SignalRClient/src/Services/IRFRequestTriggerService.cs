/*
 * Contract to connect to a hub with a bearer token, pass remote fitting requests to a callback,
 * and disconnect.
 */
using Component.CloudProMobile.SignalRClient.Contracts;
using System;
using System.Threading.Tasks;

namespace Component.CloudProMobile.SignalRClient.Services
{
    public interface IRFRequestTriggerService
    {
        Task<bool> Connect(string cxxIdentifier, string url, string token, string hubName, Action<RemoteFittingRequest> OnRequestRemoteFitting);
        void Disconnect();
    }
}
