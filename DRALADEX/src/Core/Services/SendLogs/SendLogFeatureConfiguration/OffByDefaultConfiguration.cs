using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Constants;
using Component.Contracts.Models;

namespace DRALADEX.Core.Services.SendLogs.SendLogFeatureConfiguration;

/// <summary>
/// The send-log feature is on only where the active brand switches its SendLogs feature on; a
/// brand without that switch leaves it off.
/// </summary>
public class OffByDefaultConfiguration : ISendLogFeatureConfiguration
{
    private readonly IBrandingService _brandingService;

    public OffByDefaultConfiguration(IBrandingService brandingService)
    {
        _brandingService = brandingService;
    }

    /// <inheritdoc />
    public async Task<bool> IsEnabled()
    {
        return await _brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.SendLogs) == FeatureStatus.Enabled;
    }
}
