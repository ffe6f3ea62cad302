/*
 * Discovers brands by reflection in the assembly that holds ColorName, using the second segment of
 * the app's package name as the namespace to search. Neither property caches anything: each read
 * rescans the assembly and creates new brand instances, so callers pay the reflection cost every
 * time.
 */
using System.Reflection;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Models;
using Component.Branding.Brands.Enums;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;

namespace Component.Branding.Maui.Services;

public class SubBrandService : ISubBrandService
{
    private readonly IAppInfo _appInfo;
    private readonly ILogger<SubBrandService> _logger;
    private const string assembleyName = "Component.Branding.Brands";

    public SubBrandService(IAppInfo appInfo, ILogger<SubBrandService> logger)
    {
        _appInfo = appInfo;
        _logger = logger;
    }

public IList<BrandInfo> SupportedBrands
{
    get
    {
        var packageName = _appInfo.PackageName.Split('.')[1];

        _logger.LogInformation("GetSupportedBrands - Packagename - {PackageName}", packageName);
        var brandInfos = new List<BrandInfo>();
        // Matches non-abstract types whose namespace equals the prefix plus the segment, ignoring
        // case. Types created here that do not implement IBrand come back null from the as-cast
        // and are skipped.
        var brands = typeof(ColorName).Assembly.GetTypes()
            .Where(t => t.Namespace.Equals($"{assembleyName}.{packageName}", StringComparison.OrdinalIgnoreCase) && !t.IsAbstract)
            .ToList();

        foreach (var brand in brands)
        {
            var instance = Activator.CreateInstance(brand) as IBrand;
            if (instance != null)
            {
                brandInfos.Add(instance.BrandInfo);
            }
        }

        _logger.LogInformation("GetSupportedBrands - No of Brands - {BrandInfosCount} with Brandinfo {BrandInfos}.",brandInfos.Count,brandInfos);
        
        return brandInfos;
    }
}

    public BrandInfo DefaultBrand
    {
        get
        {
            var packageName = _appInfo.PackageName.Split('.')[1];
            _logger.LogInformation("GetDefaultBrand - Packagename - {PackageName}", packageName);
            // For the segment privatelabel, this looks for
            // Component.Branding.Brands.privatelabel.Defaultprivatelabel, ignoring case. A missing
            // type throws out of the getter, because nothing here catches it.
            var instance = (IBrand)Activator.CreateInstance(typeof(ColorName).Assembly.GetType($"{assembleyName}.{packageName}.Default{packageName}", true, true));
            _logger.LogInformation("GetDefaultBrand - ActiveBrand {ActiveBrand} with Brandinfo {BrandInfo}.",instance, instance.BrandInfo);
            return instance.BrandInfo;
        }
    }
}
