using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// One entry of the chat history.
/// </summary>
public abstract class ChatElement
{
    protected ChatElement(ChatElementSource source, ChatElementType type)
    {
        Source = source;
        Type = type;
    }

    public ChatElementSource Source { get; }

    public ChatElementType Type { get; }

    /// <summary>
    /// When the element was made; undo removes the elements made after a node was processed.
    /// </summary>
    public DateTime CreationDate { get; } = DateTime.Now;

    /// <summary>
    /// What a tap on the element does.
    /// </summary>
    public Func<Task> Interaction { get; set; }
}
