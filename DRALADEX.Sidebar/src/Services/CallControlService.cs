using System.Threading.Tasks;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Constants;
using Component.Branding.Abstractions.Enums;
using Component.Contracts.Models;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Devices;
using DRALADEX.Sidebar.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.General;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using IConfigurationService = Component.Contracts.IConfigurationService;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace DRALADEX.Sidebar.Services;

/// <summary>
///     service to control the call control operations for the hearing aids.
/// </summary>
public class CallControlService : ICallControlService
{
    private readonly IBrandingService _brandingService;
    private readonly IHearingSystemProvider _hearingSystemProvider;
    private readonly IDeviceInfo _deviceInfo;
    private readonly ILogger _logger;
    private readonly IConfigurationService _configurationService;
    private const string ExceptionMsg = "Operation cannot be performed without Bluetooth connected";

    private bool BluetoothConnected => _hearingSystemProvider.BluetoothConnected();

    /// <summary>
    ///     initializes a new instance of the CallControlService class with the specified parameters.
    /// </summary>
    /// <param name="brandingService">The branding service.</param>
    /// <param name="hearingSystemProvider">The hearing system provider.</param>
    /// <param name="deviceInfo">The device info.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="configurationService">The configuration service.</param>
    public CallControlService(IBrandingService brandingService, IHearingSystemProvider hearingSystemProvider,
        IDeviceInfo deviceInfo, ILogger<CallControlService> logger,
        IConfigurationService configurationService)
    {
        _brandingService = brandingService;
        _hearingSystemProvider = hearingSystemProvider;
        _deviceInfo = deviceInfo;
        _logger = logger;
        _configurationService = configurationService;
    }

    /// <summary>
    ///     returns true if call control feature is supported, else false.
    /// </summary>
    public async Task<bool> IsFeatureSupportedAsync()
    {
        // Only iOS offers the feature; every other platform returns false before the branding
        // lookup or any Bluetooth traffic happens.
        if (_deviceInfo.Platform != DevicePlatform.iOS)
        {
            return false;
        }

        // The branding check runs first and the && short-circuits, so the hearing aids are only
        // queried when the feature toggle is Visible.
        var isFeatureSupported = await _brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.CallControl) ==
                                 FeatureStatus.Visible && await IsSupported();

        _logger.LogInformation($"{nameof(IsFeatureSupportedAsync)}(), isFeatureSupported: {isFeatureSupported}");

        return isFeatureSupported;
    }

    /// <summary>
    ///     return the type of call control support for the paired hearing aids.
    /// </summary>
    public async Task<CallControlSupport> GetTypeOfCallControlSupport()
    {
        // Throws instead of returning a default so callers can tell "no connection" apart from
        // "not supported"; IsSupported catches this and falls back to the cached value.
        if (!BluetoothConnected)
        {
            throw new BluetoothNotConnectedException(ExceptionMsg);
        }

        var callControl = _hearingSystemProvider.BleHearingSystem.CallControl();

        // Support is read from the master side only, whereas enable and disable below address both
        // sides.
        var side = _hearingSystemProvider.MasterSide;
        var typeOfCallControlSupport = await callControl.GetSupportAsync(side);

        _logger.LogInformation($"{nameof(GetTypeOfCallControlSupport)}()," +
                               $" GetSupportAsync: {typeOfCallControlSupport} with side {side}");

        return typeOfCallControlSupport;
    }

    /// <summary>
    ///     gets the status of call control for the paired hearing aid.
    /// </summary>
    public async Task<bool> IsEnabledAsync()
    {
        if (!BluetoothConnected)
        {
            throw new BluetoothNotConnectedException(ExceptionMsg);
        }

        // The state is read from the master side only, so a mismatch between the two aids shows up
        // as the master's value.
        var isEnable = await _hearingSystemProvider.BleHearingSystem.CallControl()
            .IsEnabledAsync(_hearingSystemProvider.MasterSide);

        _logger.LogInformation($"{nameof(IsEnabledAsync)}()," +
                               $" isEnable: {isEnable} with side {_hearingSystemProvider.MasterSide}");

        return isEnable;
    }

    /// <summary>
    ///     enables the call control for the paired hearing aids.
    /// </summary>
    public async Task<bool> EnableAsync()
    {
        if (!BluetoothConnected)
        {
            throw new BluetoothNotConnectedException(ExceptionMsg);
        }

        // Both sides are written in one call; the result is whatever the Bluetooth layer reports
        // for that combined call.
        var callControlEnabled =
            await _hearingSystemProvider.BleHearingSystem.CallControl().EnableAsync(ReceiverSide.Both);

        _logger.LogInformation($"{nameof(EnableAsync)}()," +
                               $" callControlEnabled: {callControlEnabled} with side {ReceiverSide.Both}");

        return callControlEnabled;
    }

    /// <summary>
    ///     disables the call control for the paired hearing aids.
    /// </summary>
    public async Task<bool> DisableAsync()
    {
        if (!BluetoothConnected)
        {
            throw new BluetoothNotConnectedException(ExceptionMsg);
        }

        var callControlDisabled =
            await _hearingSystemProvider.BleHearingSystem.CallControl().DisableAsync(ReceiverSide.Both);
        _logger.LogInformation($"{nameof(DisableAsync)}()," +
                               $" callControlDisabled: {callControlDisabled} with side {ReceiverSide.Both}");

        return callControlDisabled;
    }

    /// <summary>
    /// handles the support type for feature support
    /// </summary>
    private async Task<bool> IsSupported()
    {
        try
        {
            var support = await GetTypeOfCallControlSupport();

            // Only Cis and Bis count as supported; any other known value is stored as false.
            var isFeatureSupported = support == CallControlSupport.Cis || support == CallControlSupport.Bis;

            // ErrorUnknown means the device gave no usable answer, so the last cached result is
            // used and the cache is left untouched.
            if (support == CallControlSupport.ErrorUnknown)
            {
                return await IsCallControlSupportedCachedValue();
            }

            // Set featureSupported flag if support flag was successfully retrieved from hearing device
            await _configurationService.SetConfiguration(ConfigurationKeys.IsCallControlSupported, isFeatureSupported);

            return isFeatureSupported;
        }
        catch (BluetoothNotConnectedException ex)
        {
            // A lost connection is logged, not rethrown, so the feature check still answers from
            // the cache.
            _logger.LogError(ex, "IsSupported() => BluetoothNotConnectedException");
        }
        catch (AppBaseException ex)
        {
            _logger.LogError(ex, "IsSupported() => AppBaseException");
        }

        // Reached only after a caught exception; an absent cache entry yields false.
        return await IsCallControlSupportedCachedValue();
    }

    /// <summary>
    /// Checks if the call control feature is supported based on the cached value.
    /// </summary>
    /// <returns>Returns true if the call control feature is supported, otherwise false.</returns>
    private async Task<bool> IsCallControlSupportedCachedValue() =>
        await _configurationService.ContainsConfiguration<bool>(ConfigurationKeys.IsCallControlSupported) &&
        await _configurationService.GetConfiguration<bool>(ConfigurationKeys.IsCallControlSupported);
}
