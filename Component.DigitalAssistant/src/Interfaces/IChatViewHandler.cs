namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The chat view, told when to refresh.
/// </summary>
public interface IChatViewHandler
{
    void NotifyUpdateView(bool shouldScrollToEnd = false);
    void NotifyUpdateStyle(string style);
}
