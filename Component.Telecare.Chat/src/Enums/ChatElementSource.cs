namespace Component.Telecare.Chat.Enums;

/// <summary>
/// Who wrote a chat element: the wearer on this phone or the other side.
/// </summary>
public enum ChatElementSource
{
    Local,
    Remote
}
