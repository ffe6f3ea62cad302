using DRALADEX.Core;

namespace DRALADEX.Maui.Constructor;

/// <summary>
/// Properties the app sets by hand once the MAUI app is built.
/// </summary>
public static class ManualProperties
{
    /// <summary>
    /// The dynamic branding resource the app's pages read.
    /// </summary>
    public static DynamicBrandingResource DynamicBranding { get; private set; }

    /// <summary>
    /// Keeps the dynamic branding resource for the app's pages.
    /// </summary>
    public static void RegisterDynamicBranding(DynamicBrandingResource dynamicBrandingResource)
    {
        DynamicBranding = dynamicBrandingResource;
    }
}
