/*
 * Decides whether directional hearing can be offered for a given program. It combines three
 * inputs: the CROS volume service's support check, the hearing aid platform reported by the client
 * helper, and the IntelliZoom service's support check for that program on the master side. The
 * base service supplies the hearing system provider and logger. Hearing-system-unavailable and
 * base app exceptions are logged and turned into false, so callers always get a plain yes or no
 * for those failures.
 */
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Exceptions;
using Component.RemoteControl.Services;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.General;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

internal class DirectionalHearingService : BaseService, IDirectionalHearingService
{
    private readonly IRemoteControlClientHelper _remoteControlClientHelper;
    private readonly ICrosVolumeService _crosVolumeService;
    private readonly IIntelliZoomService _intelliZoomService;
    public DirectionalHearingService(IRemoteControlClientHelper remoteControlClientHelper,ICrosVolumeService crosVolumeService,
        IIntelliZoomService intelliZoomService,
        IHearingSystemProvider hearingSystemProvider,
        ILogger<DirectionalHearingService> logger) : base(hearingSystemProvider, logger)
    {
        _remoteControlClientHelper = remoteControlClientHelper;
        _crosVolumeService = crosVolumeService;
        _intelliZoomService = intelliZoomService;
    }

    /// <summary>
    /// The CROS check runs first. On HIC3 with CROS support, the method returns false without
    /// querying IntelliZoom at all. In every other case, the IntelliZoom result decides.
    /// </summary>
    public async Task<bool> IsDirectionalHearingSupported(ProgramId programId)
    {
        try
        {
            var isCrosVolumeControlSupported = await _crosVolumeService.IsSupportedAsync();
            if (_remoteControlClientHelper.HaPlatform == Platform.HIC3
                && isCrosVolumeControlSupported)
                // HIC3 does not support CROS RC on HA and IZ simultaneously
            {
                return false;
            }

            // Only the master side is queried, so support on the other side does not affect the
            // answer.
            var isIntelliZoomSupported = await _intelliZoomService.IsSupportedAsync(programId, 
                HearingSystemProvider.MasterSide);
            Logger.LogInformation("IsDirectionalHearingSupported(), Is IntelliZoomSupported {IsIntelliZoomSupported}", 
                isIntelliZoomSupported);
            return isIntelliZoomSupported;
        }
        catch (HearingSystemNotAvailableException exception)
        {
            Logger.LogError(exception, "IsDirectionalHearingSupported | No Hearing system is available");
        }
        catch (AppBaseException exception)
        {
            Logger.LogError(exception, "AppBaseException - IsDirectionalHearingSupported()");
        }
        // Reached only after one of the two caught exception kinds. Any other exception propagates
        // to the caller.
        return false;
    }
}
