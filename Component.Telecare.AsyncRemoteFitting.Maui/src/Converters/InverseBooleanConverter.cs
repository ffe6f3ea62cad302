using System.Globalization;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Converters;

/// <summary>
/// Turns true into false and back.
/// </summary>
public class InverseBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool flag ? !flag : value;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Convert(value, targetType, parameter, culture);
}
