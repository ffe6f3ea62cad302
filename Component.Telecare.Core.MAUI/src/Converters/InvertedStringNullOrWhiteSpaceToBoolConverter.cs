using System.Globalization;

namespace Component.Telecare.Core.MAUI.Converters;

/// <summary>
/// True for a text with content; false for null, empty or white space.
/// </summary>
public class InvertedStringNullOrWhiteSpaceToBoolConverter : IValueConverter
{
    /// <summary>
    /// Whether the bound text has content.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !string.IsNullOrWhiteSpace(value as string);
    }

    /// <summary>
    /// One way only.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
