using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Core.Services.Branding;
using OnboardingColorKeys = Component.Onboarding.ColorKeys;

namespace DRALADEX.Core.Components.Onboarding;

/// <summary>
/// The colours of the onboarding pages.
/// </summary>
public static class ColorConfigurator
{
    /// <summary>
    /// Stores the app's onboarding colours (its OnBoarding* resources) as the onboarding component's
    /// colours; a colour the app's resources do not hold keeps the component's default.
    /// </summary>
    public static void ConfigureOnboardingColors(IColorRepository colorRepository, IConfigurationManager configurationManager)
    {
        var colors = new (ColorKey Key, string Resource)[]
        {
            (OnboardingColorKeys.AccentColor, "OnBoardingAccentColor"),
            (OnboardingColorKeys.BackgroundColor, "OnBoardingBackgroundColor"),
            (OnboardingColorKeys.TextColor, "OnBoardingTextColor")
        };
        foreach (var (key, resource) in colors)
        {
            if (Application.Current?.Resources.TryGetValue(resource, out var value) == true && value is Color color)
            {
                color.ToRgba(out var red, out var green, out var blue, out var alpha);
                colorRepository.Set(key, System.Drawing.Color.FromArgb(alpha, red, green, blue)).GetAwaiter().GetResult();
            }
        }
    }
}
