using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// A video card of the assistant.
/// </summary>
public class VideoChatElement : ChatElement
{
    public VideoChatElement() : base(ChatElementSource.Remote, ChatElementType.Video)
    {
    }

    public string Title { get; set; }

    public string Description { get; set; }

    public Uri MediaLinkUri { get; set; }

    public Uri ThumbnailPreviewImageUri { get; set; }
}
