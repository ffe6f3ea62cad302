using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Configuration;
using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.MAUI.Views;
using Component.DigitalAssistant.MAUI.Views.VideoPage;
using Component.DigitalAssistant.ViewModel;
using Component.Onboarding;
using Microsoft.Extensions.DependencyInjection;

namespace Component.DigitalAssistant.MAUI;

/// <summary>
/// Entry point of the digital assistant's MAUI part: its pages and their paths; the app hands it its
/// brand and has it register the assistant's onboarding.
/// </summary>
public static class Startup
{
    private const string OnboardingFeature = "DigitalAssistant";

    /// <summary>
    /// Adds the assistant's pages and their view models. The chat page shows the app's chat view
    /// handler, the chat view model of the app's brand.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services)
    {
        services.AddTransient(sp => new DigitalAssistantPage((ChatViewModel)sp.GetRequiredService<IChatViewHandler>(),
            sp.GetRequiredService<ILocalizationService>()));
        services.AddTransient<VideoPageViewModel>();
        services.AddTransient<VideoPage>();
        services.AddTransient<HelpWithUiPage>();
        services.AddTransient<DigitalAssistantOnBoardingViewModel>();
        services.AddTransient<DigitalAssistantOnBoardingPage>();
    }

    /// <summary>
    /// Registers the assistant's pages at their paths.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        var viewRepository = serviceProvider.GetRequiredService<IViewRepository>();
        viewRepository.Register<DigitalAssistantPage>(DigitalAssistantNavigationPaths.DA_PAGE).GetAwaiter().GetResult();
        viewRepository.Register<VideoPage>(DigitalAssistantNavigationPaths.DA_VIDEO_PAGE).GetAwaiter().GetResult();
        viewRepository.Register<HelpWithUiPage>(DigitalAssistantNavigationPaths.DA_HELP_WIH_UI_PAGE).GetAwaiter().GetResult();
        viewRepository.Register<DigitalAssistantOnBoardingPage>(DigitalAssistantNavigationPaths.DA_ONBOARDING_PAGE).GetAwaiter().GetResult();
    }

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
