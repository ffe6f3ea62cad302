using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.Services.WearingTime.HIOperationTime;

/// <summary>
/// The platform of the connected hearing aids, read from the master side of the current Bluetooth
/// hearing system.
/// </summary>
public class HiPlatformService : IHiPlatformService
{
    /// <summary>
    /// The oldest platform the SDK names that follows D10; platforms compare by their order in
    /// the SDK's enum.
    /// </summary>
    private const Platform FirstPlatformAfterD10 = Platform.P4;

    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;

    public HiPlatformService(IBleHearingSystemProvider bleHearingSystemProvider)
    {
        _bleHearingSystemProvider = bleHearingSystemProvider;
    }

    /// <summary>
    /// False when no hearing system is connected.
    /// </summary>
    public bool IsPlatformHigherThanD10()
    {
        var hearingSystem = _bleHearingSystemProvider.BleHearingSystem;
        if (hearingSystem is null)
        {
            return false;
        }

        var platform = hearingSystem.Platform().GetAsync(hearingSystem.MasterSide).AsTask().GetAwaiter().GetResult();
        return platform >= FirstPlatformAfterD10;
    }
}
