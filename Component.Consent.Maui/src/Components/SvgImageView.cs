namespace Component.Consent.Maui.Views.Components;

/// <summary>
/// An icon by file name, drawn in <see cref="TintColor"/> where the platform tints it.
/// </summary>
public class SvgImageView : Image
{
    /// <summary>
    /// Bindable property of <see cref="IconName"/>.
    /// </summary>
    public static readonly BindableProperty IconNameProperty =
        BindableProperty.Create(nameof(IconName), typeof(string), typeof(SvgImageView), null,
            propertyChanged: (bindable, _, newValue) => ((SvgImageView)bindable).Source = (string)newValue);

    /// <summary>
    /// Bindable property of <see cref="TintColor"/>.
    /// </summary>
    public static readonly BindableProperty TintColorProperty =
        BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(SvgImageView), null);

    /// <summary>
    /// The icon's file name.
    /// </summary>
    public string IconName
    {
        get => (string)GetValue(IconNameProperty);
        set => SetValue(IconNameProperty, value);
    }

    /// <summary>
    /// The colour the icon is drawn in.
    /// </summary>
    public Color TintColor
    {
        get => (Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }
}
