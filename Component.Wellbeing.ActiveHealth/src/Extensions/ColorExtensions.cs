using SkiaSharp;

namespace Component.Wellbeing.ActiveHealth.Extensions;

/// <summary>
/// Converts System.Drawing colours for the chart and MAUI layers.
/// </summary>
public static class ColorExtensions
{
    /// <summary>
    /// The same colour as a SkiaSharp colour.
    /// </summary>
    public static SKColor ToSKColor(this System.Drawing.Color color) => new(color.R, color.G, color.B, color.A);

    /// <summary>
    /// The same colour as a MAUI colour.
    /// </summary>
    public static Microsoft.Maui.Graphics.Color ToMauiColor(this System.Drawing.Color color) =>
        Microsoft.Maui.Graphics.Color.FromRgba(color.R, color.G, color.B, color.A);
}
