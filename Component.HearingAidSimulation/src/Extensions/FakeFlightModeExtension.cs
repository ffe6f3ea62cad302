using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Flight mode of a fake hearing system: a side put into flight mode stores it and drops its
    /// Bluetooth connection, as the aid switches its radio off. Nothing is written when an
    /// addressed side does not offer it.
    /// </summary>
    internal class FakeFlightModeExtension : SwitchExtension<IFlightModeExtension>, IFlightModeExtension
    {
        public FakeFlightModeExtension(ISwitchRepository<IFlightModeExtension> repository, IFakeBleHearingSystem hearingSystem)
            : base(repository, hearingSystem)
        {
        }

        public async Task<bool> EnableAsync(CancellationToken cancellationToken = default, ReceiverSide receiverSide = ReceiverSide.Both)
        {
            var sides = AddressedSides(receiverSide).ToList();
            foreach (var side in sides)
            {
                if (!await Repository.IsSupportedAsync(side))
                {
                    return false;
                }
            }

            await SwitchAsync(sides, true);
            return true;
        }

        /// <summary>
        /// Puts the sides into flight mode or takes them out of it, as an acoustic command does:
        /// each side drops its Bluetooth connection on entering and connects again on leaving.
        /// </summary>
        internal async Task SwitchAsync(IEnumerable<Side> sides, bool enabled)
        {
            foreach (var side in sides)
            {
                await Repository.SetEnabledAsync(side, enabled);
                ((FakeDeviceStateExtension)HearingSystem.DeviceState()).SetConnectionStatus(
                    side.ToReceiverSide(), enabled ? ConnectionStatus.Disconnected : ConnectionStatus.Connected);
            }
        }
    }
}
