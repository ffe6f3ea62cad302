using Component.HearingAidSimulation.Extensions;
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using IAcousticHearingSystem = RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem;
using IBleHearingSystem = RENBEVIA.Foundation.Bluetooth.Abstractions.IHearingSystem;

namespace Component.HearingAidSimulation.HearingSystem
{
    /// <summary>
    /// The acoustic link to a fake hearing system: its flight mode commands reach every side of
    /// the fake, whether or not the fake offers flight mode over Bluetooth.
    /// </summary>
    internal class FakeArcHearingSystem : RENBEVIA.Foundation.Acoustic.HearingSystem, IAcousticHearingSystem, RENBEVIA.Foundation.Acoustic.Abstractions.IFlightModeExtension
    {
        private readonly IBleHearingSystem _hearingSystem;

        public FakeArcHearingSystem(Dictionary<Side, Guid> ids, IBleHearingSystem hearingSystem)
            : base(ids)
        {
            _hearingSystem = hearingSystem;
        }

        public RENBEVIA.Foundation.Acoustic.Abstractions.IFlightModeExtension FlightMode() => this;

        public async Task<bool> EnableAsync(CancellationToken cancellationToken)
        {
            await ((FakeFlightModeExtension)_hearingSystem.FlightMode()).SwitchAsync(_hearingSystem.Sides, true);
            return true;
        }

        public async Task<bool> DisableAsync(CancellationToken cancellationToken)
        {
            await ((FakeFlightModeExtension)_hearingSystem.FlightMode()).SwitchAsync(_hearingSystem.Sides, false);
            return true;
        }
    }
}
