/*
 * Internal entry point that Startup.Apply and configuration changes use to reapply branding.
 */
namespace Component.Branding.Maui.Services;

internal interface IApplyBrandingService
{
    Task ApplyBranding();
}
