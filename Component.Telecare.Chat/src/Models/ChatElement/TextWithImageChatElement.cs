using System;
using Component.Telecare.Chat.Enums;

namespace Component.Telecare.Chat.Models.ChatElement;

/// <summary>
/// A chat element showing a text beside an image.
/// </summary>
public class TextWithImageChatElement : TextChatElement
{
    public TextWithImageChatElement(ChatElementSource source, SessionType sessionType, DateTime createDate, ChatElementType chatElementType, string message, string imageName)
        : base(source, sessionType, createDate, chatElementType, message)
    {
        ImageName = imageName;
    }

    public string ImageName { get; }
}
