/*
 * XAML markup extension that returns a brand-specific image name. It fetches the branding service
 * from the shared service provider when it is constructed, and ProvideValue blocks until
 * GetBrandImageName returns for ImageName.
 */
using Component.Branding.Abstractions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;

namespace Component.Branding.Maui.Extensions;

public class BrandImageNameMarkupExtension : IMarkupExtension
{
    public string ImageName { get; set; }

    private readonly IBrandingService _brandingService;
    public BrandImageNameMarkupExtension()
    {
        _brandingService = Component.Branding.Startup.ServiceProvider.GetService<IBrandingService>();
    }
    public object ProvideValue(IServiceProvider serviceProvider)
    {
        return _brandingService.GetBrandImageName(ImageName).Result;
    }
}
