using Component.HearingAidConnection.Abstractions;
using DRALADEX.Sidebar.FlightMode;

namespace DRALADEX.Core.Services.BluetoothLE;

/// <summary>
/// Connects the selected hearing system again once the phone's Bluetooth or the hearing aids'
/// flight mode let it.
/// </summary>
public class BluetoothModeReconnectService(IBleHearingSystemProvider bleHearingSystemProvider) : IBluetoothModeReconnectService
{
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider = bleHearingSystemProvider;

    /// <inheritdoc />
    public void Init()
    {
    }

    /// <inheritdoc />
    public async Task ReconnectHearingSystemAsync()
    {
        var hearingSystem = _bleHearingSystemProvider.BleHearingSystem;
        if (hearingSystem == null)
        {
            return;
        }

        await hearingSystem.DeselectAsync();
        await hearingSystem.SelectAsync();
    }

    /// <inheritdoc />
    public Task TryReconnectBleHearingSystem() => _bleHearingSystemProvider.BleHearingSystem?.SelectAsync() ?? Task.CompletedTask;
}
