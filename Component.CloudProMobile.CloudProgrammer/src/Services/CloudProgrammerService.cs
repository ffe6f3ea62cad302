/*
 * Mediates a remote fitting request between the cloud connection service and hearing aid access.
 * Setup stores and forwards the request, checks that it and the confirmation callback exist,
 * initializes hearing aid access, connects to the hub with the provider's options, then relays the
 * connection service's end event through EndRemoteFitting. Stopping awaits the connection cleanup
 * and then detaches that relay.
 */
using Component.CloudProMobile.BleHearingAidAccess.Contracts;
using Component.CloudProMobile.CloudProgrammer.Contracts;
using Component.CloudProMobile.SignalRClient.Contracts;
using Microsoft.Extensions.Logging;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Component.CloudProMobile.CloudProgrammer.Services;

// Mediates the signalr connection service and the hearing aid access
public class CloudProgrammerService : ICloudProgrammerService
{
    private readonly IBleHearingAidAccess _bleHearingAidAccess;
    private readonly ILogger<CloudProgrammerService> _logger;
    private readonly Models.CloudProgrammerOptions _options;
    /// <summary>
    /// Last request passed to setup; null makes the sanity check fail.
    /// </summary>
    private RemoteFittingRequest? _pushContent;
    private readonly ICloudConnectionService _cloudConnectionService;

    public CloudProgrammerService(ICloudConnectionService cloudConnectionService, IBleHearingAidAccess bleHearingAidAccess, ILogger<CloudProgrammerService> logger, ICloudProgrammerOptionsProvider cloudProgrammerOptionsProvider)
    {
        _cloudConnectionService = cloudConnectionService;
        _bleHearingAidAccess = bleHearingAidAccess;
        _logger = logger;
        _options = cloudProgrammerOptionsProvider.Options; 
    }

    /// <inheritdoc/>
    public event EventHandler<bool>? EndRemoteFitting;

    /// <inheritdoc/>
    public async Task<bool> SetupCloudConnectionAsync(RemoteFittingRequest content,
        Func<string, int, Task<ConfirmationResult>> onCxxConfirmationRequest)
    {
        LogAndPopulate(LogLevel.Information, "START", caller: nameof(SetupCloudConnectionAsync));

        // The request is stored and forwarded before the check, so even a null request reaches the
        // connection service.
        SetCloudProgrammerConfiguration(content);
        var sanityResult = SanityCheckCloudConnection(onCxxConfirmationRequest);

        // On a failed check nothing is initialized or subscribed, and false is returned.
        if (!sanityResult)
            return false;

        _bleHearingAidAccess.Initialize();
        // The hub result is returned as is, and the subscription below happens even when it is
        // false.
        var setupResult = await _cloudConnectionService.RegisterAndConnectToHub(_options, onCxxConfirmationRequest);

        // Subscribed only after connecting, so end events are relayed from this point on.
        SubscribeToEndRemoteFittingEvent();

        LogAndPopulate(LogLevel.Information, "END", new Dictionary<string, string>()
        {
            { "Result", setupResult.ToString() },
        }, nameof(SetupCloudConnectionAsync));

        return setupResult;
    }

    /// <inheritdoc/>
    public async Task StopProgrammerService()
    {
        LogAndPopulate(LogLevel.Information, "START", caller: nameof(StopProgrammerService));

        await _cloudConnectionService.Cleanup();
        // Detached after cleanup completes, so end events raised during cleanup are still relayed.
        _cloudConnectionService.RemoteFittingEnded -= OnEndRemoteFittingSession;

        LogAndPopulate(LogLevel.Information, "END", caller: nameof(StopProgrammerService));
    }

    /// <inheritdoc/>
    public void SendRemoteFittingRequestAcknowledgement(CloudProSignal cloudProSignal)
    {
        _cloudConnectionService.SendRemoteFittingRequestAcknowledgement(cloudProSignal);
    }

    #region Helpers

    private void SubscribeToEndRemoteFittingEvent()
        => _cloudConnectionService.RemoteFittingEnded += OnEndRemoteFittingSession;

    /// <summary>
    /// Re-raises with this service as sender and passes the flag unchanged.
    /// </summary>
    private void OnEndRemoteFittingSession(object? sender, bool shouldEnd)
        => EndRemoteFitting?.Invoke(this, shouldEnd);

    private void SetCloudProgrammerConfiguration(RemoteFittingRequest? content)
    {
        _pushContent = content;
        _cloudConnectionService.SetCloudProgrammerConfiguration(_pushContent);
    }

    /// <summary>
    /// Returns true only when a request is stored and a confirmation callback was given; each
    /// failure is logged at Information level.
    /// </summary>
    private bool SanityCheckCloudConnection(Func<string, int, Task<ConfirmationResult>> onCxxConfirmationRequest)
    {
        if (_pushContent == null)
        {
            LogAndPopulate(LogLevel.Information, "No push content received yet. Please call 'PushReceived(content)' before start using the CloudConnectionService", caller: nameof(SanityCheckCloudConnection));

            return false;
        }

        if (onCxxConfirmationRequest == null)
        {
            LogAndPopulate(LogLevel.Information, "You must define a function for Cxx Confirmation to use the CloudProgrammer", caller: nameof(SanityCheckCloudConnection));

            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes one structured log entry; properties become a JSON object string such as
    /// {"Result":"True"}, or stay null when none are passed, and caller defaults to the calling
    /// member name.
    /// </summary>
    private void LogAndPopulate(LogLevel logLevel, string message, IDictionary<string, string>? properties = null, [CallerMemberName] string? caller = null)
    {
        string? serializedProps = null;

        if (properties != null)
        {
            serializedProps = System.Text.Json.JsonSerializer.Serialize(properties);
        }

        _logger.Log(logLevel, "Caller: {Caller}; Message: {Message}; Properties: {Properties}", caller, message, serializedProps);
    }

    #endregion
}
