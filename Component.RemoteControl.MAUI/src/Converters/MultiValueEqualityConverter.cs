/*
 * Returns true when every bound value equals the first one, or when all of them are null. A mix of
 * null and non-null values returns false.
 */
using System.Globalization;

namespace Component.RemoteControl.MAUI.Converters;

internal class MultiValueEqualityConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values == null)
        {
            return false;
        }

        // An empty array passes the first TrueForAll without ever reading values[0], so it yields
        // true.
        return
            Array.TrueForAll(values, o => o != null && o.Equals(values[0]))
            || Array.TrueForAll(values, o => o == null);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
