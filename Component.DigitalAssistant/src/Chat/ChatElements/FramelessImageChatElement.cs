using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// An image without frame, such as the assistant's avatar.
/// </summary>
public class FramelessImageChatElement : ChatElement
{
    public FramelessImageChatElement(ChatElementSource source, string image) : base(source, ChatElementType.Image)
    {
        Image = image;
    }

    public string Image { get; }
}
