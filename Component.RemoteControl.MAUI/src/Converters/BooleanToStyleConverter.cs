/*
 * Chooses between two styles from a boolean binding value. StyleIfTrue and StyleIfFalse are
 * bindable properties, so they can be set from resources in XAML.
 */
using System.Globalization;

namespace Component.RemoteControl.MAUI.Converters;

public class BooleanToStyleConverter : BindableObject, IValueConverter
{
    /// <summary>
    /// The default of default(Style) is null, so an unset style returns null and the target keeps
    /// no explicit style.
    /// </summary>
    private static readonly BindableProperty StyleIfFalseProperty = BindableProperty.Create(
        nameof(StyleIfFalse),
        typeof(Style),
        typeof(BooleanToStyleConverter),
        default(Style),
        BindingMode.OneWay);

    private static readonly BindableProperty StyleIfTrueProperty = BindableProperty.Create(
        nameof(StyleIfTrue),
        typeof(Style),
        typeof(BooleanToStyleConverter),
        default(Style),
        BindingMode.OneWay);

    public Style StyleIfFalse
    {
        get => (Style)GetValue(StyleIfFalseProperty);
        set => SetValue(StyleIfFalseProperty, value);
    }

    public Style StyleIfTrue
    {
        get => (Style)GetValue(StyleIfTrueProperty);
        set => SetValue(StyleIfTrueProperty, value);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool state)
        {
            return state ? StyleIfTrue : StyleIfFalse;
        }

        // Non-bool input, including null, yields StyleIfFalse.
        return StyleIfFalse;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returns the style unchanged; no boolean is recovered.
        return value;
    }
}
