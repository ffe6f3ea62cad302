using System.Text.Json;
using Component.CloudProMobile.CloudProgrammer.Contracts;
using Component.CloudProMobile.SignalRClient.Contracts;
using Component.CloudProMobile.SignalRClient.Services;
using Component.Contracts;
using Component.Telecare.Core.Abstractions;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;
using DRALADEX.Core.Localization;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.TaskExtension;
using ChatLocalizationKeys = Component.Telecare.Chat.LocalizationKeys;

namespace DRALADEX.Core.Services.RemoteFitting;

/// <summary>
/// Direct remote fitting by the hearing-care professional: listens for the professional's requests
/// on the trigger hub named in the push, asks the wearer, runs the cloud programmer session and
/// tells the remote fitting observers when it starts and stops.
/// </summary>
public class RemoteFittingService : IRemoteFittingService
{
    private static readonly JsonSerializerOptions PayloadOptions = new() { PropertyNameCaseInsensitive = true };

    private readonly ICloudProgrammerService _cloudProgrammerService;
    private readonly IRemoteFittingNotifier _remoteFittingNotifier;
    private readonly IRFRequestTriggerService _requestTriggerService;
    private readonly IDialogService _dialogService;
    private readonly ILocalizationService _localizationService;
    private readonly ILogger<RemoteFittingService> _logger;

    /// <summary>
    /// Relays the end of the cloud programmer's sessions.
    /// </summary>
    public RemoteFittingService(ICloudProgrammerService cloudProgrammerService, IRemoteFittingNotifier remoteFittingNotifier,
        IRFRequestTriggerService requestTriggerService, IDialogService dialogService, ILocalizationService localizationService,
        ILogger<RemoteFittingService> logger)
    {
        _cloudProgrammerService = cloudProgrammerService;
        _remoteFittingNotifier = remoteFittingNotifier;
        _requestTriggerService = requestTriggerService;
        _dialogService = dialogService;
        _localizationService = localizationService;
        _logger = logger;
        _cloudProgrammerService.EndRemoteFitting += OnEndRemoteFitting;
    }

    /// <summary>
    /// Raised when the session signals its end; true when it should be closed.
    /// </summary>
    public event EventHandler<bool> EndRemoteFittingEvent;

    /// <summary>
    /// Connects the session of the request and tells the observers once it runs.
    /// </summary>
    public async Task StartRemoteFitting(RemoteFittingRequest configuration)
    {
        if (!await _cloudProgrammerService.SetupCloudConnectionAsync(configuration, ConfirmRemoteFittingAsync))
        {
            _logger.LogWarning("Remote fitting session {RequestId} could not be set up", configuration?.RequestId);
            return;
        }

        _remoteFittingNotifier.StartRemoteFitting();
    }

    /// <summary>
    /// Closes the session and tells the observers.
    /// </summary>
    public void StopRemoteFitting()
    {
        StopRemoteFittingAsync().AsFireAndForget();
    }

    /// <summary>
    /// Listens on the trigger hub the push payload names for the professional's requests.
    /// </summary>
    public async Task RegisterRemoteFittingTrigger(string payload)
    {
        var trigger = JsonSerializer.Deserialize<RemoteFittingRequest>(payload, PayloadOptions);
        if (trigger is null || !trigger.IsValid())
        {
            _logger.LogWarning("Remote fitting trigger payload names no hub");
            return;
        }

        _requestTriggerService.Disconnect();
        if (!await _requestTriggerService.Connect(trigger.ConnexxId, trigger.RelayUrl, trigger.ChannelToken, trigger.HubName, RemoteFittingRequestReceived))
        {
            _logger.LogWarning("Remote fitting trigger hub {HubName} could not be connected", trigger.HubName);
        }
    }

    /// <summary>
    /// Starts the session of a request from the trigger hub; the hub's report of its connect
    /// carries no request.
    /// </summary>
    public void RemoteFittingRequestReceived(RemoteFittingRequest request)
    {
        if (request is null)
        {
            return;
        }

        StartRemoteFitting(request).AsFireAndForget();
    }

    /// <summary>
    /// Sends the signal to the professional.
    /// </summary>
    public void SendDirectRemoteFittingResponse(CloudProSignal signal)
    {
        _cloudProgrammerService.SendRemoteFittingRequestAcknowledgement(signal);
    }

    private async Task StopRemoteFittingAsync()
    {
        await _cloudProgrammerService.StopProgrammerService();
        await _remoteFittingNotifier.StopRemoteFitting();
    }

    private void OnEndRemoteFitting(object sender, bool shouldEnd)
    {
        EndRemoteFittingEvent?.Invoke(this, shouldEnd);
    }

    /// <summary>
    /// Asks the wearer whether the professional may fit the hearing aids; no answer within the
    /// professional's timeout (seconds) closes the question and counts as no.
    /// </summary>
    private async Task<ConfirmationResult> ConfirmRemoteFittingAsync(string hcpName, int timeoutInSeconds)
    {
        var dialog = _dialogService.CreateDialog()
            .WithTitle(_localizationService.GetLocalizedString(LocalizationKeys.DirectRemoteFittingPushNotificationTitle))
            .WithMessage(hcpName)
            .WithSecondMessage(_localizationService.GetLocalizedString(LocalizationKeys.DirectRemoteFittingPushNotificationBody))
            .WithPopup(PopupType.TwoButtons)
            .WithConfirmButtonText(_localizationService.GetLocalizedString(ChatLocalizationKeys.Yes))
            .WithCancelButtonText(_localizationService.GetLocalizedString(ChatLocalizationKeys.No))
            .Build();
        var answer = _dialogService.ShowDialog(dialog);
        if (await Task.WhenAny(answer, Task.Delay(TimeSpan.FromSeconds(timeoutInSeconds))) != answer)
        {
            await _dialogService.CancelCurrentDialog();
            return ConfirmationResult.No;
        }

        return await answer ? ConfirmationResult.Yes : ConfirmationResult.No;
    }
}
