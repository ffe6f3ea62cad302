/*
 * Registers the wellbeing view models and services in the dependency injection container and keeps
 * the built provider in a static property. ConfigureServices must run on the service collection
 * before the provider is built. Configure is then given that provider and stores it, and
 * ServiceProvider stays null until it does. Singleton registrations such as dashboards, tiles and
 * menu tiles give one shared instance per provider. Transient ones such as settings, popups and
 * display view models give a fresh instance on every resolution.
 */
using System;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.Services;
using Component.Wellbeing.ActiveHealth.ViewModel;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using Component.Wellbeing.ActiveHealth.ViewModel.Charts;
using Component.Wellbeing.ActiveHealth.ViewModel.HearingActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.Menu;
using Component.Wellbeing.ActiveHealth.ViewModel.Onboarding;
using Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.Settings;
using Component.Wellbeing.ActiveHealth.ViewModel.SocialActivity;
using Component.Wellbeing.ActiveHealth.ViewModel.StepCounter;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Wellbeing.ActiveHealth;

public static class Startup
{
    /// <summary>
    /// Publicly settable and null before Configure runs, so any code that reads it must run after
    /// startup wiring.
    /// </summary>
    public static IServiceProvider ServiceProvider { get; set; }

    public static void ConfigureServices(IServiceCollection services)
    {
        // Singletons keep their state across every screen that injects them.
        services.AddSingleton<PhysicalActivityDashboardViewModel>();
        services.AddSingleton<SocialActivityDashboardViewModel>();
        services.AddSingleton<HearingActivityDashboardViewModel>();
        services.AddSingleton<StepCounterDashboardViewModel>();
        services.AddSingleton<MainMenuViewModel>();
        services.AddSingleton<ProgressBarViewModel>();
        services.AddSingleton<PhysicalActivityTileContentViewModel>();
        services.AddSingleton<PhysicalActivityDetailsTileContentViewModel>();
        services.AddSingleton<HearingActivityTileContentViewModel>();
        services.AddSingleton<SocialActivityTileContentViewModel>();
        services.AddSingleton<MovementMenuTileViewModel>();
        services.AddSingleton<SocialMenuTileViewModel>();
        services.AddSingleton<StepCounterMenuTileViewModel>();
        services.AddSingleton<HearingActivityMenuTileViewModel>();
        services.AddSingleton<StepCounterTileContentViewModel>();
        services.AddSingleton<DistanceAndCaloriesTileViewModel>();
        services.AddSingleton<PhysicalActivityHistoryContentViewModel>();
        services.AddSingleton<SocialActivityHistoryContentViewModel>();
        services.AddSingleton<HearingActivityHistoryContentViewModel>();
        services.AddSingleton<StepCounterHistoryContentViewModel>();
        services.AddTransient<WellbeingOnboardingViewModel>();
        services.AddTransient<InfoPopupViewModel>();
        services.AddSingleton<DataUpdatePopupViewModel>();
        services.AddTransient<TileViewModel>();
        services.AddTransient<HistoryViewModel>();
        // Transient, so each settings screen gets its own instance rather than one shared between
        // physical and hearing activity.
        services.AddTransient<ActivityTargetSettingsViewModel>();
        services.AddTransient<StepTargetSettingViewModel>();
        // Transient, so every ActivityTargetSettingsViewModel receives its own popup, whose
        // category and delegates are then set by that popup's own InitializeData.
        services.AddTransient<ActivityTargetSettingsPopupViewModel>();
        services.AddTransient<StepTargetSettingsPopupViewModel>();
        services.AddSingleton<DebugMenuViewModel>();
        services.AddTransient<CalorieCalculationSettingsViewModel>();
        services.AddSingleton<WelcomePopupViewModel>();
        services.AddTransient<TimeSpanDailyProgressViewModel>();
        services.AddTransient<IntDailyProgressViewModel>();
        // Must stay transient because ActivityTargetSettingsViewModel asks for two
        // PhysicalActivitySumDisplayViewModel parameters, one for progress and one for the target,
        // and relies on getting two separate objects. As a singleton both parameters would be the
        // same instance, and the target display would overwrite the progress display.
        services.AddTransient<PhysicalActivitySumDisplayViewModel>();
        // Transient for the same reason: the settings view model takes separate hearing progress
        // and target displays.
        services.AddTransient<HearingActivitySumDisplayViewModel>();
        services.AddTransient<StepsActivityDisplayViewModel>();
        // Transient, so each settings screen gets a chart of its own.
        services.AddTransient<CircularProgressChartViewModel>();
        services.AddTransient<TileProgressChartViewModel>();
        services.AddSingleton<BannerAreaViewModel>();
        // Interfaces are mapped to implementations as singletons, so every consumer of an
        // interface shares one implementation instance.
        services.AddSingleton<IHumanizer, Humanizer>();
        services.AddSingleton<IDataUpdatingInformationService, DataUpdatingInformationService>();
        services.AddSingleton<IMigrateTargetGoalSettings, MigrateTargetGoalSettings>();
        services.AddSingleton<IFallbackFontProvider, FallbackFontProvider>();
        services.AddSingleton<IWellbeingFeatureRequirementsService, WellbeingFeatureRequirementsService>();
        services.AddSingleton<IWellbeingOnboardingService, WellbeingOnboardingService>();
        services.AddSingleton<IWellbeingDataTrackingService, WellbeingDataTrackingService>();
        services.AddTransient<HeightSettingsViewModel>();
        services.AddTransient<WeightSettingsViewModel>();
    }

    /// <summary>
    /// Call after building the provider from the collection filled by ConfigureServices; calling it
    /// again replaces the stored provider.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
    }
}
