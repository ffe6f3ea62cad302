/*
 * Wires the Connection component into a MAUI app in three stages. ConfigureServices adds the
 * shared component services and the four views to the container. Configure keeps the built
 * provider and registers each view with the view repository under its navigation path.
 * LoadResources then relies on that stored provider and on a running Application, so it must run
 * after Configure.
 */
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Enums;
using Component.Contracts;
using Component.Telecare.Connection.Helpers;
using Component.Telecare.Connection.MAUI.Resources;
using Component.Telecare.Connection.MAUI.Views;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using System.Diagnostics.CodeAnalysis;

namespace Component.Telecare.Connection.MAUI
{
    [ExcludeFromCodeCoverage]
    public static class Startup
    {
        /// <summary>
        /// Assigned only in Configure; LoadResources dereferences it with the null-forgiving
        /// operator, so calling it earlier throws.
        /// </summary>
        public static IServiceProvider? ServiceProvider { get; private set; }

        public static void ConfigureServices(IServiceCollection services)
        {
            Telecare.Connection.Startup.ConfigureServices(services);
            // Transient, so each resolution yields a fresh page rather than a reused one.
            services.AddTransient<TelecareSetupPage>();
            services.AddTransient<PracticeInfoPage>();
            services.AddTransient<CodeEntryPage>();
            services.AddTransient<EnvironmentSelectionView>();
        }

        public static void Configure(IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider;
            Telecare.Connection.Startup.Configure(serviceProvider);

            var register = serviceProvider.GetRequiredService<IViewRepository>();
            // Register returns a task, blocked on here because Configure is synchronous, so every
            // path is registered before Configure returns.
            register.Register<TelecareSetupPage>(NavigationPaths.TelecareSetupPage).GetAwaiter().GetResult();
            register.Register<PracticeInfoPage>(NavigationPaths.PracticeInfoPage).GetAwaiter().GetResult();
            register.Register<CodeEntryPage>(NavigationPaths.CodeEntryPage).GetAwaiter().GetResult();
            register.Register<EnvironmentSelectionView>(NavigationPaths.EnvironmentSelection).GetAwaiter().GetResult();
        }

        public static async Task LoadResources()
        {
            var brandingService = ServiceProvider!.GetRequiredService<IBrandingService>();
            var colorMapper = ServiceProvider.GetRequiredService<IColorMapper>();

            var brandInfo = await brandingService.GetBrandInfo();
            // A null DisplayId makes this cast throw instead of selecting a mapping.
            var brandDisplayId = (BrandDisplayId)brandInfo.DisplayId!;
            var colorPalette = await brandingService.GetColorPalette();

            IColorMapping componentColorMapping = CreateColorMapping(brandDisplayId, colorPalette);

            var mergedDictionaries = Microsoft.Maui.Controls.Application.Current!.Resources;
            ResourceDictionaryLoader.Init(mergedDictionaries);
            // Each call appends another merged dictionary, so repeated calls stack copies, and the
            // cast throws if the mapper returns anything other than a ResourceDictionary.
            mergedDictionaries.MergedDictionaries.Add((ResourceDictionary)colorMapper.MapColorPaletteToComponentColorMapping(colorPalette, (IComponentColorMapping)componentColorMapping, "Connection"));
        }

        /// <summary>
        /// Only the Evvidor brand gets its own mapping; every other brand falls back to the
        /// default one.
        /// </summary>
        private static IColorMapping CreateColorMapping(BrandDisplayId brandDisplayId, Branding.Abstractions.ColorPalette.IColorPalette colorPalette)
        {
            if (brandDisplayId == BrandDisplayId.Evvidor)
            {
                return new EvvidorColorMapping(colorPalette);
            }

            return new DefaultColorMapping(colorPalette);
        }
    }
}
