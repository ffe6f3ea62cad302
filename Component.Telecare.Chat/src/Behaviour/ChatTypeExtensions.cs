using System;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Behaviour;

/// <summary>
/// Converts between the chat's own names and the backend's.
/// </summary>
public static class ChatTypeExtensions
{
    public static MessageType ToMessageType(this ChatElementType chatElementType) =>
        Enum.Parse<MessageType>(chatElementType.ToString());

    public static ChatElementType ToChatElementType(this MessageType messageType) =>
        Enum.Parse<ChatElementType>(messageType.ToString());
}
