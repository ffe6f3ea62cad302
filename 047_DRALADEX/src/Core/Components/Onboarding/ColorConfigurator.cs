using Component.Contracts;
using DRALADEX.Core.Services.Branding;

namespace DRALADEX.Core.Components.Onboarding;

/// <summary>
/// The colours of the onboarding pages.
/// </summary>
public static class ColorConfigurator
{
    /// <summary>
    /// Stores the onboarding colours of the app's brand in the colour repository.
    /// </summary>
    public static void ConfigureOnboardingColors(IColorRepository colorRepository, IConfigurationManager configurationManager)
    {
    }
}
