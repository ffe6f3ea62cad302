using System.Globalization;

namespace Component.Consent.Maui.Converters;

/// <summary>
/// Converts a <see cref="System.Drawing.Color"/> of a view model to a MAUI colour and back.
/// </summary>
public class SystemColorToMauiColorConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var color = (System.Drawing.Color)value;
        return Color.FromRgba(color.R, color.G, color.B, color.A);
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        ((Color)value).ToRgba(out var red, out var green, out var blue, out var alpha);
        return System.Drawing.Color.FromArgb(alpha, red, green, blue);
    }
}
