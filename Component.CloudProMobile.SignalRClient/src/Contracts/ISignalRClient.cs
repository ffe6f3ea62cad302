/*
 * Contract for a hub client that starts with settings and a subscription action, stops, invokes
 * hub methods with two or three arguments, and registers handlers for hub calls.
 */
using System;
using System.Threading.Tasks;

namespace Component.CloudProMobile.SignalRClient.Contracts
{
    public interface ISignalRClient
    {
        Task<bool> Start(SignalRClientSettings settings, Action subscribeToHubInvokations);

        Task Stop();

        void Invoke(string methodName, object arg1, object arg2);

        void Invoke(string methodName, object arg1, object arg2, object arg3);

        void RegisterOnHubInvokation<T1, T2>(string methodName, Action<T1, T2> hubInvokationCallback);

        void RegisterOnHubInvokation<T1>(string methodName, Action<T1> hubInvokationCallback);
    }
}
