using System.Globalization;
using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Converters;

/// <summary>
/// The localized text of a bound localization key; the key itself when there is no text for it.
/// </summary>
public class BindableTranslateConveter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is string key
            ? Startup.ServiceProvider?.GetService<ILocalizationService>()?.GetLocalizedString(key) ?? key
            : value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
