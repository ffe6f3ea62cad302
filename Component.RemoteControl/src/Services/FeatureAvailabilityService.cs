using Component.Branding.Abstractions.Constants;
using Component.Contracts.Models;
using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Services;

/// <summary>
/// Reads the remote-control features from the brand's feature toggles.
/// </summary>
internal class FeatureAvailabilityService : IFeatureAvailabilityService
{
    private const string VolumeControlWaves = "VolumeControlWaves";
    private readonly IBrandingService _brandingService;

    public FeatureAvailabilityService(IBrandingService brandingService)
    {
        _brandingService = brandingService;
    }

    public Task<bool> IsVolumeControlWavesAvailable() => IsEnabled(VolumeControlWaves);

    public Task<bool> IsStreamingControlWavesAvailable() => IsEnabled(ToggleFeatureConstantKeys.StreamingControlWaves);

    public Task<bool> IsTinnitusControlWavesAvailable() => IsEnabled(ToggleFeatureConstantKeys.TinnitusControlWaves);

    public Task<bool> IsUserAllowedToAdjustIndependently() => IsEnabled(ToggleFeatureConstantKeys.UserCanDecoupleVolumeSlider);

    private async Task<bool> IsEnabled(string featureName)
    {
        return await _brandingService.GetFeatureStatus(featureName) == FeatureStatus.Enabled;
    }
}
