namespace Component.Telecare.Connection.MAUI.CustomControls;

/// <summary>
/// An entry with a border colour.
/// </summary>
public class CustomEntryControl : Entry
{
    public static readonly BindableProperty BorderColorProperty =
        BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomEntryControl), Colors.Transparent);

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }
}
