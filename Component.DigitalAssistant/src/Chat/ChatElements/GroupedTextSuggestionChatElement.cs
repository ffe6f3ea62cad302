using System.Collections.ObjectModel;
using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// The assistant's last texts, programming entry and the answers offered, shown as one group.
/// </summary>
public class GroupedTextSuggestionChatElement : ChatElement
{
    public GroupedTextSuggestionChatElement() : base(ChatElementSource.Remote, ChatElementType.Suggestion)
    {
    }

    public ObservableCollection<TextChatElement> Messages { get; } = new();

    public ProgrammingChatElement ProgrammingChat { get; set; }

    public ObservableCollection<SuggestionChatElement> Suggestions { get; } = new();

    public bool ShowStreamingSourceText { get; set; }

    public string StreamingSource { get; set; }
}
