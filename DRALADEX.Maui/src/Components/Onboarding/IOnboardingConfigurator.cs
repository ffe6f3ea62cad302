namespace DRALADEX.Maui.Components.Onboarding;

/// <summary>
/// Sets up the app's onboarding.
/// </summary>
public interface IOnboardingConfigurator
{
    /// <summary>
    /// Registers the onboarding colours, views and pages of the app's brand.
    /// </summary>
    Task ConfigureOnboarding();
}
