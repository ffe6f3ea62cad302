using Component.DigitalAssistant.Chat.Enums;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// An answer the user can pick; picking it echoes the text into the chat and then lets the dialog go on.
/// </summary>
public class SuggestionChatElement : ChatElement
{
    public SuggestionChatElement(SuggestionDto suggestion, Func<string, Task> appendSelectedSuggestion, Func<string, Task> processUserSelection)
        : base(ChatElementSource.Remote, ChatElementType.Suggestion)
    {
        Text = suggestion.DisplayText;
        ContentUri = suggestion.ContentUri;
        Interaction = async () =>
        {
            await appendSelectedSuggestion(Text);
            await processUserSelection(Text);
        };
    }

    public string Text { get; }

    public string ContentUri { get; }
}
