using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// An answer the user can pick, shown with an icon.
/// </summary>
public class SuggestionWithIconChatElement : SuggestionChatElement
{
    public SuggestionWithIconChatElement(SuggestionDto suggestion, Func<string, Task> appendSelectedSuggestion, Func<string, Task> processUserSelection)
        : base(suggestion, appendSelectedSuggestion, processUserSelection)
    {
    }
}
