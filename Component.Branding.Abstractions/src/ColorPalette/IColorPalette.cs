namespace Component.Branding.Abstractions.ColorPalette
{
    /// <summary>
    /// A brand's palette: neutral, brand and status colours.
    /// </summary>
    public interface IColorPalette
    {
        NeutralPalette NeutralPalette { get; }

        BrandPalette BrandPalette { get; }

        StatusPalette StatusPalette { get; }
    }
}
