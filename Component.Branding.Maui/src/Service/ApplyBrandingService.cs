/*
 * Reapplies brand colors on demand and whenever configuration reports a sub-brand change, handing
 * the actual work to the color service. The configuration subscription is made in the constructor,
 * so it exists only after this singleton has been resolved.
 */
using Component.Branding.Abstractions;
using Component.Branding.Extension;
using Component.Branding.Maui.Services;
using Component.Contracts;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;

namespace Component.Branding.Maui.Service;

internal class ApplyBrandingService : IApplyBrandingService
{
    private readonly IApplyColorService _applyColorService;
    private readonly ILogger<ApplyBrandingService> _logger;

    public ApplyBrandingService(IApplyColorService applyColorService, IConfigurationService configurationService, ILogger<ApplyBrandingService> logger)
    {
        _applyColorService = applyColorService;
        _logger = logger;
        configurationService.ConfigurationChanged += ConfigurationService_ConfigurationChanged;
    }

    /// <summary>
    /// Changes that do not carry the sub-brand key are ignored. The handler returns void, so the
    /// reapply is started without being awaited.
    /// </summary>
    private void ConfigurationService_ConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
    {
        if (e.TryGetValue<string>(ConfigurationKeys.SubBrandKey, out var subBrand))
        {
            _logger.LogInformation("Branding SubBrand Config changed to {SubBrand}, Hence Reapplying branding", subBrand);
            ApplyBranding().FireAndForgetSafeAsync();
        }
    }
    
    public async Task ApplyBranding()
    {
        _logger.LogInformation("Applying Branding...");
        await _applyColorService.ApplyColors();
    }
}
