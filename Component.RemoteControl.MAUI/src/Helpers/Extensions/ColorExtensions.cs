/*
 * Converts a System.Drawing color to a MAUI color by scaling each 0–255 channel to 0–1, so 255
 * becomes 1.0 and 51 becomes 0.2.
 */
namespace Component.RemoteControl.MAUI.Helpers.Extensions;

public static class ColorExtensions
{
    public static Color ToMauiColor(this System.Drawing.Color color)
    {
        return new Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
    }
}
