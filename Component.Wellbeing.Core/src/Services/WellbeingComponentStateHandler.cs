/*
 * Decides whether the wellbeing feature should be active and stores that decision as a boolean
 * configuration value. Each time the connection state provider reports a connected state, a fixed
 * chain of checks runs against branding metadata and the connected hearing system. The chain stops
 * at the first check that errors or comes out negative. A completed chain yields true or false,
 * and if that differs from the stored value, the value is written and IsActiveChanged is raised. A
 * chain that ends in an error leaves both the stored value and listeners untouched, while IsActive
 * just reads the stored value back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Enums;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Logging;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Abstractions.Interfaces;
using Component.Wellbeing.Abstractions.Models;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Core.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Wellbeing.Core.Services;

using IBrandingService = Component.Branding.Abstractions.IBrandingService;

public class WellbeingComponentStateHandler : IWellbeingComponentStateHandler
{
    private readonly IConfigurationService _configurationService;
    private readonly IBleHearingSystemProvider _hearingSystemProvider;

    private readonly ILogger<WellbeingComponentStateHandler> _logger;
    private readonly IBrandingService _brandingService;

    /// <summary>
    /// Metadata key under which the branding service holds the requirements object; when it is
    /// absent, the chain stops with a negative result.
    /// </summary>
    private const string WellbeingConfigurationKey = "WellbeingFeatureRequirements";
    /// <summary>
    /// Feature name passed to the branding service's toggle lookup.
    /// </summary>
    private const string WellbeingFeatureKey = "Wellbeing";
    public event EventHandler<IsActiveChangedEventArgs>? IsActiveChanged;
    /// <summary>
    /// The single configuration entry that IsActive and GetPreviousIsActiveState read and that
    /// CheckActiveStateAndInvokeChangedEvent writes.
    /// </summary>
    private readonly ConfigurationKey<bool> _isWellbeingActiveKey = ConfigurationKeys.IsWellbeingActive;

    public WellbeingComponentStateHandler(IConfigurationService configurationService,
        IBleHearingSystemProvider hearingSystemProvider,
        ILogger<WellbeingComponentStateHandler> logger,
        IBrandingService brandingService,
        IConnectionStateProvider connectionStateProvider)
    {
        _configurationService = configurationService;
        _hearingSystemProvider = hearingSystemProvider;
        _logger = logger;
        _brandingService = brandingService;

        // With a null provider this instance never starts an evaluation.
        if (connectionStateProvider is not null)
        {
            connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
        }
    }

    /// <summary>
    /// Read from the provider on each access, so every check sees whatever system is present at
    /// that moment; null when the provider or its system is null.
    /// </summary>
    private IHearingSystem? HearingSystem => _hearingSystemProvider?.BleHearingSystem;

    public async Task<bool> IsActive()
    {
        return await _configurationService.GetConfiguration(_isWellbeingActiveKey);
    }

    private async void OnConnectionStateChanged(object sender, ConnectionStateEventArgs e)
    {
        // Only a connection triggers evaluation; every other state leaves the stored flag
        // untouched.
        if (e.ConnectionState != ConnectionState.Connected)
        {
            return;
        }

        // A successful negative result still goes through and can switch the flag to false; only
        // an evaluation error (IsEvaluationSuccessful false) skips the update.
        var evaluationStatus = await EvaluateFeatureStatus();
        if (!evaluationStatus.IsEvaluationSuccessful)
        {
            return;
        }

        await CheckActiveStateAndInvokeChangedEvent(evaluationStatus.EvaluationResult);
    }

    private async Task<WellbeingFeatureRequirements?> GetWellbeingConfiguration()
    {
        var wellbeingMetaDatasExist = await _brandingService.GetMetaDataIfExists<WellbeingFeatureRequirements>(WellbeingConfigurationKey);
        // Item1 tells whether the metadata exists; when it does not, null is returned so that
        // EvaluatePreconditionsFromConfiguration ends the chain.
        return wellbeingMetaDatasExist.Item1 ? wellbeingMetaDatasExist.Item2 : null;
    }

    // Evaluate all important conditions regarding the state of the wellbeing feature
    private async Task<EvaluationStatus> EvaluateFeatureStatus()
    {
        var wellbeingFeatureRequirements = await GetWellbeingConfiguration();

        // Order matters: the requirements check runs before every condition that dereferences the
        // requirements with !, and the Bluetooth check runs before every condition that uses
        // HearingSystem!, so those later steps run only after both were found present. The toggle
        // check comes first and never touches the device.
        List<Func<WellbeingFeatureRequirements?, Task<EvaluationStatus>>> evaluationConditions =
        [
            _ => EvaluateFeatureToggleStatus(),
            EvaluatePreconditionsFromConfiguration,
            _ => EvaluateBluetoothConnected(),
            EvaluateWellbeingSupportedForCurrentBrand,
            EvaluateMinimumPlatformPrecondition,
            EvaluateMotionSensorPrecondition,
            EvaluateFirmwareVersionPrecondition
        ];

        foreach (var condition in evaluationConditions)
        {
            // Every condition receives the same requirements object, fetched once above; the
            // conditions that ignore it are wrapped in discarding lambdas.
            var evalStatus = await condition(wellbeingFeatureRequirements);
            // Errors during evaluation and a negative evaluation result leads us to stop the evaluation
            if (!ShouldEvaluateNextCondition(evalStatus))
            {
                return evalStatus;
            }
        }

        // Reached only when every condition returned a successful positive status.
        return EvaluatedPositiveEvaluationStatus;
    }

    private async Task<EvaluationStatus> EvaluateFeatureToggleStatus()
    {
        // Only FeatureStatus.Enabled counts as positive; any other status is a successful
        // negative, which stops the chain without an error.
        var featureStatus = await _brandingService.GetFeatureStatus(WellbeingFeatureKey);

        return new EvaluationStatus
        {
            EvaluationResult = featureStatus == FeatureStatus.Enabled,
            IsEvaluationSuccessful = true
        };
    }

    private Task<EvaluationStatus> EvaluateBluetoothConnected()
    {
        // A missing system or an unconnected side counts as an error (FailedEvaluationResult), not
        // a negative, so the stored flag is left as it is.
        if (HearingSystem is null || !IsHearingSystemBluetoothConnected(HearingSystem))
        {
            _logger.LogInformation("No connected hearing aids found.");
            return Task.FromResult(FailedEvaluationResult);
        }

        return Task.FromResult(EvaluatedPositiveEvaluationStatus);
    }

    private static bool IsHearingSystemBluetoothConnected(IHearingSystem hearingSystem)
    {
        // Every side must report Connected; for example, with two sides, one disconnected side
        // fails the check. LINQ All returns true for an empty Sides collection.
        return hearingSystem.Sides.All(side => hearingSystem.DeviceState().GetConnectionStatus(side) == ConnectionStatus.Connected);
    }

    private Task<EvaluationStatus> EvaluatePreconditionsFromConfiguration(WellbeingFeatureRequirements? wellbeingFeatureRequirements)
    {
        if (wellbeingFeatureRequirements is null)
        {
            _logger.LogInformation("No Wellbeing requirements found.");
            return Task.FromResult(EvaluatedNegativeEvaluationResult);
        }

        return Task.FromResult(EvaluatedPositiveEvaluationStatus);
    }

    private static bool ShouldEvaluateNextCondition(EvaluationStatus evaluationStatus)
    {
        // Both flags must be true to continue: a failed status (false, false) and a negative one
        // (true, false) each end the chain and are returned unchanged.
        return evaluationStatus.IsEvaluationSuccessful && evaluationStatus.EvaluationResult;
    }

    private async Task<EvaluationStatus> EvaluateWellbeingSupportedForCurrentBrand(WellbeingFeatureRequirements? wellbeingFeatureRequirements)
    {
        // The requirements are non-null here because EvaluatePreconditionsFromConfiguration ran
        // earlier in the chain and stops it on null.
        var supportedBrands = wellbeingFeatureRequirements!.SupportedBrandsIds;

        // An empty brand list is a successful negative, and the device is not queried.
        if (!supportedBrands.Any())
        {
            _logger.LogInformation("No supported brands found.");
            return EvaluatedNegativeEvaluationResult;
        }

        return await EvaluateBrandSupport(supportedBrands);
    }

    private async Task<EvaluationStatus> EvaluateMinimumPlatformPrecondition(WellbeingFeatureRequirements? wellbeingFeatureRequirements)
    {
        // P4 is the floor: the configured minimum can raise the requirement but never lower it.
        var minimumPlatform = Platform.P4;

        minimumPlatform = GetBiggerPlatform(minimumPlatform, wellbeingFeatureRequirements!.MinimumPlatform);

        return await IsMinimumPlatformRequirementFulfilled(minimumPlatform);
    }

    private static Platform GetBiggerPlatform(Platform firstPlatform, Platform secondPlatform)
    {
        // Returns the later of the two enum values. For example, P4 with a configured value below
        // P4 gives P4, while a configured value above P4 gives that value.
        return firstPlatform <= secondPlatform ? secondPlatform : firstPlatform;
    }

    private async Task<EvaluationStatus> EvaluateFirmwareVersionPrecondition(WellbeingFeatureRequirements? wellbeingFeatureRequirements)
    {
        var minimumFirmwareVersion = wellbeingFeatureRequirements!.MinimumFirmwareVersion;

        // A null minimum firmware version means there is no firmware requirement, so the check
        // passes without querying any device.
        return minimumFirmwareVersion != null ? await CheckIfMinimumVersionRequirementFulfilled(minimumFirmwareVersion) : EvaluatedPositiveEvaluationStatus;
    }

    private async Task<EvaluationStatus> EvaluateMotionSensorPrecondition(WellbeingFeatureRequirements? wellbeingFeatureRequirements)
    {
        try
        {
            // When the requirements do not ask for a motion sensor, the device is not queried.
            if (!wellbeingFeatureRequirements!.MotionSensor)
            {
                return EvaluatedPositiveEvaluationStatus;
            }

            // The sensor is checked only on the readout side reported by the wellbeing service,
            // not on every side.
            Side readoutSide = await HearingSystem!.Wellbeing().GetReadoutSide();

            var isMotionSenorAvailable = await HearingSystem!.Motion().IsMotionSensorAvailableAsync(readoutSide);

            var evaluationResult = new EvaluationStatus
            {
                IsEvaluationSuccessful = true,
                EvaluationResult = isMotionSenorAvailable
            };

            if (!isMotionSenorAvailable)
            {
                _logger.LogInformation("Motion sensor is not available.");
            }

            return evaluationResult;
        }
        catch (Exception e)
        {
            // Any exception becomes a failed status, which stops the chain and, in
            // OnConnectionStateChanged, leaves the stored flag unchanged.
            _logger.LogError(e, "EvaluateMotionSensorPrecondition failed");
            return FailedEvaluationResult;
        }
    }

    private async Task<EvaluationStatus> IsMinimumPlatformRequirementFulfilled(Platform minimumPlatform)
    {
        try
        {
            Side readoutSide = await HearingSystem!.Wellbeing().GetReadoutSide();
            // The platform is read from the readout side only, and a platform equal to the minimum
            // passes.
            Platform actualPlatform = await HearingSystem!.Platform().GetAsync(readoutSide);
            var platformBiggerThanMinimum = actualPlatform >= minimumPlatform;

            var evalStatus = new EvaluationStatus
            {
                IsEvaluationSuccessful = true,
                EvaluationResult = platformBiggerThanMinimum
            };

            if (!platformBiggerThanMinimum)
            {
                var customDimensions = new Dictionary<string, string>
                {
                    {"PlatformVersion", actualPlatform.ToString()},
                    {"MinimumPlatformVersion", minimumPlatform.ToString()}
                };
                // Both values are logged only on the negative path, to show which requirement was
                // missed.
                _logger.LogWithCustomDimensions(LogLevel.Information, $"Platform version is not supported.",
                    customDimensions);
            }

            return evalStatus;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "GetPlatformAsync failed");
            return FailedEvaluationResult;
        }
    }

    private async Task<EvaluationStatus> CheckIfMinimumVersionRequirementFulfilled(Version minimumFirmwareVersion)
    {
        try
        {
            // Firmware must meet the minimum on each side, and the first side below it ends the
            // loop with a negative result. For example, with minimum 2.0 and sides at 2.1 and 1.9,
            // the second side returns negative. System.Version compares component by component, so
            // 2.10 counts as newer than 2.9.
            foreach (Side side in _hearingSystemProvider.BleHearingSystem!.Sides)
            {
                var actualFirmwareVersion = await HearingSystem!.FirmwareVersion().GetAsync(side);

                if (actualFirmwareVersion >= minimumFirmwareVersion)
                {
                    continue;
                }

                var customDimensions = new Dictionary<string, string>
                {
                    {"FirmwareVersion", actualFirmwareVersion.ToString()},
                    {"MinimumFirmwareVersion", minimumFirmwareVersion.ToString()}
                };
                _logger.LogWithCustomDimensions(LogLevel.Information, $"Firmware version is not supported.",
                    customDimensions);

                return EvaluatedNegativeEvaluationResult;
            }

            return EvaluatedPositiveEvaluationStatus;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "CheckIfMinimumVersionRequirementFulfilled failed");
            return FailedEvaluationResult;
        }
    }

    private async Task<EvaluationStatus> EvaluateBrandSupport(ICollection<Brand> supportedBrands)
    {
        try
        {
            Side readoutSide = await HearingSystem!.Wellbeing().GetReadoutSide();
            // The brand is read from the readout side, and the result is whether it appears in the
            // configured list.
            var currentBrand = await HearingSystem!.DiscoveryInformation().GetBrandAsync(readoutSide);

            var evaluationStatus = new EvaluationStatus
            {
                IsEvaluationSuccessful = true,
                EvaluationResult = supportedBrands.Contains(currentBrand)
            };

            if (!evaluationStatus.EvaluationResult)
            {
                var customDimensions = new Dictionary<string, string>
                {
                    {"Brand", currentBrand.ToString()}
                };
                _logger.LogWithCustomDimensions(LogLevel.Information, $"Brand is not supported.", customDimensions);
            }

            return evaluationStatus;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "EvaluateBrandSupport failed");
            return FailedEvaluationResult;
        }
    }

    // Checks if the state of the wellbeing feature has changed by comparing the previous and the current state.
    // On changes the IsActive value gets updated and the IsActiveChanged event is raised.
    private async Task CheckActiveStateAndInvokeChangedEvent(bool currentIsActiveState)
    {
        // Comparing with the stored value means the write and the event happen only on an actual
        // change, so repeated connections with the same outcome raise nothing.
        var previousIsActiveState = await GetPreviousIsActiveState();
        if (previousIsActiveState != currentIsActiveState)
        {
            // The value is stored before the event is raised, so a handler that calls IsActive
            // already sees the new state.
            await _configurationService.SetConfiguration(_isWellbeingActiveKey, currentIsActiveState);

            var isActiveChangedEventArgs = new IsActiveChangedEventArgs(previousIsActiveState, currentIsActiveState);
            _logger.LogInformation($"Changing Wellbeing IsActive to {currentIsActiveState}");
            OnIsActiveChanged(isActiveChangedEventArgs);
        }
    }

    private async Task<bool> GetPreviousIsActiveState()
    {
        return await _configurationService.GetConfiguration(_isWellbeingActiveKey);
    }

    protected virtual void OnIsActiveChanged(IsActiveChangedEventArgs e)
    {
        IsActiveChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Each of these properties builds a new instance on every access, so a status returned to one
    /// caller is never shared with another.
    /// </summary>
    private static EvaluationStatus FailedEvaluationResult => new()
    {
        IsEvaluationSuccessful = false,
        EvaluationResult = false
    };

    private static EvaluationStatus EvaluatedNegativeEvaluationResult => new()
    {
        IsEvaluationSuccessful = true,
        EvaluationResult = false
    };

    private static EvaluationStatus EvaluatedPositiveEvaluationStatus => new()
    {
        IsEvaluationSuccessful = true,
        EvaluationResult = true
    };
}
