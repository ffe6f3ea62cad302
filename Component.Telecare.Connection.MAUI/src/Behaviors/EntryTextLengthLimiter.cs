namespace Component.Telecare.Connection.MAUI.Behaviors;

/// <summary>
/// Cuts the entry's text to TextLength characters.
/// </summary>
public class EntryTextLengthLimiter : Behavior<Entry>
{
    public int TextLength { get; set; }

    protected override void OnAttachedTo(Entry entry)
    {
        entry.TextChanged += OnTextChanged;
        base.OnAttachedTo(entry);
    }

    protected override void OnDetachingFrom(Entry entry)
    {
        entry.TextChanged -= OnTextChanged;
        base.OnDetachingFrom(entry);
    }

    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        if (e.NewTextValue?.Length > TextLength)
        {
            ((Entry)sender).Text = e.NewTextValue[..TextLength];
        }
    }
}
