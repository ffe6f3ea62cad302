using Component.Contracts.Models;
using Component.DigitalAssistant.Configuration;
using Component.Onboarding;

namespace Component.DigitalAssistant.MAUI;

/// <summary>
/// Entry point of the digital assistant's MAUI part: the app hands it its brand and has it register
/// the assistant's onboarding.
/// </summary>
public static class Startup
{
    private const string OnboardingFeature = "DigitalAssistant";

    /// <summary>
    /// The brand the app runs as, handed in by <see cref="InitAppRecord"/>; it decides which assistant
    /// the pages show.
    /// </summary>
    public static AppRecord AppRecord { get; private set; }

    /// <summary>
    /// Keeps the app's brand for the assistant's pages.
    /// </summary>
    public static void InitAppRecord(AppRecord appRecord)
    {
        AppRecord = appRecord;
    }

    /// <summary>
    /// Registers the assistant's onboarding page as the digital assistant's onboarding with the
    /// onboarding service.
    /// </summary>
    public static async Task RegisterDigitalAssistantOnboarding(IOnboardingService onboardingService)
    {
        await onboardingService.RegisterOnboardingPages(OnboardingFeature, new[]
        {
            DigitalAssistantNavigationPaths.DA_ONBOARDING_PAGE
        });
    }
}
