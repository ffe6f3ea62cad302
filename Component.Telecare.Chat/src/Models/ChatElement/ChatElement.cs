using System;
using Component.Telecare.Chat.Enums;

namespace Component.Telecare.Chat.Models.ChatElement;

/// <summary>
/// An item shown in the chat.
/// </summary>
public abstract class ChatElement
{
    protected ChatElement(ChatElementSource source, SessionType sessionType, DateTime createDate, ChatElementType chatElementType)
    {
        Source = source;
        SessionType = sessionType;
        CreateDate = createDate;
        ChatElementType = chatElementType;
    }

    public ChatElementSource Source { get; }

    public SessionType SessionType { get; }

    public DateTime CreateDate { get; }

    public ChatElementType ChatElementType { get; }

    public ReadStatus ReadStatus { get; set; }

    public DateTime? ReadDate { get; set; }

    public Guid SessionId { get; set; }

    public bool IsActive { get; set; } = true;

    /// <summary>
    /// The element's type and source, e.g. "TextChatElement.Local"; the chat page picks the
    /// element's template by it.
    /// </summary>
    public string EasyName => $"{GetType().Name}.{Source}";
}
