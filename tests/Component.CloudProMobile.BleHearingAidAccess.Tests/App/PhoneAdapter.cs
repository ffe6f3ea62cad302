using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Exceptions;

namespace Component.CloudProMobile.BleHearingAidAccess.Tests.App;

/// <summary>
/// The phone's Bluetooth adapter: present and turned on unless a test says otherwise.
/// </summary>
internal sealed class PhoneAdapter : IAdapter
{
    public bool BluetoothAvailable { get; set; } = true;

    public bool TurnedOn { get; set; } = true;

    public bool Failing { get; set; }

    public Task<bool> IsBluetoothTurnedOnAsync(CancellationToken cancellationToken = default) =>
        Failing ? throw new BluetoothException("The adapter does not answer.") : Task.FromResult(TurnedOn);
}
