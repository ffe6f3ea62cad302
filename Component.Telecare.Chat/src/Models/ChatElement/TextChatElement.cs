using System;
using Component.Telecare.Chat.Enums;

namespace Component.Telecare.Chat.Models.ChatElement;

/// <summary>
/// A chat element showing a text.
/// </summary>
public class TextChatElement : ChatElement
{
    public TextChatElement(ChatElementSource source, SessionType sessionType, DateTime createDate, ChatElementType chatElementType, string message)
        : base(source, sessionType, createDate, chatElementType)
    {
        Message = message;
    }

    public string Message { get; }
}
