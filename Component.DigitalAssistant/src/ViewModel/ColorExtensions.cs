namespace Component.DigitalAssistant.ViewModel;

/// <summary>
/// Converts the colour repository's colours for MAUI views.
/// </summary>
public static class ColorExtensions
{
    /// <summary>
    /// Scales each 0-255 channel to the 0-1 range MAUI expects.
    /// </summary>
    public static Microsoft.Maui.Graphics.Color ToMauiColor(this System.Drawing.Color color)
    {
        return new Microsoft.Maui.Graphics.Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
    }
}
