/*
 * Fetches the active brand and writes each of its color entries into the application-wide resource
 * dictionary, so resources looked up by those keys get the brand colors.
 */
using Component.Branding.Abstractions;

namespace Component.Branding.Maui.Service;

internal class ApplyColorService : IApplyColorService
{
    private readonly IActiveBrandProvider _activeBrandProvider;

    public ApplyColorService(IActiveBrandProvider activeBrandProvider)
    {
        _activeBrandProvider = activeBrandProvider;
    }

    public async Task ApplyColors()
    {
        
        // GetActiveBrand returns null when resolution fails; there is nothing to apply then.
        var brand = await _activeBrandProvider.GetActiveBrand();

        if (brand == null)
        {
            return;
        }

        if (brand.Colors.Any())
        {
            foreach (var colorMapping in brand.Colors)
            {
                // Keys that already exist are overwritten through the indexer and new keys are
                // added, because Add would throw on a key that is already present. Each value is
                // parsed by Color.FromArgb as a hex color string.
                if (Application.Current.Resources.ContainsKey(colorMapping.Key))
                {
                    Application.Current.Resources[colorMapping.Key] = Color.FromArgb(colorMapping.Value);
                }
                else
                {
                    Application.Current.Resources.Add(colorMapping.Key, Color.FromArgb(colorMapping.Value));
                }
            }
        }
    }
}
