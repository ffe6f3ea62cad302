/*
 * Builds the active brand object by reflection from the app's package name. The second
 * dot-separated segment selects the brand. For the privatelabel segment, the configured sub-brand
 * picks the class instead, inside an extra namespace segment. The chosen name is then translated
 * through a fixed table, and the type is created from the assembly that holds ColorName. Any
 * failure is logged and turned into a null result.
 */
using Component.Branding.Abstractions;
using Component.Branding.Brands.Enums;
using Component.Contracts;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace Component.Branding.Maui.Services;

/// <summary>
/// Resolves the active brand class from the second segment of the package name, e.g.
/// "com.connexx.app" gives "connexx", mapped to "Evvidor".
/// </summary>
public class ActiveBrandProvider : IActiveBrandProvider
{
    private readonly IAppInfo _appInfo;
    private const string DefaultPrivateLabelKey =  "defaultprivatelabel";
    private readonly IConfigurationService _configurationService; 
    /// <summary>
    /// Package segments whose brand classes live in their own sub-namespace and are chosen by
    /// configuration.
    /// </summary>
    private readonly IEnumerable<string> _brandSupportSubBrand = new List<string>()
    {
        "privatelabel"
    };

    private readonly Dictionary<string, string> _brandWithDifferentPackageName = new Dictionary<string, string>()
    {
        { "hicontrol", "Vibe" },
        { "connexx", "Evvidor" },
        { "A&M", "AM" },
        { "Advance", "Dorridor" },
        { "co", "Orion" }
               
    };

    private readonly ILogger<ActiveBrandProvider> _logger;

    public ActiveBrandProvider(IAppInfo appInfo, IConfigurationService configurationService, ILogger<ActiveBrandProvider> logger)
    {
        _appInfo = appInfo;
        _configurationService = configurationService;
        _logger = logger;
    }

    public async Task<IBrand> GetActiveBrand()
    {
        try
        {
            // A package name with fewer than two segments throws here and ends in the catch, which
            // returns null.
            var packageName = _appInfo.PackageName.Split('.')[1];

            var subBrandClass = string.Empty;
            string subBrandFolder = string.Empty;
            if (_brandSupportSubBrand.Contains(packageName))
            {
                subBrandFolder = "." + packageName;
                subBrandClass = await GetSubBrandClass();
                _logger.LogInformation("subBrandClass - {SubBrandClass}",subBrandClass);
            }
            
            // GetSubBrandClass never returns an empty string, so for privatelabel packages the
            // sub-brand always wins. For example, with no configured sub-brand the name is
            // defaultprivatelabel and the type looked up is
            // Component.Branding.Brands.privatelabel.defaultprivatelabel.
            var brandClass = GetBrandClass(string.IsNullOrEmpty(subBrandClass) ? packageName : subBrandClass);
            _logger.LogInformation("Packagename - {PackageName}, BrandClassName - {BrandClassName}", packageName, brandClass);
            
            // The type name is matched ignoring case, and the lookup throws when no type is found.
            // The class needs a public parameterless constructor.
            var instance = (IBrand)Activator.CreateInstance(typeof(ColorName).Assembly.GetType($"Component.Branding.Brands{subBrandFolder}.{brandClass}", true, true));
            _logger.LogInformation("Active brand created  - {ActiveBrand}", instance);
            return instance;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception ocurred in GetActiveBrand");
            return null;
        }
    }

    private async Task<string> GetSubBrandClass()
    {
        var subBrand = await _configurationService.GetConfiguration<string>(ConfigurationKeys.SubBrandKey);
        return string.IsNullOrEmpty(subBrand) ? DefaultPrivateLabelKey : subBrand;
    }
    
    private string GetBrandClass(string brandName)
    {
        if (_brandWithDifferentPackageName.TryGetValue(brandName, out var brandWithNameDifferentPackageName))
        {
            return brandWithNameDifferentPackageName;
        }

        return brandName;
    }
}
