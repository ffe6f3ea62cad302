/*
 * Wires the remote control component into an Android MAUI app by wrapping the shared Startup's
 * setup steps. AddRemoteControl runs the shared registration, registers the Android accessibility
 * helper as a singleton and maps two custom controls to their Android handlers.
 * ConfigureRemoteControl stores the service provider that the platform slider handler later
 * resolves branding from, so it must run before such handlers connect.
 */
using System;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.MAUI.Controls;
using Component.RemoteControl.MAUI.Platforms.Handlers;
using Component.RemoteControl.MAUI.Platforms.Helpers;
using Component.RemoteControl.MAUI.Views.CustomControls;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;

namespace Component.RemoteControl.MAUI.Platforms
{
    public static class Startup
    {
        /// <summary>
        /// Stays null until ConfigureRemoteControl runs; the null-forgiving initializer only
        /// silences warnings and does not supply a value.
        /// </summary>
        internal static IServiceProvider ServiceProvider { get; private set; } = null!;

        public static MauiAppBuilder AddRemoteControl(this MauiAppBuilder builder)
        {
            Component.RemoteControl.MAUI.Startup.AddRemoteControl(builder)
              .RegisterServices()
              .ConfigureMauiHandlers(handlers =>
              {
                  handlers.AddHandler(typeof(ProgramListEntry), typeof(ProgramListEntryHandler));
                  handlers.AddHandler(typeof(VerticalCustomSlider), typeof(VerticalSliderHandler));
              });

            return builder;
        }

        public static IServiceProvider ConfigureRemoteControl(this IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
            return Component.RemoteControl.MAUI.Startup.ConfigureRemoteControl(serviceProvider);
        }

        public static void Apply(Microsoft.Maui.Controls.ResourceDictionary resources)
        {
            Component.RemoteControl.MAUI.Startup.Apply(resources);
        }

        private static MauiAppBuilder RegisterServices(this MauiAppBuilder builder)
        {
            builder.Services.AddSingleton<IAccessibilityHelper, AccessibilityHelper>();
            return builder;
        }
    }
}
