/*
 * Switches hearing aids into and out of flight mode through either a Bluetooth LE (BLE) path or an
 * acoustic (ARC) path, and records the resulting state in configuration under
 * CurrentFlightModeState. Enabling uses BLE only when Bluetooth is connected and every BLE side
 * reports support; otherwise it uses ARC, and BLE success is judged by waiting for a Disconnected
 * connection event, not by command results. Disabling always goes through ARC and then keeps
 * asking the reconnect service to reconnect until the connection state is Connected or the token
 * is cancelled. The EnablingFlightMode flag is raised only while EnableFlightMode runs, and both
 * public toggles clear it in their finally blocks.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Enums;
using DRALADEX.Sidebar.FlightMode;
using DRALADEX.Sidebar.Glue;
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using RENBEVIA.Foundation.TaskExtension;
using Component.Branding.Abstractions.Enums;
using Component.Contracts.Models;
using IConfigurationService = Component.Contracts.IConfigurationService;

namespace DRALADEX.Sidebar.Services;

/// <summary>
/// Flight Mode Service
/// </summary>
public class FlightModeService : IFlightModeService
{
    /// <summary>
    /// Polling interval in milliseconds used while EnableFlightModeViaBle waits for the disconnect
    /// event.
    /// </summary>
    private const int OneHalfSecond = 500;
    private const string Header = "[FlightModeService]";

    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly IConfigurationService _configurationService;
    private readonly IConnectionStateProvider _connectionStateProvider;
    private readonly INotificationHelperGlue _acousticCommandIssueCallback;
    private readonly ILogger<FlightModeService> _logger;
    private readonly ITaskService _task;

    /// <summary>
    /// True only for the duration of EnableFlightMode; it is visible to other code in the assembly
    /// and is reset in finally blocks so an exception cannot leave it set.
    /// </summary>
    internal bool EnablingFlightMode = false;

    private readonly IBluetoothModeReconnectService _flightModeRepairService;

    /// <summary>
    /// Both hearing system properties are resolved from the provider on every access, so each call
    /// uses whatever instance the provider currently holds.
    /// </summary>
    private RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem ArcHearingSystem => _hearingSystemProvider.ArcHearingSystem;
    private RENBEVIA.Foundation.Bluetooth.Abstractions.IHearingSystem BleHearingSystem => _hearingSystemProvider.BleHearingSystem;

    public FlightModeService(
        IHearingSystemProvider hearingSystemProvider,
        IConfigurationService configurationService,
        IConfigurationManagerGlue configurationManagerGlue,
        IConnectionStateProvider connectionStateProvider,
        ITaskService taskService,
        ILogger<FlightModeService> logger,
        IBluetoothModeReconnectService flightModeRepairService,
        INotificationHelperGlue acousticCommandIssueCallback)
    {
        _logger = logger;
        _logger.LogInformation($"{Header} Constructor called.");
        _hearingSystemProvider = hearingSystemProvider;
        _configurationService = configurationService;
        _connectionStateProvider = connectionStateProvider;
        _task = taskService;
        _flightModeRepairService = flightModeRepairService;
        _acousticCommandIssueCallback = acousticCommandIssueCallback;
    }

    /// <summary>
    /// Get the current Flight Mode state from configuration.
    /// </summary>
    public async Task<bool> IsFlightModeOn()
    {
        _logger.LogInformation($"{Header} {nameof(IsFlightModeOn)} called.");
        // Reads the value that EnableFlightMode and DisableFlightMode write, and only they write
        // it, and only after a successful command.
        var isFlightModeOn = await _configurationService.GetConfiguration<bool>(ConfigurationKeys.CurrentFlightModeState);
        _logger.LogInformation($"{Header} FlightMode state from configuration: {isFlightModeOn}");
        return isFlightModeOn;
    }

    /// <summary>
    /// Enable the flight mode feature.
    /// </summary>
    public async Task<bool> EnableFlightMode(CancellationToken cancellationToken)
    {
        _logger.LogInformation($"{Header} {nameof(EnableFlightMode)} called.");
        try
        {
            // Raised before any command is sent, so code reading the flag during the awaits below
            // sees an enable in progress.
            EnablingFlightMode = true;
            _logger.LogInformation($"{Header} {nameof(EnablingFlightMode)} set to true.");

            _logger.LogInformation($"{Header} Enabling Flight Mode.");
            var isFlightModeCommandSuccessful = false;

            // A Bluetooth connection takes priority; the ARC path is only checked when BLE is not
            // connected.
            if (_hearingSystemProvider.BluetoothConnected())
            {
                _logger.LogInformation($"{Header} BluetoothConnected is true.");
                // If Flight Mode is not supported via BLE, try via ARC
                if (!await IsFlightModeSupported(cancellationToken))
                {
                    _logger.LogInformation($"{Header} FlightMode not supported via BLE, enabling via ARC.");
                    // ARC fallback chosen because at least one BLE side reported flight mode as
                    // unsupported.
                    isFlightModeCommandSuccessful = await ArcHearingSystem.FlightMode().EnableAsync(cancellationToken);
                }
                else
                {
                    _logger.LogInformation($"{Header} FlightMode supported via BLE, enabling via BLE.");
                    // This result is true only if a Disconnected event arrives before
                    // cancellation.
                    isFlightModeCommandSuccessful = await EnableFlightModeViaBle(cancellationToken);
                }
            }
            else if (_hearingSystemProvider.AcousticAvailable)
            {
                _logger.LogInformation($"{Header} Bluetooth not connected, but ARC available. Enabling via ARC.");
                isFlightModeCommandSuccessful = await ArcHearingSystem.FlightMode().EnableAsync(cancellationToken);
            }
            else
            {
                // The result stays false, so configuration is left untouched.
                _logger.LogInformation($"{Header} Neither Bluetooth nor ARC available. Cannot enable Flight Mode.");
            }

            if (isFlightModeCommandSuccessful)
            {
                _logger.LogInformation($"{Header} Setting configuration: FlightModeState = true");
                // Configuration is only written on success and the write is not awaited, so the
                // method returns before the write completes and a failed write is not seen here.
                _configurationService.SetConfiguration(ConfigurationKeys.CurrentFlightModeState, true).AsFireAndForget();
                Log.Message("[FlightModeService] Flight Mode state set to enabled in configuration.");
            }

            return isFlightModeCommandSuccessful;
        }
        finally
        {
            // Runs even if the BLE or ARC command throws, so the flag never stays true after this
            // method ends.
            EnablingFlightMode = false;
            _logger.LogInformation($"{Header} {nameof(EnablingFlightMode)} set to false.");
        }
    }

    /// <summary>
    /// Disable the flight mode feature.
    /// </summary>
    public async Task<FlightModeToggleResult> DisableFlightMode(CancellationToken cancellationToken)
    {
        _logger.LogInformation($"{Header} {nameof(DisableFlightMode)} called.");

        try
        {
            // Disabling has no BLE route, so without the acoustic path it fails even while
            // Bluetooth is connected.
            if (!_hearingSystemProvider.AcousticAvailable)
            {
                _logger.LogInformation($"{Header} ARC not available to disable flight mode.");
                return FlightModeToggleResult.GenericFailure;
            }

            // Disable via ARC
            _logger.LogInformation($"{Header} Disabling Flight Mode.");

            // A cancellation noticed after a successful ARC command still counts as failure, and
            // the configuration write below is skipped.
            if (!await ArcHearingSystem.FlightMode().DisableAsync(cancellationToken) || cancellationToken.IsCancellationRequested)
            {
                _logger.LogError($"{Header} Failed to disable Flight Mode via ARC or operation was cancelled.");
                EnablingFlightMode = false;
                return FlightModeToggleResult.GenericFailure;
            }

            _logger.LogInformation($"{Header} Setting configuration: FlightModeState = false");
            // The state is written as off before reconnecting, so if reconnection later fails the
            // method returns GenericFailure while configuration already says flight mode is off.
            _configurationService.SetConfiguration(ConfigurationKeys.CurrentFlightModeState, false).AsFireAndForget();

            // Each pass requests a reconnect and then waits 2000 ms; there is no retry limit, and
            // the token is only checked here at the loop head.
            while (_connectionStateProvider.ConnectionState != ConnectionState.Connected && !cancellationToken.IsCancellationRequested)
            {
                _logger.LogInformation($"{Header} Reconnecting Hearing System after disabling Flight Mode.");
                try
                {
                    await _flightModeRepairService.ReconnectHearingSystemAsync();
                    await _task.Delay(2000);
                }
                catch (TaskCanceledException e)
                {
                    // A TaskCanceledException from the reconnect or the delay is only logged; the
                    // loop carries on unless the token itself is cancelled or the connection is
                    // up.
                    _logger.LogInformation(e.Message);
                }
            }

            // The loop ends either connected or cancelled; this separates the cancelled case,
            // which is reported as a failure.
            if (_connectionStateProvider.ConnectionState != ConnectionState.Connected)
            {
                _logger.LogError($"{Header} Hearing System failed to reconnect even after retrying, hence returning false.");
                return FlightModeToggleResult.GenericFailure;
            }

            return FlightModeToggleResult.Success;
        }
        catch (ToneStatusException e)
        {
            // Tone status problems from the ARC command are shown to the user through the
            // notification glue and reported as ToneError rather than GenericFailure.
            Log.Message($"{Header} Flight Mode - {e.Message}.");
            await _acousticCommandIssueCallback.DisplayToneStatusErrorAsync(e!);
            return FlightModeToggleResult.ToneError;
        }
        catch (Exception ex)
        {
            // Any other exception thrown by the ARC call or the reconnect logic becomes
            // GenericFailure instead of propagating.
            _logger.LogError(ex, $"{Header} Error disabling Flight Mode: {ex.Message}");
            return FlightModeToggleResult.GenericFailure;
        }
        finally
        {
            EnablingFlightMode = false;
            _logger.LogInformation($"{Header} {nameof(EnablingFlightMode)} set to false.");
        }
    }

    /// <summary>
    /// Event to notify when the flight mode state changes
    /// </summary>
    public event EventHandler<FeatureStatus> FlightModeStateChanged;

    public event EventHandler<bool> FlightModeAvailableChanged;

    public event EventHandler<bool> BluetoothModeChanged;

    /// <summary>
    /// Attempts to enable flight mode via BLE and waits until hearing system is in disconnected state
    /// or the operation has been cancelled.
    /// </summary>
    private async Task<bool> EnableFlightModeViaBle(CancellationToken cancellationToken)
    {
        _logger.LogInformation($"{Header} {nameof(EnableFlightModeViaBle)} called.");
        // Local flag captured by Handler below; the event handler sets it and the wait loop reads
        // it.
        var disconnected = false;
        try
        {
            _logger.LogInformation($"{Header} Adding ConnectionStateChanged handler.");
            // Subscribing before the commands are sent means a disconnect raised while the
            // commands are still running is not missed.
            _connectionStateProvider.ConnectionStateChanged += Handler;

            // enable flight mode via ble
            await Task.WhenAll(_hearingSystemProvider.Sides.Select(async side =>
            {
                _logger.LogInformation($"{Header} Enabling FlightMode via BLE for side: {side}");
                // Commands go to every provider side in parallel; the booleans they return are not
                // inspected, since only the disconnect decides success.
                return await BleHearingSystem.FlightMode().EnableAsync(cancellationToken, side.ToReceiverSide());
            }).ToList());

            // wait for disconnection to occur or the operation to be cancelled
            while (!disconnected && !cancellationToken.IsCancellationRequested)
            {
                _logger.LogInformation($"{Header} Waiting for disconnection...");
                // Waits in 500 ms steps; only the disconnect or the token ends the wait, so an
                // uncancelled token with no disconnect keeps polling.
                await _task.Delay(OneHalfSecond);
            }

            // Disconnection is checked before cancellation in the loop, so if both happen the
            // method still returns true.
            if (cancellationToken.IsCancellationRequested)
            {
                _logger.LogInformation($"{Header} Hearing Aid did not disconnect in time.");
            }

            _logger.LogInformation($"{Header} Flight Mode was{(disconnected ? "" : " not")} enabled via BLE.");
            return disconnected;
        }
        finally
        {
            _logger.LogInformation($"{Header} Removing ConnectionStateChanged handler.");
            // Unsubscribing in finally keeps the handler from outliving this call, even when a
            // command throws.
            _connectionStateProvider.ConnectionStateChanged -= Handler;
        }

        void Handler(object? caller, ConnectionStateEventArgs args)
        {
            _logger.LogInformation($"{Header} ConnectionStateChanged event fired: {args.ConnectionState}");
            // Only the Disconnected state sets the flag; other states are logged and ignored, and
            // the flag is never reset within a call.
            if (args.ConnectionState == ConnectionState.Disconnected)
            {
                _logger.LogInformation($"{Header} Hearing System disconnected.");
                // hearing system is in disconnected state meaning flight mode is enabled
                disconnected = true;
            }
        }
    }

    /// <summary>
    /// Checks if Flight Mode is supported by the SDK.
    /// </summary>
    private async Task<bool> IsFlightModeSupported(CancellationToken cancellationToken)
    {
        _logger.LogInformation($"{Header} {nameof(IsFlightModeSupported)} called.");

        // Sides from BleHearingSystem are queried one after another and the first unsupported side
        // returns false; for example, Left supported and Right not gives two queries and then
        // false.
        foreach (var side in BleHearingSystem.Sides)
        {
            _logger.LogInformation($"{Header} Checking if FlightMode is supported for side: {side}");
            if (await BleHearingSystem.FlightMode().IsSupportedAsync(side, cancellationToken))
            {
                _logger.LogInformation($"{Header} FlightMode is supported for side: {side}");
            }
            else
            {
                _logger.LogInformation($"{Header} FlightMode is NOT supported for side: {side}");
                return false;
            }
        }
        _logger.LogInformation($"{Header} FlightMode is supported for all sides.");
        // Also reached when the side list is empty, so no sides counts as supported and
        // EnableFlightMode takes the BLE path.
        return true;
    }
}
