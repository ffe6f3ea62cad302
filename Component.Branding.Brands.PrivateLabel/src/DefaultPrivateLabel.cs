using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Enums;
using Component.Branding.Abstractions.Models;
using Component.Branding.Brands.ColorPalettes.PrivateLabel;

namespace Component.Branding.Brands.PrivateLabel
{
    /// <summary>
    /// The private label used while no sub-brand is chosen.
    /// </summary>
    public class DefaultPrivateLabel : BaseUnbrandedPrivateLabel
    {
        /// <inheritdoc />
        public override IColorPalette ColorPalette => DefaultPrivateLabelPalette.ColorPalette;

        /// <inheritdoc />
        public override BrandInfo BrandInfo => new BrandInfo
        {
            BrandIdentifier = 0,
            DisplayId = BrandDisplayId.Generic,
            AppRecord = 5,
            BrandDisplayName = nameof(DefaultPrivateLabel)
        };
    }
}
