namespace Component.Telecare.Chat.Enums;

/// <summary>
/// The kind of chat a session holds.
/// </summary>
public enum SessionType
{
    None,
    TeleCare
}
