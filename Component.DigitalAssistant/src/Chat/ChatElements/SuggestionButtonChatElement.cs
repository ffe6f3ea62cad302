using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// An answer the user can pick, shown as a button.
/// </summary>
public class SuggestionButtonChatElement : SuggestionChatElement
{
    public SuggestionButtonChatElement(SuggestionDto suggestion, Func<string, Task> appendSelectedSuggestion, Func<string, Task> processUserSelection)
        : base(suggestion, appendSelectedSuggestion, processUserSelection)
    {
    }
}
