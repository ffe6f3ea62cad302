using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using TelecareConnectionKeys = Component.Telecare.Connection.ConfigurationKeys;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// Sets the hearing aids up for a new Telecare connection: the serial numbers of the selected
/// Bluetooth hearing aids become the ones Telecare knows the wearer by.
/// </summary>
public class HearingAidsService : IHearingAidsService
{
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly IConfigurationService _configurationService;
    private readonly ILogger<HearingAidsService> _logger;
    private readonly IFoundationConfigurationManager _foundationConfigurationManager;

    /// <summary>
    /// Uses the selected Bluetooth hearing aids, the app's configuration and its pairing record.
    /// </summary>
    public HearingAidsService(IBleHearingSystemProvider bleHearingSystemProvider, IConfigurationService configurationService, ILogger<HearingAidsService> logger,
        IFoundationConfigurationManager foundationConfigurationManager)
    {
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _configurationService = configurationService;
        _logger = logger;
        _foundationConfigurationManager = foundationConfigurationManager;
    }

    /// <summary>
    /// Stores the serial numbers of the selected Bluetooth hearing aids. A connection by serial
    /// number needs those hearing aids; a connection by code also serves hearing aids that are
    /// not connected over Bluetooth. A configured connection makes the app's pairing a Telecare one.
    /// </summary>
    public async Task<bool> ConfigureHearingDevice(TelecareConnectionWay connectionWay)
    {
        var hearingSystem = _bleHearingSystemProvider.BleHearingSystem;
        if (hearingSystem is null)
        {
            _logger.LogInformation("No Bluetooth hearing aids selected for the Telecare connection {ConnectionWay}", connectionWay);
            if (connectionWay == TelecareConnectionWay.ViaSerialNumber)
            {
                return false;
            }

            _foundationConfigurationManager.PairingType = PairingType.Telecare;
            return true;
        }

        var discoveryInformation = hearingSystem.DiscoveryInformation();
        if (hearingSystem.HasSide(Side.Left))
        {
            await _configurationService.SetConfiguration(TelecareConnectionKeys.SerialNumberLeft, discoveryInformation.GetSerialNumber(Side.Left));
        }

        if (hearingSystem.HasSide(Side.Right))
        {
            await _configurationService.SetConfiguration(TelecareConnectionKeys.SerialNumberRight, discoveryInformation.GetSerialNumber(Side.Right));
        }

        _foundationConfigurationManager.PairingType = PairingType.Telecare;
        return true;
    }
}
