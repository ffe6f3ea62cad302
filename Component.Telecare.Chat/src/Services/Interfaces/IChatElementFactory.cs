using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Models.ChatElement;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// Turns a chat message into the element shown for it.
/// </summary>
public interface IChatElementFactory
{
    /// <summary>
    /// The element for the message, or null when it is not shown.
    /// </summary>
    ChatElement CreateTypedChatElement(ChatInformation chatItem);
}
