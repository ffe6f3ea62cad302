namespace Component.RemoteControl.MAUI.TriggerActions;

/// <summary>
/// Moves the element sideways to the middle of its parent, or back to its own place.
/// </summary>
public class TranslateTriggerAction : TriggerAction<VisualElement>
{
    private const int TranslateLength = 250;

    /// <summary>
    /// The direction towards the middle: right when true, left when false.
    /// </summary>
    public bool MoveToRight { get; set; }

    /// <summary>
    /// True moves the element to the middle of its parent, false back to its own place.
    /// </summary>
    public bool Center { get; set; }

    protected override async void Invoke(VisualElement sender)
    {
        var translationX = 0d;

        if (Center && sender.Parent is VisualElement parent)
        {
            var distance = Math.Abs(parent.Width / 2 - (sender.X + sender.Width / 2));
            translationX = MoveToRight ? distance : -distance;
        }

        if (sender.Handler is null)
        {
            sender.TranslationX = translationX;
            return;
        }

        await sender.TranslateTo(translationX, sender.TranslationY, TranslateLength);
    }
}
