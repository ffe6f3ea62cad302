/*
 * Builds an accessibility label for a program-list item from its name, with a localized "selected"
 * word included only when the parameter asks for it.
 */
using System.Globalization;

using Component.Contracts;

using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Converters;

public class ProgramListBindingValueConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A non-string, null or whitespace value gives an empty label, and the localization
        // service is never resolved.
        if (value is not string input || string.IsNullOrWhiteSpace(input))
        {
            return string.Empty;
        }

        // The comparison is ordinal and case-sensitive, so only the exact string "True" marks the
        // item as selected.
        var isSelected = parameter as string == bool.TrueString;

        // The service is resolved on every call, so Startup.ServiceProvider must already be set up
        // when bindings first evaluate.
        var localizationService = Startup.ServiceProvider.GetService<ILocalizationService>();

        var selected = localizationService.GetLocalizedString("Accessibilty_Selected");
        var button = localizationService.GetLocalizedString("Accessibility_Button");

        // For "Music", the result is "Music button", or "Music selected button" when selected,
        // each word being its localized text.
        return !isSelected ? $"{input} {button}" : $"{input} {selected} {button}";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException("ConvertBack is not supported.");
    }
}
