/*
 * Holds two process-wide static slots: one Acoustic hearing system and one sequence of Bluetooth
 * discovery results, both null until assigned.
 */
using Component.HearingAidConnection.Services;

using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidConnection.Models
{
    using Acoustic = RENBEVIA.Foundation.Acoustic;

    public static class FakeHearingSystems
    {
        public static Acoustic.Abstractions.IHearingSystem? FakeArcHearingSystem { get; set; }

        public static IEnumerable<IDiscoveryResult>? FakeBleHearingSystems { get; set; }
    }
}
