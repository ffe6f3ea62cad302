using Component.Branding.Abstractions.Constants;
using Component.Branding.Brands.Enums;
using System.Collections.Generic;
using System.Drawing;

namespace Component.Branding.Brands.PrivateLabel
{
    /// <summary>
    /// A private label without a look of its own: its colours come from its palette and it is
    /// marked unbranded.
    /// </summary>
    public abstract class BaseUnbrandedPrivateLabel : BasePrivateLabel
    {
        /// <inheritdoc />
        public override IDictionary<string, string> Colors => new Dictionary<string, string>
        {
            { ColorName.PrimaryAppColor.ToString(), ToHex(ColorPalette.BrandPalette.PrimaryBase) },
            { ColorName.SecondaryAppColor.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralWhite) },
            { ColorName.TertiaryAppColor.ToString(), ToHex(ColorPalette.BrandPalette.PrimaryBase) },
            { ColorName.PrimaryContentColor.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralBlack) },
            { ColorName.PrimaryTextColor.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralWhite) },
            { ColorName.PrimaryAppBackgroundColor.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralLightest) },
            { ColorName.NavigationBarColor.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralLightest) },
            { ColorName.NavigationBarTextColor.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralBlack) },
            { ColorName.NeutralDarkColor.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralDark) },
            { ColorName.ListSeperator.ToString(), ToHex(ColorPalette.NeutralPalette.NeutralLighter) },
            { ColorName.StatusErrorBaseColor.ToString(), ToHex(ColorPalette.StatusPalette.ErrorBase) },
            { ColorName.StatusSuccessBaseColor.ToString(), ToHex(ColorPalette.StatusPalette.SuccessBase) }
        };

        /// <inheritdoc />
        public override IDictionary<string, bool> ToggleFeatures => new Dictionary<string, bool>
        {
            { ToggleFeatureConstantKeys.UnBrandedPrivateLabel, true }
        };

        private static string ToHex(Color color)
        {
            return $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
        }
    }
}
