/*
 * Connects to and disconnects from a location status source and reports results through an event
 * with custom arguments.
 */
using DRALADEX.Maui.ApplicationLayer.Utilities;
using System;
using System.Threading.Tasks;

namespace DRALADEX.Maui.ApplicationLayer.Managers
{
    public interface IGoogleLocationApiClientManager
    {
        Task ConnectToLocationStatusApi();
        void DisconnectToLocationStatusApi();
        event EventHandler<CustomEventArguments> LocationStatusResultEventHandler;
    }
}
