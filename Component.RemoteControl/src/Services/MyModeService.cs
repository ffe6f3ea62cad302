using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Constants;
using Component.RemoteControl.Contracts.Internals;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Services;

/// <summary>
/// Temporary modes of the Bluetooth hearing system; the favourite is kept in the configuration.
/// </summary>
internal class MyModeService : BaseService, IMyModeService
{
    private readonly IConfigurationService _configurationService;

    public MyModeService(IHearingSystemProvider hearingSystemProvider, IConfigurationService configurationService, ILogger<MyModeService> logger)
        : base(hearingSystemProvider, logger)
    {
        _configurationService = configurationService;
    }

    private ITemporaryHearingInstrumentSettingsExtension Modes => BleHearingSystem.GetExtension<ITemporaryHearingInstrumentSettingsExtension>();

    public async Task<TemporaryHearingInstrumentSetting> GetAsync(Side side)
    {
        return await Modes.GetAsync(side);
    }

    public Task<ModeLimitations> CanBeEnabledAsync()
    {
        return Modes.CanBeEnabledAsync(HearingSystemProvider.MasterSide, CancellationToken.None);
    }

    public Task<bool> WriteAsync(TemporaryHearingInstrumentSetting setting)
    {
        Logger.LogInformation("WriteAsync(), mode {Mode}", setting);
        return Modes.WriteAsync(setting, CancellationToken.None, ReceiverSide.Both);
    }

    public Task SetFavoriteMode(TemporaryHearingInstrumentSetting setting)
    {
        return _configurationService.SetConfiguration(InternalConfigurationKeys.FavoriteMode, setting);
    }

    public Task<TemporaryHearingInstrumentSetting> GetFavoriteMode()
    {
        return _configurationService.GetConfiguration(InternalConfigurationKeys.FavoriteMode);
    }
}
