/*
 * Bluetooth counterpart of IArcHearingSystemProvider: the current Bluetooth hearing system plus an
 * old/new change event.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidConnection.Abstractions
{
    public interface IBleHearingSystemProvider
    {
        IHearingSystem BleHearingSystem { get; }
        event EventHandler<BleHearingSystemChangedEventArgs> BleHearingSystemChanged;
    }
}
