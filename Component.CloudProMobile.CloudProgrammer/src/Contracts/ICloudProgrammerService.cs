using Component.CloudProMobile.SignalRClient.Contracts;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace Component.CloudProMobile.CloudProgrammer.Contracts;

public interface ICloudProgrammerService
{
    /// <summary>
    /// Set up the cloud connection.
    /// </summary>
    /// <returns>True upon success, false otherwise.</returns>
    Task<bool> SetupCloudConnectionAsync(RemoteFittingRequest content, Func<string, int, Task<ConfirmationResult>> onCxxConfirmationRequest);

    /// <summary>
    /// Stop the CloudProgrammer service. Events will not be relayed anymore. 
    /// </summary>
    Task StopProgrammerService();

    /// <summary>
    /// Event to notify the subscribers wether to end the remote fitting session,
    /// or keep it opened for subsequent fittings.
    /// </summary>
    event EventHandler<bool>? EndRemoteFitting;

    /// <summary>
    /// Forwarded unchanged to the cloud connection service.
    /// </summary>
    void SendRemoteFittingRequestAcknowledgement(CloudProSignal cloudProSignal);
}
