/*
 * Answers read-only volume questions for the UI by delegating to the volume service. The two known
 * exception kinds are mapped to false or to an error string. Methods returning Result<int, string>
 * return an int on success and a string on failure, relying on Result's conversion from each. The
 * pairing type decides whether availability is really queried.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Exceptions;
using Component.RemoteControl.Helpers;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;
using RENBEVIA.Foundation.General;
using Side = RENBEVIA.Foundation.Shared.Abstractions.Models.Side;

namespace Component.RemoteControl.Handlers.Volume;

internal class VolumeQueryHandler : IVolumeQueryHandler
{
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly ILogger<VolumeQueryHandler> _logger;
    private readonly IVolumeService _volumeService;
    private readonly IPairingTypeService _pairingTypeService;

    /// <summary>
    /// Both defaults come straight from the volume service.
    /// </summary>
    public int DefaultVolumeValue => _volumeService.DefaultVolumeValue;
    public int DefaultMaxVolumeValue => _volumeService.DefaultMaxVolumeValue;
    

    public VolumeQueryHandler(IHearingSystemProvider hearingSystemProvider, ILogger<VolumeQueryHandler> logger,
        IVolumeService volumeService, IPairingTypeService pairingTypeService)
    {
        _hearingSystemProvider = hearingSystemProvider;
        _logger = logger;
        _volumeService = volumeService;
        _pairingTypeService = pairingTypeService;
    }

    /// <summary>
    /// Queries every side concurrently and returns true only when all answer true. For example,
    /// left true and right false gives false. With no sides, TrueForAll on an empty array gives
    /// true.
    /// </summary>
    public async Task<bool> CanAdjustIndependentlyAsync()
    {
        try
        {
            var canAdjustIndependentlyAsyncTasks = _hearingSystemProvider.Sides
                .Select(side => _volumeService.CanAdjustIndependentlyAsync(side)).ToList();
            var results = await Task.WhenAll(canAdjustIndependentlyAsyncTasks);
            return Array.TrueForAll(results, x => x);
        }
        catch (HearingSystemNotAvailableException exc)
        {
            _logger.LogError(exc, "HearingSystemNotAvailableException at CanAdjustIndependentlyAsync() ");
        }
        catch (AppBaseException exc)
        {
            _logger.LogError(exc, "AppBaseException  : SetAdjustIndependentAsync");
        }

        return false;
    }

    public async Task<bool> IsDecoupledAsync(Side side)
    {
        try
        {
            return await _volumeService.IsDecoupledAsync(side);
        }
        catch (HearingSystemNotAvailableException exc)
        {
            _logger.LogError(exc, "HearingSystemNotAvailableException at SetAdjustIndependentAsync() ");
        }
        catch (AppBaseException exc)
        {
            _logger.LogError(exc, "AppBaseException  : SetAdjustIndependentAsync");
        }

        return false;
    }

    /// <summary>
    /// The service's result is returned as is. Only the caught exceptions produce the fixed error
    /// string.
    /// </summary>
    public async Task<Result<int, string>> GetMaximalPositionAsync(Side side)
    {
        try
        {
            return (await _volumeService.GetMaximalPositionAsync(side));
        }
        catch (HearingSystemNotAvailableException exc)
        {
            _logger.LogError(exc, "HearingSystemNotAvailableException at SetSliderMaxValue() ");
        }
        catch (AppBaseException exc)
        {
            _logger.LogError(exc, "AppBaseException  : SetSliderValue");
        }

        return "Error while fetching GetMaximalPositionAsync";
    }

    /// <summary>
    /// A null volume falls through to the error string. A volume whose slider value is null yields
    /// 0 as a success.
    /// </summary>
    public async Task<Result<int, string>> GetVolumeAsync(Side side)
    {
        try
        {
            var volume = await _volumeService.GetAsync(side);
            if (volume != null) return volume.SliderValue.GetValueOrDefault();
        }
        catch (HearingSystemNotAvailableException exc)
        {
            _logger.LogError(exc, "HearingSystemNotAvailableException at SetSliderValuesAsync() ");
        }
        catch (AppBaseException exc)
        {
            _logger.LogError(exc, "AppBaseException  : SetSliderValuesAsync");
        }

        return "Error while fetching GetVolumeAsync";
    }

    /// <summary>
    /// For pairing types outside the three Bluetooth kinds, true is returned without asking the
    /// service.
    /// </summary>
    public async Task<bool> IsAvailableAsync(Side side)
    {
        try
        {
            if (IsBluetoothPairing())
            {
                return await _volumeService.IsAvailableAsync(side);
            }

            return true;
        }
        catch (HearingSystemNotAvailableException exc)
        {
            _logger.LogError(exc, "HearingSystemNotAvailableException at IsAvailableAsync");
        }
        catch (AppBaseException exc)
        {
            _logger.LogError(exc, "AppBaseException  : IsAvailableAsync");
        }
        return false;
    }

    /// <summary>
    /// Only these three pairing types count as Bluetooth pairing here.
    /// </summary>
    private bool IsBluetoothPairing()
    {
        var pairingType = _pairingTypeService.GetPairingType();
        return pairingType is PairingType.EmergencyDataPairing or PairingType.MergePairing or PairingType.SubSessionPairing;
    }
}
