/*
 * Maps the app's Bluetooth toggle onto hearing-aid flight mode: the toggle counts as on only while
 * the connection state is Binaural, turning it off enables flight mode and turning it on disables
 * it. Each flight-mode command runs behind a native loading view that is dismissed whatever the
 * outcome, and is given a token that cancels after 20 seconds. Connection-state changes from the
 * provider are re-raised as BluetoothSwitchStateChanged using the same on/off rule.
 */
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Devices;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Enums;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Localization;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;

namespace DRALADEX.Sidebar.FlightMode;

public class BluetoothSwitchStateManager : IBluetoothSwitchStateManager
{
    private readonly ILogger<BluetoothSwitchStateManager> _logger;

    private readonly IFlightModeService _flightModeService;
    private readonly IConnectionStateProvider _connectionStateProvider;
    private readonly INativeActivityIndicatorGlue _nativeActivityIndicatorGlue;
    private readonly ILocalizationService _localizationService;
    private readonly INotificationHelperGlue _notificationHelperGlue;
    private readonly IDeviceInfo _deviceInfo;

    /// <summary>
    /// Timeout in milliseconds for each flight-mode command; 20000 ms is 20 seconds, used as a
    /// CancellationTokenSource delay.
    /// </summary>
    private const int FlightModeTimeOut = 20000;

    /// <summary>
    /// Raised with true when the connection becomes Binaural and with false for any other state.
    /// </summary>
    public event EventHandler<bool>? BluetoothSwitchStateChanged;

    public BluetoothSwitchStateManager(
        ILogger<BluetoothSwitchStateManager> logger,
        IFlightModeService flightModeService,
        IConnectionStateProvider connectionStateProvider,
        INativeActivityIndicatorGlue nativeActivityIndicatorGlue,
        ILocalizationService localizationService,
        INotificationHelperGlue notificationHelperGlue, 
        IDeviceInfo deviceInfo)
    {
        _logger = logger;
        _flightModeService = flightModeService;
        _connectionStateProvider = connectionStateProvider;
        _nativeActivityIndicatorGlue = nativeActivityIndicatorGlue;
        _localizationService = localizationService;
        _connectionStateProvider.ConnectionStateChanged -= OnConnectionStateChanged;
        _connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
        _notificationHelperGlue = notificationHelperGlue;
        _deviceInfo = deviceInfo;
    }

    public async Task<bool> GetCurrentBluetoothState()
    {
        // Any connection state other than Binaural reports the toggle as off.
        if (_connectionStateProvider.ConnectionState == ConnectionState.Binaural)
        {
            _logger.LogInformation("Bluetooth is connected. Bluetooth toggle is on.");
            return await Task.FromResult(true);
        }

        return await Task.FromResult(false);
    }

    private void OnConnectionStateChanged(object? sender, ConnectionStateEventArgs e)
    {
        BluetoothSwitchStateChanged?.Invoke(this, e.ConnectionState == ConnectionState.Binaural);
        _logger.LogInformation($"Connection state changed: {e.ConnectionState} - Bluetooth toggle is {(e.ConnectionState == ConnectionState.Binaural ? "on" : "off")}.");
    }
    
    /// <summary>
    /// Returns true only when flight mode was enabled; failures are already reported to the user
    /// inside ActivateFlightModeAsync.
    /// </summary>
    public async Task<bool> TurnOffBluetoothToggleAsync()
    {
        _logger.LogInformation("Turning off Bluetooth toggle and activating flight mode.");
        return await ActivateFlightModeAsync();
    }

    public async Task<FlightModeToggleResult> TurnOnBluetoothToggleAsync()
    {
        _logger.LogInformation("Turning on Bluetooth toggle and deactivating flight mode.");
        return await DeactivateFlightModeAsync();
    }

    private async Task<bool> ActivateFlightModeAsync()
    {
        try
        {
            _nativeActivityIndicatorGlue.ShowLoadingView(_localizationService.GetLocalizedString(LocalizationKeys.HearingAidSettingsBluetoothModeTurnOff));
            
            // A fresh token source is created per call, so each enable attempt gets its own
            // 20-second window.
            if (await _flightModeService.EnableFlightMode(new CancellationTokenSource(FlightModeTimeOut).Token))
            {
                _logger.LogInformation("Flight mode activated successfully.");
                return true;
            }

            // A false result without an exception is shown to the user as an unknown tone-playing
            // failure.
            _logger.LogInformation("Flight Mode - Enable Command failed.");
            await _notificationHelperGlue.DisplayToneStatusErrorAsync(new UnknownTonePlayingFailureException());
        }
        catch (ToneStatusException ex)
        {
            // Tone errors are shown to the user with the thrown exception; other exceptions are
            // only logged, and both paths fall through to return false.
            _logger.LogInformation("Flight Mode activation failed: {ErrorMessage}.", ex.Message);
            await _notificationHelperGlue.DisplayToneStatusErrorAsync(ex);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to activate flight mode.");
        }
        finally
        {
            // Runs after success, failure and exception alike, so the loading view is dismissed
            // once the command ends.
            _nativeActivityIndicatorGlue.DismissLoadingView();
        }
        return false;
    }
    
    private async Task<FlightModeToggleResult> DeactivateFlightModeAsync()
    {
        try
        {
            // On Android the loading view is shown with its page-initialization flag set; other
            // platforms pass false.
            var isAndroid = _deviceInfo.Platform == DevicePlatform.Android;
            _nativeActivityIndicatorGlue.ShowLoadingView(_localizationService.GetLocalizedString(LocalizationKeys.HearingAidSettingsBluetoothModeTurnOn), isAndroid);
            
            var result = await _flightModeService.DisableFlightMode(new CancellationTokenSource(FlightModeTimeOut).Token);
            if (result == FlightModeToggleResult.Success)
            {
                _logger.LogInformation("Flight mode deactivated successfully.");
                
            }
            else
            {
                _logger.LogWarning("Failed to deactivate flight mode.");
            }
            // Non-success results such as ToneError are returned unchanged; only exceptions become
            // GenericFailure.
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to deactivate flight mode.");
            return FlightModeToggleResult.GenericFailure;
        }
        finally
        {
            _nativeActivityIndicatorGlue.DismissLoadingView();
        }
    }
}
