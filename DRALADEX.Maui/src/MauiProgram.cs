/*
 * Builds the MAUI application by chaining onto one builder the app class, toolkit, camera, media,
 * maps, component services, Sentry, a platform effect, custom handlers and fonts. A Firebase
 * service then hooks into the same builder before it is built. After Build, the service provider
 * is kept in a static field, and the dynamic branding resource is resolved from it and registered.
 * Those last steps must follow Build, because the provider exists only then.
 */
using CommunityToolkit.Maui;
using Component.Branding.Abstractions;
using Component.Branding.Brands;
using Component.Branding.Maui;
using Component.Consent.Maui.Platforms;
using Component.DigitalAssistant.Abstractions;
using Component.Telecare.AsyncRemoteFitting;
using Component.Telecare.Chat;
using Component.Telecare.Chat.Services;
using Component.Telecare.Connection;
using Component.Telecare.DailySatisfaction;
using DryIoc;
using Microsoft.Extensions.Logging;
using DRALADEX.Core;
using DRALADEX.Core.Views.CustomControls;
using DRALADEX.Maui.Components;
using DRALADEX.Maui.Constructor;
using DRALADEX.Maui.CrashReporting;
using DRALADEX.Maui.Platforms;
using System.Drawing;
using Component.Consent.Maui.Views.Effects;
using Component.DigitalAssistant.MAUI.Views.VideoPage;
using DRALADEX.Maui.Platforms.Android.UILayer.CustomHandler;
using Color = Microsoft.Maui.Graphics.Color;

namespace DRALADEX.Maui;

public static class MauiProgram
{
    /// <summary>
    /// Null until CreateMauiApp has run, so code reading it earlier gets null.
    /// </summary>
    public static IServiceProvider serviceProvider;

    public static MauiApp CreateMauiApp()
    {
        var builder =  MauiApp.CreateBuilder()
                               .UseMauiApp<App>()
                               .UseMauiCommunityToolkit()
                               .UseMauiCameraView()
                               .UseMauiCommunityToolkitMediaElement()
                               .UseMauiMaps()
                               .ConfigureComponentsServices()
                               .ConfigureSentry()
                               .ConfigureEffects(effects =>
                               {
                                   // Both types share the name SearchBarIconColorEffect, so each
                                   // is fully qualified: the first is the cross-platform effect,
                                   // the second its platform implementation.
                                   effects.Add<Component.Consent.Maui.Views.Effects.SearchBarIconColorEffect, Component.Consent.Maui.Platforms.SearchBarIconColorEffect>();
                               })
                               .ConfigureBeforeStarted(_ =>
                               {
                                   // Runs before startup; the work is synchronous, so a completed
                                   // task is returned.
                                   ThemeResource.UpdateNavigationMenu();
                                   ThemeResource.UpdateMenuItems();
                                   return Task.CompletedTask;
                               })
                               .ConfigureMauiHandlers(x =>
                               {
                                   x.AddHandler<CustomSwitch, CustomSwitchHandler>();
                                   x.AddHandler<VideoPlayer, VideoPlayerHandler>();
                               })
                               .ConfigureFonts(fonts =>
                               {
                                   // The second argument is the alias that styles and XAML use as
                                   // the font family.
                                   fonts.AddFont("Configuration_-_UI-Regular.otf", "ConfigurationRegular");
                                   fonts.AddFont("Configuration_-_UI-Medium.otf", "ConfigurationMedium");
                                   fonts.AddFont("Configuration_-_UI-Bold.otf", "ConfigurationBold");

                                   fonts.AddFont("SpinachRegularFont.ttf", "SpinachRegular");
                               });
        // Must come before Build, since the builder cannot be changed afterwards.
        FirebaseService.CreateInstance(builder);
        var app = builder.Build();

        MauiProgram.serviceProvider = app.Services;

        // GetRequiredService throws if DynamicBrandingResource was never registered.
        ManualProperties.RegisterDynamicBranding(MauiProgram.serviceProvider.GetRequiredService<DynamicBrandingResource>());

        return app;
    }
}
