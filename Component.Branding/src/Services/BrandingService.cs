/*
 * Answers brand queries (info, colors, feature toggles, metadata, image names and palette) from
 * one active brand. That brand is fetched lazily from IActiveBrandProvider and cached in a field.
 * Each public method goes through GetActiveBrandAsync, which calls the provider only while the
 * cache is empty. A configuration change that carries SubBrandKey clears the cache, so the next
 * query fetches the brand again.
 */
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Enums;
using Component.Branding.Abstractions.Models;
using Component.Branding.Helpers;
using Component.Contracts;
using Component.Contracts.Models;
using Microsoft.Extensions.Logging;
using System.Globalization;

namespace Component.Branding.Services
{
    public class BrandingService : IBrandingService
    {
        private readonly IActiveBrandProvider _activeBrandProvider;
        private readonly ILogger<BrandingService> _logger;
        /// <summary>
        /// Cache of the active brand: null means it has not been fetched yet or was invalidated. If
        /// the provider returns null, the cache stays empty and the provider is asked again on
        /// every call.
        /// </summary>
        private IBrand _activeBrand = null;

        public BrandingService(IActiveBrandProvider activeBrandProvider, IConfigurationService configurationService, ILogger<BrandingService> logger)
        {
            _activeBrandProvider = activeBrandProvider;
            _logger = logger;

            // Without a configuration service the cache is never invalidated, and the first
            // fetched brand is kept for the service's lifetime.
            if (configurationService != null)
            {
                configurationService.ConfigurationChanged += ConfigurationService_ConfigurationChanged;
            }
        }

        public async Task<BrandInfo> GetBrandInfo()
        {
            _logger.LogInformation("Getting BrandInfo");

            var activeBrand = await GetActiveBrandAsync();
            return activeBrand?.BrandInfo;
        }

        public async Task<System.Drawing.Color> GetColor(string colorName)
        {
            _logger.LogInformation("Getting Color for the colorName: {ColorName}", colorName);

            var activeBrand = await GetActiveBrandAsync();
            // The color is looked up by name in the brand's Colors dictionary; if the name or the
            // brand is missing, the method returns default, which equals Color.Empty.
            if (activeBrand != null && activeBrand.Colors.TryGetValue(colorName, out var color))
            {
                // The raw value is wrapped in ThemeColor and turned into System.Drawing.Color
                // through ThemeColor's user-defined conversion.
                return (System.Drawing.Color)new ThemeColor(color);
            }

            _logger.LogInformation("color for the {ColorName} does exist in the brand repo, hence returning default", colorName);
            return default;
        }

        public async Task<FeatureStatus> GetFeatureStatus(string featureName)
        {
            _logger.LogInformation("Getting FeatureStatus for the featureName: {FeatureName}", featureName);

            var activeBrand = await GetActiveBrandAsync();
            // Unavailable marks a toggle that is absent, as distinct from one that is present but
            // false, which maps to Off.
            if (activeBrand == null || !activeBrand.ToggleFeatures.TryGetValue(featureName, out var featureValue))
            {
                _logger.LogInformation("featureName {FeatureName} is unavailable in the repo", featureName);
                return FeatureStatus.Unavailable;
            }

            var featureStatus = featureValue ? FeatureStatus.On : FeatureStatus.Off;
            _logger.LogInformation("featureStatus for the {FeatureName} is {Status}", featureName, featureStatus);
            return featureStatus;
        }

        public async Task<Tuple<bool, T>> GetMetaDataIfExists<T>(string key)
        {
            _logger.LogInformation("Getting Metadata for the key: {Key}", key);

            var activeBrand = await GetActiveBrandAsync();
            // MetaData is viewed as a string-keyed dictionary so TryGetValue can be used on it.
            if (activeBrand == null || !((IDictionary<string, object>)activeBrand.MetaData).TryGetValue(key, out var value))
            {
                _logger.LogInformation("No meta data is present with the give key {Key}", key);
                return new Tuple<bool, T>(false, default);
            }

            // A stored value of another type, or a stored null, fails this test and returns
            // (false, default) exactly like a missing key, so callers cannot tell the two cases
            // apart.
            if (value is T result)
            {
                return new Tuple<bool, T>(true, result);
            }

            _logger.LogInformation("metadata for the key {Key} is not of type: {Type}, hence returning default", key, typeof(T));
            return new Tuple<bool, T>(false, default);
        }

        private void ConfigurationService_ConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            // Only changes that include SubBrandKey clear the cache; other configuration changes
            // keep the current brand.
            if (e.TryGetValue<string>(ConfigurationKeys.SubBrandKey, out var subBrand))
            {
                _logger.LogInformation("subBrand configuration is changed to {SubBrand}, Hence clearing _activeBrand cache to refresh", subBrand);
                _activeBrand = null;
            }
        }

        private async Task<IBrand> GetActiveBrandAsync()
        {
            if (_activeBrand == null)
            {
                _logger.LogInformation("Active brand cache has null, hence taking active brand from client");

                _activeBrand =
                    await _activeBrandProvider.GetActiveBrand();
            }

            return _activeBrand;
        }


        public async Task<string> GetBrandImageName(string imageName)
        {
            // The suffix is added only when the active brand implements IPrivateLabel and both the
            // image name and the brand name are non-empty; otherwise the name, including null,
            // comes back unchanged.
            if (await GetActiveBrandAsync() is IPrivateLabel privateLabelBrand &&
                !string.IsNullOrEmpty(imageName) &&
                !string.IsNullOrEmpty(privateLabelBrand.Name))
            {
                if (ImageHelper.IsImage(imageName))
                {

                    // Get the original extension
                    var extension = ImageHelper.GetImageExtension(imageName);
                    // The brand name is lower-cased and inserted before the extension, so
                    // "Logo.png" with brand "Acme" becomes "Logo_acme.png".
                    return imageName.Replace(extension, string.Empty, StringComparison.OrdinalIgnoreCase) + "_" + privateLabelBrand.Name.ToLower(CultureInfo.InvariantCulture) + extension;
                }

                // Names that are not images get the suffix at the very end, so "banner" becomes
                // "banner_acme" and "notes.txt" becomes "notes.txt_acme".
                return imageName + "_" + privateLabelBrand.Name.ToLower(CultureInfo.InvariantCulture);
            }

            return imageName;

        }

        public async Task<IColorPalette> GetColorPalette()
        {
            var activeBrand = await GetActiveBrandAsync();
            return activeBrand?.ColorPalette;
        }
    }
}
