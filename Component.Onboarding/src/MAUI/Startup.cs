using System;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Onboarding.MAUI
{
    /// <summary>
    /// The onboarding's entry points for the MAUI app.
    /// </summary>
    public static class Startup
    {
        /// <summary>
        /// Adds the onboarding service.
        /// </summary>
        public static void ConfigureServices(IServiceCollection services)
        {
            services.AddSingleton<IOnboardingService, OnboardingService>();
        }

        /// <summary>
        /// Creates the onboarding service once the container is built, so features can register their pages.
        /// </summary>
        public static void ConfigureOnboarding(IServiceProvider serviceProvider)
        {
            serviceProvider.GetRequiredService<IOnboardingService>();
        }
    }
}
