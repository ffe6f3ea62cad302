using System;
using System.Threading.Tasks;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Models;
using Component.Contracts.Models;

namespace Component.Branding.Abstractions
{
    /// <summary>
    /// Answers questions about the active brand.
    /// </summary>
    public interface IBrandingService
    {
        /// <summary>
        /// The active brand's identity.
        /// </summary>
        Task<BrandInfo> GetBrandInfo();

        /// <summary>
        /// The brand colour of that name; empty when the brand has none.
        /// </summary>
        Task<System.Drawing.Color> GetColor(string colorName);

        /// <summary>
        /// Whether the brand switches the feature on, off, or does not have it.
        /// </summary>
        Task<FeatureStatus> GetFeatureStatus(string featureName);

        /// <summary>
        /// Whether the brand has metadata of type T under the key, and its value.
        /// </summary>
        Task<Tuple<bool, T>> GetMetaDataIfExists<T>(string key);

        /// <summary>
        /// The brand's own name for the image.
        /// </summary>
        Task<string> GetBrandImageName(string imageName);

        /// <summary>
        /// The active brand's colour palette.
        /// </summary>
        Task<IColorPalette> GetColorPalette();
    }
}
