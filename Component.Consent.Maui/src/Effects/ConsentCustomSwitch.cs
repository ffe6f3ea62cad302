namespace Component.Consent.Maui.Views.Effects;

/// <summary>
/// A switch in the consent colours: its track in <see cref="SwitchOnColor"/> when on and its thumb
/// in <see cref="SwitchThumbColor"/>; <see cref="SwitchOffColor"/> is the track colour when off.
/// </summary>
public class ConsentCustomSwitch : Switch
{
    /// <summary>
    /// Bindable property of <see cref="SwitchOnColor"/>.
    /// </summary>
    public static readonly BindableProperty SwitchOnColorProperty =
        BindableProperty.Create(nameof(SwitchOnColor), typeof(Color), typeof(ConsentCustomSwitch), null,
            propertyChanged: (bindable, _, newValue) => ((Switch)bindable).OnColor = (Color)newValue);

    /// <summary>
    /// Bindable property of <see cref="SwitchOffColor"/>.
    /// </summary>
    public static readonly BindableProperty SwitchOffColorProperty =
        BindableProperty.Create(nameof(SwitchOffColor), typeof(Color), typeof(ConsentCustomSwitch), null);

    /// <summary>
    /// Bindable property of <see cref="SwitchThumbColor"/>.
    /// </summary>
    public static readonly BindableProperty SwitchThumbColorProperty =
        BindableProperty.Create(nameof(SwitchThumbColor), typeof(Color), typeof(ConsentCustomSwitch), null,
            propertyChanged: (bindable, _, newValue) => ((Switch)bindable).ThumbColor = (Color)newValue);

    /// <summary>
    /// The track colour when on.
    /// </summary>
    public Color SwitchOnColor
    {
        get => (Color)GetValue(SwitchOnColorProperty);
        set => SetValue(SwitchOnColorProperty, value);
    }

    /// <summary>
    /// The track colour when off.
    /// </summary>
    public Color SwitchOffColor
    {
        get => (Color)GetValue(SwitchOffColorProperty);
        set => SetValue(SwitchOffColorProperty, value);
    }

    /// <summary>
    /// The thumb colour.
    /// </summary>
    public Color SwitchThumbColor
    {
        get => (Color)GetValue(SwitchThumbColorProperty);
        set => SetValue(SwitchThumbColorProperty, value);
    }
}
