/*
 * Reads and changes the call control indicator of the connected hearing system through the hearing
 * system provider. Each of the four methods first checks the provider's Bluetooth connection and
 * throws BluetoothNotConnectedException if there is none. It then reads the current master side,
 * awaits the indicator call for that side, logs the result with the side and returns it. The two
 * queries pass the side as it is, while enable and disable convert it with ToReceiverSide first.
 */
using DRALADEX.Sidebar.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Sidebar.Services;

public class SoundFeedbackService : ISoundFeedbackService
{
    private const string LogHeader = nameof(SoundFeedbackService);
    private const string ExceptionMsg = "Operation cannot be performed without Bluetooth connected";
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly ILogger _logger;
    /// <summary>
    /// This is evaluated on every read, so each method checks the live connection state rather than
    /// a cached value.
    /// </summary>
    private bool BluetoothConnected => _hearingSystemProvider.BluetoothConnected();

    public SoundFeedbackService(IHearingSystemProvider hearingSystemProvider,
        ILogger<SoundFeedbackService> logger)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _logger = logger;
    }

    public async Task<bool> IsSupportedAsync()
    {
        // Fails before touching BleHearingSystem, so callers must catch
        // BluetoothNotConnectedException or check the connection themselves.
        if (!BluetoothConnected)
            throw new BluetoothNotConnectedException(ExceptionMsg);

        // The side is read once and used for both the request and the log line, so the logged side
        // is the one that was queried.
        var side = _hearingSystemProvider.MasterSide;
        var result = await _hearingSystemProvider.BleHearingSystem.CallControlIndicator()
            .IsSupportedAsync(side);

        _logger.LogInformation($"{LogHeader}: IsSupportedAsync(), " +
                               $"isCallIndicatorSupported: {result} with side {side}");
        return result;
    }

    public async Task<bool> IsEnabledAsync()
    {
        if (!BluetoothConnected)
            throw new BluetoothNotConnectedException(ExceptionMsg);

        var side = _hearingSystemProvider.MasterSide;
        var result = await _hearingSystemProvider.BleHearingSystem.CallControlIndicator()
            .IsEnabledAsync(side);

        _logger.LogInformation($"{LogHeader}: IsEnabledAsync()," +
                               $" isEnabled: {result} with side {side}");
        return result;
    }

    /// <summary>
    /// Like the queries, enable and disable address the master side, as reported when the call runs.
    /// </summary>
    public async Task<bool> EnableAsync()
    {
        if (!BluetoothConnected)
            throw new BluetoothNotConnectedException(ExceptionMsg);

        var side = _hearingSystemProvider.MasterSide;
        // The side is converted with ToReceiverSide before the call, while the log line below
        // prints the unconverted master side.
        var callIndicatorEnabled = await _hearingSystemProvider.BleHearingSystem.CallControlIndicator()
            .EnableAsync(side.ToReceiverSide());
        _logger.LogInformation($"{LogHeader}: EnableAsync()," +
                               $" callIndicatorEnabled: {callIndicatorEnabled} with side {side}");
        return callIndicatorEnabled;
    }

    public async Task<bool> DisableAsync()
    {
        if (!BluetoothConnected)
            throw new BluetoothNotConnectedException(ExceptionMsg);

        var side = _hearingSystemProvider.MasterSide;
        var callIndicatorDisabled = await _hearingSystemProvider.BleHearingSystem.CallControlIndicator()
            .DisableAsync(side.ToReceiverSide());
        _logger.LogInformation($"{LogHeader}: DisableAsync()," +
                               $" callIndicatorDisabled: {callIndicatorDisabled} with side {side}");
        return callIndicatorDisabled;
    }
}
