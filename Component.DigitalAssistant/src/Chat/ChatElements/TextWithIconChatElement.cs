using Component.DigitalAssistant.Chat.Enums;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// A text of the assistant shown with an icon.
/// </summary>
public class TextWithIconChatElement : TextChatElement
{
    public TextWithIconChatElement(ChatElementSource source, MessageDto message) : base(source, message)
    {
        Icon = message?.ContentUri;
    }

    public string Icon { get; }
}
