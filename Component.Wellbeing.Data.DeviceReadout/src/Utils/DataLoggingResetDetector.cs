using System;
using System.Threading;
using System.Threading.Tasks;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Models;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;

namespace Component.Wellbeing.Data.DeviceReadout.Utils;

/// <summary>
/// Compares the hearing aid's data logging reset time with the one stored at the last reset: none
/// stored means initialization is needed, a different one means the data logging was reset.
/// </summary>
public class DataLoggingResetDetector : IDataLoggingResetDetector
{
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly IConfigurationService _configurationService;

    public DataLoggingResetDetector(IBleHearingSystemProvider bleHearingSystemProvider, IConfigurationService configurationService)
    {
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _configurationService = configurationService;
    }

    public async Task<CheckResetResult> CheckIfResetHappened()
    {
        var wellbeing = _bleHearingSystemProvider.BleHearingSystem.Wellbeing();
        var side = await wellbeing.GetReadoutSide();
        var timestamp = await wellbeing.GetDataLoggingResetTimeStampAsync(side, CancellationToken.None);
        var deviceResetDateTime = DateTimeOffset.FromUnixTimeSeconds(timestamp).UtcDateTime;
        var storedResetDateTime = await _configurationService.GetConfiguration(ConfigurationKeys.LatestDataLoggingReset);

        if (storedResetDateTime == default)
        {
            return new CheckResetResult(false, true, deviceResetDateTime);
        }

        return deviceResetDateTime != storedResetDateTime
            ? new CheckResetResult(true, false, deviceResetDateTime)
            : new CheckResetResult(false, false, null);
    }
}
