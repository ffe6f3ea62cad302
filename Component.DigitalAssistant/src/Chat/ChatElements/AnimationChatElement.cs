using Component.DigitalAssistant.Chat.Enums;

namespace Component.DigitalAssistant.Chat.ChatElements;

/// <summary>
/// An animation of the assistant, such as the waiting dots.
/// </summary>
public class AnimationChatElement : ChatElement
{
    public AnimationChatElement() : base(ChatElementSource.Remote, ChatElementType.Animation)
    {
    }

    public string LottieAnimation { get; set; }
}
