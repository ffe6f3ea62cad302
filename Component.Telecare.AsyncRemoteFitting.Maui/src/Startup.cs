/*
 * Wires this MAUI layer into the app in three steps. ConfigureServices adds the base layer's
 * services and the four pages. Configure stores the built provider, configures the base layers and
 * maps each page to its navigation path. LoadResources then uses that stored provider to read the
 * brand and its color palette, pick a color mapping and merge the resulting dictionaries into the
 * application resources. It must run after Configure.
 */
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Enums;
using Component.Contracts;
using Component.Telecare.AsyncRemoteFitting.Helpers;
using Component.Telecare.AsyncRemoteFitting.Maui.Resources;
using Component.Telecare.AsyncRemoteFitting.Maui.Views;
using Component.Telecare.AsyncRemoteFitting.MAUI.Resources;
using Microsoft.Extensions.DependencyInjection;
using AsyncRemoteFitting = Component.Telecare.AsyncRemoteFitting;

namespace Component.Telecare.AsyncRemoteFitting.Maui
{
    public static class Startup
    {
        /// <summary>
        /// The base layer's services are added first. The pages are transient, so every resolution
        /// creates a new instance.
        /// </summary>
        public static void ConfigureServices(IServiceCollection services)
        {
            AsyncRemoteFitting.Startup.ConfigureServices(services);

            services.AddTransient<NewUpdateAvailablePage>();
            services.AddTransient<UpdateInfoPopup>();
            services.AddTransient<AsyncRemoteTuningPage>();
            services.AddTransient<ErrorPage>();
        }

        public static void Configure(IServiceProvider serviceProvider)
        {
            // Stored before anything else because LoadResources resolves its services through this
            // property; calling LoadResources before Configure throws on a null provider.
            ServiceProvider = serviceProvider;

            // Configure base layers
            AsyncRemoteFitting.Startup.Configure(serviceProvider);
            Core.MAUI.Startup.Configure(serviceProvider);

            // Register View's to ViewRepository
            var viewRepository = serviceProvider.GetRequiredService<IViewRepository>();
            // Register is asynchronous but is waited on here, so all four routes exist when
            // Configure returns.
            viewRepository.Register<NewUpdateAvailablePage>(NavigationPaths.NewUpdateAvailablePage).GetAwaiter().GetResult();
            viewRepository.Register<ErrorPage>(NavigationPaths.ErrorPage).GetAwaiter().GetResult();
            viewRepository.Register<UpdateInfoPopup>(NavigationPaths.UpdatePopUpPage).GetAwaiter().GetResult();
            viewRepository.Register<AsyncRemoteTuningPage>(NavigationPaths.AsyncRemoteTuningPage).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Set only by Configure.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; private set; }

        public static async Task LoadResources()
        {
            var brandingService = ServiceProvider.GetRequiredService<IBrandingService>();
            var colorMapper = ServiceProvider.GetRequiredService<IColorMapper>();

            var brandInfo = await brandingService.GetBrandInfo();
            // The raw display id is cast to the enum; an id with no named member still casts and
            // falls to the default mapping.
            var brandId = (BrandDisplayId)brandInfo.DisplayId;
            var colorPalette = await brandingService.GetColorPalette();

            var colorMapping = CreateColorMapping(brandId, colorPalette);

            var appResources = Microsoft.Maui.Controls.Application.Current?.Resources;

            ResourceDictionaryLoader.Init(appResources);

            // The component's own resources are added first, then the brand color dictionary built
            // from the palette and the chosen mapping, tagged "AsyncRemoteFitting". The mapper's
            // result is cast to a MAUI ResourceDictionary, so any other return type throws here.
            appResources.MergedDictionaries.Add(new AsyncRemoteFittingResources());
            appResources.MergedDictionaries.Add(
                (Microsoft.Maui.Controls.ResourceDictionary)colorMapper.MapColorPaletteToComponentColorMapping(
                    colorPalette,
                    colorMapping,
                    "AsyncRemoteFitting"));
        }

        private static IColorMapping CreateColorMapping(BrandDisplayId brandDisplayId, IColorPalette colorPalette)
        {
            // Only Evvidor has its own mapping; every other brand shares DefaultColorMapping.
            return brandDisplayId switch
            {
                BrandDisplayId.Evvidor => new EvvidorColorMapping(colorPalette),
                _ => new DefaultColorMapping(colorPalette)
            };
        }
    }
}
