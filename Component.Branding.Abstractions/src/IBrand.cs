using System.Collections.Generic;
using System.Dynamic;
using Component.Branding.Abstractions.Models;

namespace Component.Branding.Abstractions
{
    /// <summary>
    /// One brand's look and features: colours by name, feature switches, metadata and palette.
    /// </summary>
    public interface IBrand
    {
        /// <summary>
        /// The brand's identity.
        /// </summary>
        BrandInfo BrandInfo { get; }

        /// <summary>
        /// Colour name to hex colour ("#RRGGBB" or "#AARRGGBB").
        /// </summary>
        IDictionary<string, string> Colors { get; }

        /// <summary>
        /// Feature name to on/off; a feature not listed is unavailable.
        /// </summary>
        IDictionary<string, bool> ToggleFeatures { get; }

        /// <summary>
        /// Further brand values by key.
        /// </summary>
        ExpandoObject MetaData { get; }

        /// <summary>
        /// The brand's colour palette.
        /// </summary>
        ColorPalette.IColorPalette ColorPalette { get; }
    }
}
