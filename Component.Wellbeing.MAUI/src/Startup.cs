/*
 * Wires the wellbeing component into a MAUI app in stages. AddWellbeing registers the data,
 * active-health and core services while the app is being built. Configure is then called with the
 * built provider: it stores the provider and starts a one-time setup of the data and active-health
 * parts once the state handler reports the component as active, either on the first check or later
 * through its IsActiveChanged event. A semaphore and a flag keep that setup to a single run when
 * both paths fire. InitResources reads the stored provider, so Configure must run before it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Component.Branding.Abstractions;
using Component.Contracts;
using Component.Wellbeing.Abstractions.Interfaces;
using Component.Wellbeing.Abstractions.Models;
using Component.Wellbeing.Contracts;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using RENBEVIA.Foundation.TaskExtension;
using WellbeingActiveHealthStartup = Component.Wellbeing.ActiveHealth.MAUI.Startup;
using WellbeingCoreStartup = Component.Wellbeing.Core.Startup;
using WellbeingDataStartup = Component.Wellbeing.Data.MAUI.Startup;

namespace Component.Wellbeing.MAUI
{
    public static class Startup
    {
        /// <summary>
        /// Set by Configure; later members dereference it with !, so they rely on Configure having
        /// run.
        /// </summary>
        private static IServiceProvider? _serviceProvider;
        /// <summary>
        /// Read and written only while Semaphore is held. It is set after both Configure calls
        /// return, so a throwing call leaves it false and a later activation retries.
        /// </summary>
        private static bool _isInitialized;
        private static readonly SemaphoreSlim Semaphore = new SemaphoreSlim(1, 1);
        private static IWellbeingComponentStateHandler _wellbeingComponentStateHandler = null!;

        public static void AddWellbeing(this MauiAppBuilder builder)
        {
            WellbeingDataStartup.ConfigureServices(builder.Services);
            WellbeingActiveHealthStartup.AddActiveHealth(builder);
            WellbeingCoreStartup.AddWellbeingCore(builder.Services);
        }

        public static void Configure(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            var taskService = serviceProvider.GetRequiredService<ITaskService>();
            _wellbeingComponentStateHandler = serviceProvider.GetRequiredService<IWellbeingComponentStateHandler>();
            // The handler is subscribed before the first active check, so an activation that
            // arrives during the check still triggers setup; the semaphore absorbs the duplicate.
            _wellbeingComponentStateHandler.IsActiveChanged += OnIsActiveChanged;

            async Task AsyncTask()
            {
                if (await _wellbeingComponentStateHandler.IsActive())
                {
                    await Initialize();
                }
            }

            taskService.Run(AsyncTask);
        }

        private static void OnIsActiveChanged(object? sender, IsActiveChangedEventArgs e)
        {
            // Only a false-to-true change starts setup. For example, true to true is ignored, and
            // deactivation does nothing here.
            if (e.NewState && e.NewState != e.PreviousState)
            {
                var taskService = _serviceProvider!.GetRequiredService<ITaskService>();
                taskService.Run(Initialize).AsFireAndForget();
            }
        }

        private static async Task Initialize()
        {
            try
            {
                // Serializes the two entry points: the second caller waits, then sees the flag and
                // returns.
                await Semaphore.WaitAsync();
                if (_isInitialized)
                {
                    return;
                }

                WellbeingDataStartup.Configure(_serviceProvider!);
                WellbeingActiveHealthStartup.Configure(_serviceProvider!);
                _isInitialized = true;
            }
            finally
            {
                Semaphore.Release();
            }
        }

        public static async Task InitResources(ResourceDictionary resourceDictionary)
        {
            var resourceInitializer = _serviceProvider!.GetRequiredService<IResourceInitializer>();

            // The theme comes from branding metadata under this key; when it is absent, no
            // resources are initialized.
            var (found, featureRequirements) = await _serviceProvider!.GetRequiredService<IBrandingService>()
                .GetMetaDataIfExists<WellbeingFeatureRequirements>("WellbeingFeatureRequirements");

            if (found)
            {
                resourceInitializer?.InitializeResources(featureRequirements!.WellbeingTheme,
                    resourceDictionary!);
            }
        }

        public static async Task RegisterWellbeingOnboarding(IOnboardingService? onboardingService)
        {
            // A missing service means there is nothing to register.
            if (onboardingService == null)
            {
                return;
            }

            await onboardingService.RegisterOnboardingPages("Wellbeing", new[]
            {
                NavigationPaths.Onboarding
            });
        }

        public static MauiAppBuilder RegisterWellbeingFonts(this MauiAppBuilder builder)
        {
            return WellbeingActiveHealthStartup.RegisterWellbeingFonts(builder);
        }
    }
}
