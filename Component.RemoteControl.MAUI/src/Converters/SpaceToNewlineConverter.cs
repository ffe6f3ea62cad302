/*
 * Splits a label onto separate lines by turning each space into a newline. Non-string or blank
 * values pass through unchanged.
 */
using System.Globalization;

namespace Component.RemoteControl.MAUI.Converters;

internal class SpaceToNewlineConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string text && !string.IsNullOrWhiteSpace(text))
        {
            // Each space becomes its own newline, so "A  B" (two spaces) becomes "A\n\nB".
            return text.Replace(" ", "\n", StringComparison.InvariantCulture);
        }

        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
