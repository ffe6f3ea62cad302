using Component.Telecare.Chat.Models;

namespace Component.Telecare.Chat.Enums;

/// <summary>
/// Reads the source of a chat element from the backend's message origin.
/// </summary>
public static class ChatElementSourceExtensions
{
    /// <summary>
    /// Messages from the app are the wearer's own; all others come from the other side.
    /// </summary>
    public static ChatElementSource ToChatElementSource(this string messageOrigin) =>
        messageOrigin == MessageOrigin.APP.ToString() ? ChatElementSource.Local : ChatElementSource.Remote;
}
