using System;
using Component.Telecare.Chat.Enums;

namespace Component.Telecare.Chat.Models.ChatElement;

/// <summary>
/// A reply the wearer can pick; it is retired once the wearer writes.
/// </summary>
public class SuggestionChatElement : TextChatElement
{
    public SuggestionChatElement(ChatElementSource source, SessionType sessionType, DateTime createDate, ChatElementType chatElementType, string message)
        : base(source, sessionType, createDate, chatElementType, message)
    {
    }
}
