using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// An image card of the assistant.
/// </summary>
public class ImageChatElement : ChatElement
{
    public ImageChatElement() : base(ChatElementSource.Remote, ChatElementType.Image)
    {
    }

    public string ImageUri { get; set; }

    public string Title { get; set; }

    public string Description { get; set; }
}
