using System.Globalization;

namespace Component.RemoteControl.MAUI.Converters;

/// <summary>
/// Turns true into false and false into true.
/// </summary>
public class BooleanToInverseConverter : IValueConverter
{
    /// <summary>
    /// The inverse of the bool; anything else counts as false and gives true.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(value is bool state && state);
    }

    /// <summary>
    /// The inverse of the bool.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(value is bool state && state);
    }
}
