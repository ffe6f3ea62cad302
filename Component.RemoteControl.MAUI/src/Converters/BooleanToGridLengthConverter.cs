/*
 * Turns a boolean into one of two grid lengths for row or column sizing, and maps a length back to
 * a boolean. Both target lengths are bindable properties.
 */
using System.Globalization;

namespace Component.RemoteControl.MAUI.Converters;

internal class BooleanToGridLengthConverter : BindableObject, IValueConverter
{
    private static readonly BindableProperty IfTrueProperty = BindableProperty.Create(
       nameof(IfTrue),
       typeof(GridLength),
       typeof(BooleanToGridLengthConverter),
       null,
       BindingMode.OneWay);

    private static readonly BindableProperty IfFalseProperty = BindableProperty.Create(
        nameof(IfFalse),
        typeof(GridLength),
        typeof(BooleanToGridLengthConverter),
        null,
        BindingMode.OneWay);

    public GridLength IfTrue
    {
        get => (GridLength)GetValue(IfTrueProperty);
        set => SetValue(IfTrueProperty, value);
    }

    public GridLength IfFalse
    {
        get => (GridLength)GetValue(IfFalseProperty);
        set => SetValue(IfFalseProperty, value);
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool state)
        {
            return state ? IfTrue : IfFalse;
        }

        // Non-bool input, including null, selects IfFalse.
        return IfFalse;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only a length equal to IfTrue maps back to true. With IfTrue = Star and IfFalse = 0,
        // Star gives true, while 0 or Auto gives false. If IfTrue equals IfFalse, that length
        // always gives true. Any non-GridLength input gives false.
        if (value is GridLength length)
        {
            return length.Equals(IfTrue);
        }

        return false;
    }
}
