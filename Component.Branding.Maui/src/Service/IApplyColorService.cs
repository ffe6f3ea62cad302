/*
 * Internal contract for writing the active brand's colors into application resources.
 */
namespace Component.Branding.Maui.Service;

internal interface IApplyColorService
{
    Task ApplyColors();
}
