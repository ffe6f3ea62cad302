namespace Component.Telecare.Chat.Models;

/// <summary>
/// Where a chat message was written: the app or the professional's portal.
/// </summary>
public enum MessageOrigin
{
    APP,
    PORTAL
}
