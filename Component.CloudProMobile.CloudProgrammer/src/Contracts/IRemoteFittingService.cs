/*
 * Contract for starting a remote fitting from a request, stopping it, registering a trigger from a
 * string payload, accepting received requests, and answering them directly with a signal.
 */
using Component.CloudProMobile.SignalRClient.Contracts;
using System;
using System.Threading.Tasks;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace Component.CloudProMobile.CloudProgrammer.Contracts
{
    public interface IRemoteFittingService
    {
        Task StartRemoteFitting(RemoteFittingRequest configuration);
        void StopRemoteFitting();
        Task RegisterRemoteFittingTrigger(string payload);

        void RemoteFittingRequestReceived(RemoteFittingRequest request);

        event EventHandler<bool> EndRemoteFittingEvent;

        void SendDirectRemoteFittingResponse(CloudProSignal signal);
    }
}
