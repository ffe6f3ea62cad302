namespace Component.Telecare.Chat.Enums;

/// <summary>
/// Whether a chat element was seen.
/// </summary>
public enum ReadStatus
{
    Read,
    Unread
}
