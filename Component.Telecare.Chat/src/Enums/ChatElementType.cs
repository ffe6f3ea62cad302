namespace Component.Telecare.Chat.Enums;

/// <summary>
/// The kind of a chat message.
/// </summary>
public enum ChatElementType
{
    Text,
    OutOfOffice,
    DigitalAssistant,
    RemoteTuning
}
