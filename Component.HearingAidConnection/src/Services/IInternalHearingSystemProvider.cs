/*
 * Redeclares both hearing-system properties with setters so internal code can assign them. In
 * HearingSystemProvider those setters still log and raise change events.
 */
using Component.HearingAidConnection.Abstractions;

namespace Component.HearingAidConnection.Services
{
    using Acoustic = RENBEVIA.Foundation.Acoustic;
    using Bluetooth = RENBEVIA.Foundation.Bluetooth;

    public interface IInternalHearingSystemProvider : IBleHearingSystemProvider, IArcHearingSystemProvider
    {
        new Bluetooth.Abstractions.IHearingSystem? BleHearingSystem { get; set; }

        new Acoustic.Abstractions.IHearingSystem? ArcHearingSystem { get; set; }
    }
}
