using Component.CloudProMobile.CloudProgrammer.Models;
using Component.CloudProMobile.SignalRClient.Contracts;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace Component.CloudProMobile.CloudProgrammer.Services;

public interface ICloudConnectionService
{
    /// <summary>
    /// event in case of a remote fitting session should be ended.
    /// </summary>
    event EventHandler<bool> RemoteFittingEnded;

    /// <summary>
    /// Holds the session guid of the currently confirmed remote fitting session.
    /// </summary>
    Guid? CurrentConfirmedSession { get; }
    /// <summary>
    /// Returns whether registration and connection to the hub succeeded, and the callback is used
    /// for confirmation requests.
    /// </summary>
    Task<bool> RegisterAndConnectToHub(CloudProgrammerOptions options,
        Func<string, int, Task<ConfirmationResult>> onCxxConfirmationRequest);

    /// <summary>
    /// Accepts null; the programmer service supplies the request here before its own null check
    /// runs.
    /// </summary>
    void SetCloudProgrammerConfiguration(RemoteFittingRequest? content);
    /// <summary>
    /// The programmer service awaits this before it detaches from RemoteFittingEnded.
    /// </summary>
    Task Cleanup();
    void SendRemoteFittingRequestAcknowledgement(CloudProSignal cloudProSignal);
}
