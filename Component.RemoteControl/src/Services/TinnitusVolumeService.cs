using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Services;

/// <summary>
/// Tinnitus noiser of the Bluetooth hearing system.
/// </summary>
internal class TinnitusVolumeService : BaseService, ITinnitusVolumeService
{
    private readonly IProgramService _programService;

    public TinnitusVolumeService(IHearingSystemProvider hearingSystemProvider, IProgramService programService, ILogger<TinnitusVolumeService> logger)
        : base(hearingSystemProvider, logger)
    {
        _programService = programService;
    }

    public async Task<bool> IsSupportedAsync(Side side)
    {
        if (!HearingSystemProvider.BluetoothConnected(side))
        {
            throw new HearingSystemNotAvailableException("Hearing system not available");
        }

        var programId = await _programService.GetCurrentProgramIdAsync(side);
        return await BleHearingSystem.GetExtension<ITinnitusExtension>().IsSupportedAsync(side, programId, CancellationToken.None);
    }

    public async Task<bool> IsSupportedInAnyProgram(Side side)
    {
        await _programService.GetCurrentProgramIdAsync(side);
        foreach (var program in _programService.Programs)
        {
            if (await BleHearingSystem.GetExtension<ITinnitusExtension>().IsSupportedAsync(side, (ProgramId)program.ProgramId, CancellationToken.None))
            {
                return true;
            }
        }

        return false;
    }
}
