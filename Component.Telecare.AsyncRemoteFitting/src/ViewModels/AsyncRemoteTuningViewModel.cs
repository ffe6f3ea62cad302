/*
 * Checks preconditions for a remote fitting and then applies fitting settings to the left and
 * right hearing aids, exposing per-side connection and fitting status to the view. On navigation
 * it stores the PreconditionsContext passed in and runs the preconditions chain. If both the
 * settings and the chain succeed, it marks both sides Updating and hands the settings to the
 * applier with a completion callback. The callback sets the final per-side status, records the
 * outcome without awaiting it, and on success reports completion through the web client and action
 * service. Retry resets the session state and reruns the same flow with the stored context.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using RENBEVIA.Foundation.TaskExtension;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Navigation;
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Contracts;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Utils;
using System.Diagnostics;

namespace Component.Telecare.AsyncRemoteFitting.ViewModels;

public partial class AsyncRemoteTuningViewModel : ObservableObject, INavigableTo
{
    /// <summary>
    /// Changing this re-raises both derived flags, since each of them reads IsErrored.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(ShouldShowActivityIndicator))]
    [NotifyPropertyChangedFor(nameof(IsFittingSuccess))]
    [ObservableProperty]
    private bool _isErrored;

    [ObservableProperty]
    private ConnectionStatus _leftHaConnectionStatus = ConnectionStatus.Disconnected;

    [ObservableProperty]
    private ConnectionStatus _rightHaConnectionStatus = ConnectionStatus.Disconnected;

    /// <summary>
    /// Each side's status feeds all three derived properties, so a change on either side notifies
    /// all of them.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(IsFittingOnGoing))]
    [NotifyPropertyChangedFor(nameof(ShouldShowActivityIndicator))]
    [NotifyPropertyChangedFor(nameof(IsFittingSuccess))]
    [ObservableProperty]
    private FittingStatus _rightHaFittingStatus;

    [NotifyPropertyChangedFor(nameof(IsFittingOnGoing))]
    [NotifyPropertyChangedFor(nameof(ShouldShowActivityIndicator))]
    [NotifyPropertyChangedFor(nameof(IsFittingSuccess))]
    [ObservableProperty]
    private FittingStatus _leftHaFittingStatus;

    [NotifyPropertyChangedFor(nameof(ShouldShowActivityIndicator))]
    [ObservableProperty]
    private bool _isPreconditionsBeingChecked;

    [ObservableProperty]
    private bool _isLeftSideAvailable;

    [ObservableProperty]
    private bool _isRightSideAvailable;

    /// <summary>
    /// Set only when the preconditions chain fails, from the context's error type through
    /// ErrorMapping.
    /// </summary>
    [ObservableProperty]
    private string _localizedMessageKey;

    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly ILogger<AsyncRemoteTuningViewModel> _logger;
    private readonly IAsyncWebClient _asyncWebClient;
    private readonly IFittingSettingsApplier _fittingSettingsApplier;
    private readonly IAsyncRemoteFittingActionService _asyncRemoteFittingActionService;
    private readonly INavigationService _navigationService;
    private readonly IAsyncFittingDataCollectionService _asyncFittingDataCollectionService;
    private readonly IPreconditionsChainProvider _preconditionsChainProvider;
    /// <summary>
    /// Assigned in OnNavigatedTo and read again on every retry, so a retry re-evaluates the same
    /// context.
    /// </summary>
    private PreconditionsContext _preconditionsContext;

    public AsyncRemoteTuningViewModel(
        IBleHearingSystemProvider bleHearingSystemProvider,
        ILogger<AsyncRemoteTuningViewModel> logger,
        IAsyncWebClient asyncWebClient,
        IFittingSettingsApplier fittingSettingsApplier,
        IAsyncRemoteFittingActionService asyncRemoteFittingActionService,
        IPreconditionsChainProvider preconditionsChainProvider,
        INavigationService navigationService,
        IAsyncFittingDataCollectionService asyncFittingDataCollectionService)
    {
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _logger = logger;
        _asyncWebClient = asyncWebClient;
        _fittingSettingsApplier = fittingSettingsApplier;
        _asyncRemoteFittingActionService = asyncRemoteFittingActionService;
        _preconditionsChainProvider = preconditionsChainProvider;
        _navigationService = navigationService;
        _asyncFittingDataCollectionService = asyncFittingDataCollectionService;
        // Keeps the two connection status properties in step with the device state after
        // construction.
        _bleHearingSystemProvider.BleHearingSystem.DeviceState().ConnectionStatusChanged += OnConnectionStatusChanged;
    }

    public bool IsFittingOnGoing
    {
        get
        {
            // True while either side is still Updating. For example, left Updated and right
            // Updating gives true.
            return RightHaFittingStatus == FittingStatus.Updating || LeftHaFittingStatus == FittingStatus.Updating;
        }
    }

    public bool ShouldShowActivityIndicator
    {
        get
        {
            // With preconditions done, both sides Updating and IsErrored true, this is false, so
            // an error hides the spinner even while statuses still read Updating.
            return IsPreconditionsBeingChecked || (IsFittingOnGoing && !IsErrored);
        }
    }

    public bool IsFittingSuccess
    {
        get
        {
            // Requires both sides Updated. The flow always sets both sides together, so one
            // Updated and one NotUndergoing never counts as success.
            return LeftHaFittingStatus == FittingStatus.Updated && RightHaFittingStatus == FittingStatus.Updated && !IsErrored;
        }
    }

    [RelayCommand]
    private async Task Retry()
    {
        // Clears a previous error and both fitting statuses first, so stale state does not hide
        // the indicator or leave success showing during the rerun.
        EvaluateFittingSessionConfiguration();
        await VerifyAndApplyFittingSettings();
    }

    [RelayCommand]
    private async Task GoToControls()
    {
        await _asyncRemoteFittingActionService.NavigateToPostFittingPageAsync();
    }

    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    public async Task OnNavigatedTo(INavigationParameters parameters)
    {
        // Without parameters or without this key there is no context to check, so the user is sent
        // to the error page with an Unknown error type.
        if (parameters != null && parameters.TryGetValue("PreconditionsContext", out PreconditionsContext preconditions))
        {
            _preconditionsContext = preconditions;
            await VerifyAndApplyFittingSettings();
        }
        else
        {
            var errorNavigationParameters = new NavigationParameters { { "ErrorType", Models.ErrorType.Unknown } };
            await _navigationService.NavigateAsync(NavigationPaths.ErrorPage, errorNavigationParameters);
        }
    }

    public void EvaluateFittingSessionConfiguration()
    {
        IsErrored = false;
        RightHaFittingStatus = FittingStatus.NotUndergoing;
        LeftHaFittingStatus = FittingStatus.NotUndergoing;
        // Copied to a list so that List.ForEach can be used over the sides.
        var sides = _bleHearingSystemProvider.BleHearingSystem.Sides.ToList();
        // Availability comes from HasSide, while connection status comes from the device state per
        // listed side.
        IsLeftSideAvailable = _bleHearingSystemProvider.BleHearingSystem.HasSide(Side.Left);
        IsRightSideAvailable = _bleHearingSystemProvider.BleHearingSystem.HasSide(Side.Right);

        sides.ForEach((side) =>
        {
            var hearingAidConnectionStatus = _bleHearingSystemProvider.BleHearingSystem.DeviceState().GetConnectionStatus(side);
            if (side == Side.Left)
            {
                LeftHaConnectionStatus = hearingAidConnectionStatus;
            }
            else if (side == Side.Right)
            {
                RightHaConnectionStatus = hearingAidConnectionStatus;
            }
            else
            {
                // A side that is neither Left nor Right marks the session as errored.
                IsErrored = true;
            }
        });
    }

    private async Task VerifyAndApplyFittingSettings()
    {
        // Raised around the awaited check so the activity indicator shows during precondition
        // evaluation.
        IsPreconditionsBeingChecked = true;
        var fittingSettings = await EvaluatePreconditionsAndGetFittingSettings();
        IsPreconditionsBeingChecked = false;
        // A failed settings DTO or a failed chain both end here as IsErrored true, and nothing is
        // applied.
        IsErrored = !fittingSettings.IsSuccess;

        if (fittingSettings.IsSuccess)
        {
            RightHaFittingStatus = FittingStatus.Updating;
            LeftHaFittingStatus = FittingStatus.Updating;
            // The applier reports its result through OnFittingSettingsApplied rather than through
            // the returned task.
            await _fittingSettingsApplier.ApplyFittingSettings(fittingSettings, OnFittingSettingsApplied);
        }
    }

    private async Task<FittingSettingsDto> EvaluatePreconditionsAndGetFittingSettings()
    {
        // The elapsed time is logged only when the chain actually runs. The early return below
        // skips the log.
        long startTimestamp = Stopwatch.GetTimestamp();
        var fittingSettingsDto = _preconditionsContext.FittingSettingsDto;

        // Settings that already failed are returned unchanged, without running the chain.
        if (!fittingSettingsDto.IsSuccess)
        {
            return fittingSettingsDto;
        }

        var preconditionsResult = await _preconditionsChainProvider.CreateHearingAidsPreconditionsChain().Handle(_preconditionsContext);
        var elapsedTime = Stopwatch.GetElapsedTime(startTimestamp);
        _logger.LogInformation("Telecare async remote fitting - Took {Milliseconds} milliseconds to evaluate preconditions.", elapsedTime.TotalMilliseconds);

        if (!preconditionsResult)
        {
            // The error message key is set before returning, so the view can show the reason next
            // to the error state.
            UpdateErrorMessages(_preconditionsContext.ErrorType);
            // A default DTO replaces the fetched settings when the chain rejects them.
            return FittingSettingsDto.CreateDefaultDto(null);
        }

        return fittingSettingsDto;
    }

    private void OnFittingSettingsApplied(bool result)
    {
        // The outcome is recorded for both success and failure and is not awaited, so tracking
        // cannot delay the status update.
        TrackFittingStatus(result).AsFireAndForget();

        if (result)
        {
            RightHaFittingStatus = FittingStatus.Updated;
            LeftHaFittingStatus = FittingStatus.Updated;
            // Runs after the statuses are set to Updated. The web status update is awaited before
            // the completion flags are updated.
            OnFittingSettingsAppliedAsync().AsFireAndForget();
        }
        else
        {
            IsErrored = true;
            // Both sides go back to NotUndergoing, so IsFittingOnGoing becomes false and Retry can
            // start again.
            RightHaFittingStatus = FittingStatus.NotUndergoing;
            LeftHaFittingStatus = FittingStatus.NotUndergoing;
        }
    }

    private async Task OnFittingSettingsAppliedAsync()
    {
        await _asyncWebClient.UpdateFittingStatus();
        await _asyncRemoteFittingActionService.UpdateFittingCompletedFlagsAsync();
    }

    private void OnConnectionStatusChanged(object sender, ConnectionStatusChangedArgs e)
    {
        // Any side other than Left updates the right-side status.
        if (e.Side == Side.Left)
        {
            LeftHaConnectionStatus = e.ConnectionStatus;
        }
        else
        {
            RightHaConnectionStatus = e.ConnectionStatus;
        }
    }

    private async Task TrackFittingStatus(bool fittingStatus)
    {
        // The tracked payload holds a single field: whether the fitting succeeded.
        Dictionary<string, object> fittingData = new()
        {
            { DataTrackingFieldNames.IsFittingSuccessful, fittingStatus }
        };
        await _asyncFittingDataCollectionService.TrackFittingData(fittingData);
    }

    private void UpdateErrorMessages(ErrorType errorType)
    {
        LocalizedMessageKey = ErrorMapping.GetErrorMessage(errorType);
    }
}
