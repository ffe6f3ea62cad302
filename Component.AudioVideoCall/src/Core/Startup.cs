/*
 * Registers the audio and video call component's services with dependency injection. It also
 * registers a resolver delegate that maps a VideoCallStrategies value to its strategy
 * implementation. Lifetimes differ: singletons live as long as the provider, while scoped services
 * get one instance per scope.
 */
using Component.AudioVideoCall.Models.LiveSwitch;
using Component.AudioVideoCall.Services.Ble;
using Component.AudioVideoCall.Services.LiveSwitch;
using Component.AudioVideoCall.Services.RemoteFitting;
using Component.AudioVideoCall.Services.Utilities;
using Component.AudioVideoCall.Services.VideoCall;
using Component.AudioVideoCall.Core.Services.Platform;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Networking;
using Component.AudioVideoCall.Services.Platform;


namespace Component.AudioVideoCall.Core
{
    public static class Startup
    {
        public static bool DemoApp { get; set; } = false;

        public static void ConfigureServices(IServiceCollection services)
        {
            services.AddSingleton<IVideoRemoteFittingComponent, VideoRemoteFittingComponent>();
            services.AddScoped<IVideoCallConfigurationService, VideoCallConfigurationService>();
            services.AddScoped<IVideoCallViewPreparationService, VideoCallViewPreparationService>();
            services.AddScoped<IVideoCallPermissionService, VideoCallPermissionService>();
            services.AddSingleton<IVideoCallDataTrackingService,VideoCallDataTrackingService>();
            services.AddScoped<IStreamService, StreamService>();
            services.AddSingleton<IVideoCallBleService, VideoCallBleService>();
            services.AddScoped<IFileService, FileService>();
            services.AddSingleton<IHttpManager, HttpManager>();
            services.AddSingleton<IVideoCallBackendService, VideoCallBackendService>();
            // Registers the existing Connectivity.Current instance, so every consumer receives
            // that same object rather than one built by the container.
            services.AddSingleton<IConnectivity>(Connectivity.Current);
            services.AddSingleton<IAVCallService, AVCallService>();
            services.AddSingleton<IVideoCallContext, VideoCallContext>();
            services.AddSingleton<IVideoCallDataPreparationServiceBase<LiveSwitchCallArgs>, LiveSwitchPreparationService>();
            services.AddSingleton<ILiveSwitchClientPreparationService, LiveSwitchClientPreparationService>();
            // LiveSwitchStrategy is registered as its concrete type so that the resolver below can
            // request it directly.
            services.AddSingleton<LiveSwitchStrategy>();
            // The factory runs once and returns a lambda that captures the provider, and each call
            // to that lambda resolves a strategy. For example, LiveSwitch yields the
            // LiveSwitchStrategy singleton, while any other value throws InvalidOperationException
            // naming that value.
            services.AddSingleton<AVCallFrameworkResolver>(serviceProvider => callingStrategy =>
            {
                return callingStrategy switch
                {
                    VideoCallStrategies.LiveSwitch => serviceProvider.GetRequiredService<LiveSwitchStrategy>(),
                    _ => throw new InvalidOperationException($"No Strategy found for {callingStrategy} ")
                };
            });
        }

        public static void Configure(IServiceProvider services)
        {

        }

        /// <summary>
        /// Delegate that consumers inject to choose an IVideoCallStrategy by its
        /// VideoCallStrategies value at run time.
        /// </summary>
        public delegate IVideoCallStrategy AVCallFrameworkResolver(VideoCallStrategies callingStrategy);

    }
}
