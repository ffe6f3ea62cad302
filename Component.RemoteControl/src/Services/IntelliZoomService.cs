using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Services;

/// <summary>
/// Directional microphone setting of the Bluetooth hearing system.
/// </summary>
internal class IntelliZoomService : BaseService, IIntelliZoomService
{
    public IntelliZoomService(IHearingSystemProvider hearingSystemProvider, ILogger<IntelliZoomService> logger)
        : base(hearingSystemProvider, logger)
    {
    }

    public async Task<bool> IsSupportedAsync(ProgramId programId, Side side)
    {
        if (!HearingSystemProvider.BluetoothConnected(side))
        {
            throw new HearingSystemNotAvailableException("Hearing system not available");
        }

        return await BleHearingSystem.GetExtension<IIntelliZoomExtension>().IsSupportedAsync(side, programId, CancellationToken.None);
    }
}
