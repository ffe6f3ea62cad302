namespace Component.RemoteControl.MAUI.TriggerActions;

/// <summary>
/// Fades the element in or out, optionally after a short wait so an outgoing element can leave
/// first.
/// </summary>
public class FadeTriggerAction : TriggerAction<VisualElement>
{
    private const int FadeLength = 250;

    /// <summary>
    /// True fades in, false fades out.
    /// </summary>
    public bool IsVisible { get; set; }

    /// <summary>
    /// Waits one fade length before fading.
    /// </summary>
    public bool ShouldHaveDelay { get; set; }

    protected override async void Invoke(VisualElement sender)
    {
        var opacity = IsVisible ? 1 : 0;

        if (ShouldHaveDelay)
        {
            await Task.Delay(FadeLength);
        }

        if (sender.Handler is null)
        {
            sender.Opacity = opacity;
            return;
        }

        await sender.FadeTo(opacity, FadeLength);
    }
}
