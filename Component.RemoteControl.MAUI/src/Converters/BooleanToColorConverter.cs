/*
 * Picks one of two colors from a boolean binding value. ColorIfTrue and ColorIfFalse are backed by
 * bindable properties, so XAML can bind or set them like any other property.
 */
using System.Globalization;

namespace Component.RemoteControl.MAUI.Converters;

public class BooleanToColorConverter : BindableObject, IValueConverter
{
    /// <summary>
    /// Defaults to default(Color), so an unset color yields null rather than a visible color.
    /// </summary>
    private static readonly BindableProperty ColorIfFalseProperty = BindableProperty.Create(
        nameof(ColorIfFalse),
        typeof(Color),
        typeof(BooleanToColorConverter),
        default(Color),
        BindingMode.OneWay);

    private static readonly BindableProperty ColorIfTrueProperty = BindableProperty.Create(
        nameof(ColorIfTrue),
        typeof(Color),
        typeof(BooleanToColorConverter),
        default(Color),
        BindingMode.OneWay);

    public Color ColorIfFalse
    {
        get => (Color)GetValue(ColorIfFalseProperty);
        set => SetValue(ColorIfFalseProperty, value);
    }

    public Color ColorIfTrue
    {
        get => (Color)GetValue(ColorIfTrueProperty);
        set => SetValue(ColorIfTrueProperty, value);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool state)
        {
            return state ? ColorIfTrue : ColorIfFalse;
        }

        // Any non-bool input, including null, falls back to ColorIfFalse.
        return ColorIfFalse;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Passes the color back unchanged instead of mapping it to a bool.
        return value;
    }
}
