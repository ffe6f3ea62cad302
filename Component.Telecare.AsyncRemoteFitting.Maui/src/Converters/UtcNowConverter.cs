using System.Globalization;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Converters;

/// <summary>
/// Shows a UTC time as the local date in the page's culture.
/// </summary>
public class UtcNowConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is DateTime dateTime ? dateTime.ToLocalTime().ToString("d", culture) : value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
