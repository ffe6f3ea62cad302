/*
 * Reports step-counter support on the currently provided BLE hearing system by first asking which
 * side to read from, then checking support on that side.
 */
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Contracts.Services;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Services
{
    public class HearingSystemFacade : IHearingSystemFacade
    {
        private readonly IBleHearingSystemProvider _bleHearingSystemProvider;

        public HearingSystemFacade(IBleHearingSystemProvider bleHearingSystemProvider)
        {
            _bleHearingSystemProvider = bleHearingSystemProvider;
        }

        public async Task<bool> IsStepCounterSupported()
        {
            var hearingAidSystem = _bleHearingSystemProvider.BleHearingSystem;
            // The side is fetched first because the support check is per side, and the check is
            // passed CancellationToken.None.
            Side side = await hearingAidSystem.Wellbeing().GetReadoutSide();
            return await hearingAidSystem.Wellbeing().IsStepCounterSupportedAsync(side, CancellationToken.None);
        }
    }
}
