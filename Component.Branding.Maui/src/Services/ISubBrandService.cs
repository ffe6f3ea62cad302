/*
 * Exposes the brands available for the app's package and that package's default brand.
 */
using Component.Branding.Abstractions.Models;

namespace Component.Branding.Maui.Services;

public interface ISubBrandService
{
    IList<BrandInfo> SupportedBrands { get; }

    BrandInfo DefaultBrand { get; }
}
