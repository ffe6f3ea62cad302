using Component.DigitalAssistant.Chat.Enums;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// A text said by the assistant or picked by the user.
/// </summary>
public class TextChatElement : RevertibleChatElement
{
    public TextChatElement(ChatElementSource source, MessageDto message) : base(source)
    {
        Text = message?.DisplayText;
    }

    public string Text { get; }
}
