using Component.Contracts;
using Component.RemoteControl.MAUI.Helpers;
using Component.RemoteControl.MAUI.Views;

using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI;

/// <summary>
/// Registers the remote control's services and views with the app and keeps the built provider for
/// the views, converters and markup extensions that XAML creates.
/// </summary>
public static class Startup
{
    /// <summary>
    /// The app's provider, set by ConfigureRemoteControl.
    /// </summary>
    public static IServiceProvider ServiceProvider { get; private set; } = null!;

    /// <summary>
    /// Registers the remote control's services, view models and views.
    /// </summary>
    public static MauiAppBuilder AddRemoteControl(MauiAppBuilder builder)
    {
        Component.RemoteControl.Startup.RegisterRemoteControlCore(builder.Services);

        builder.Services.AddTransient<HomeView>();
        builder.Services.AddTransient<VolumeView>();
        builder.Services.AddTransient<CrosBiCrosView>();
        builder.Services.AddTransient<TinnitusVolumeView>();
        builder.Services.AddTransient<SoundBalanceView>();
        builder.Services.AddTransient<StreamingView>();
        builder.Services.AddTransient<DirectionalHearingView>();
        builder.Services.AddTransient<ProgramListingView>();
        builder.Services.AddTransient<MyModeListView>();

        return builder;
    }

    /// <summary>
    /// Keeps the built provider, configures the remote control's core and registers the pages
    /// that the remote control opens by path.
    /// </summary>
    public static IServiceProvider ConfigureRemoteControl(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;
        Component.RemoteControl.Startup.ConfigureRemoteControlCore(serviceProvider);

        var viewRepository = serviceProvider.GetRequiredService<IViewRepository>();
        viewRepository.Register<ProgramListingView>("Component.RemoteControl/view/programlistingview").GetAwaiter().GetResult();
        viewRepository.Register<MyModeListView>("MyModeListView").GetAwaiter().GetResult();

        return serviceProvider;
    }

    /// <summary>
    /// Adds the remote control's styles to the given resources.
    /// </summary>
    public static void Apply(ResourceDictionary resources)
    {
        ResourceDictionaryLoader.Init(resources);
    }
}
