using Component.Branding.Abstractions.Constants;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Services;

/// <summary>
/// Sound balance of the Bluetooth hearing system, offered where the brand enables it.
/// </summary>
internal class SoundBalanceService : BaseService, ISoundBalanceService
{
    private readonly IProgramService _programService;
    private readonly IBrandingService _brandingService;

    public SoundBalanceService(IHearingSystemProvider hearingSystemProvider, IProgramService programService, IBrandingService brandingService, ILogger<SoundBalanceService> logger)
        : base(hearingSystemProvider, logger)
    {
        _programService = programService;
        _brandingService = brandingService;
    }

    public async Task<bool> IsSupportedAsync(Side side)
    {
        if (!HearingSystemProvider.BluetoothConnected(side))
        {
            throw new HearingSystemNotAvailableException("Hearing system not available");
        }

        var programId = await _programService.GetCurrentProgramIdAsync(side);
        return await BleHearingSystem.GetExtension<ISoundBalanceExtension>().IsSupportedAsync(side, programId, CancellationToken.None);
    }

    public async Task<bool> IsSupportedInAnyProgram(Side side)
    {
        await _programService.GetCurrentProgramIdAsync(side);
        foreach (var program in _programService.Programs)
        {
            if (await BleHearingSystem.GetExtension<ISoundBalanceExtension>().IsSupportedAsync(side, (ProgramId)program.ProgramId, CancellationToken.None))
            {
                return true;
            }
        }

        return false;
    }

    public Task<FeatureStatus> GetSoundBalanceFeatureStatus()
    {
        return _brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.IsSoundBalanceEnabled);
    }
}
