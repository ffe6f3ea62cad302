/*
 * Converts a nullable color by copying its four channels into a new Color. A null input stays
 * null.
 */
namespace Component.Branding.Maui.Extensions;

public static class ColorExtensions
{
    public static Color? ToFormsColor(this Color? systemColor)
    {
        if (systemColor == null)
            return null;

        return Color.FromRgba(systemColor.Red, systemColor.Green, systemColor.Blue, systemColor.Alpha);
    }
}
