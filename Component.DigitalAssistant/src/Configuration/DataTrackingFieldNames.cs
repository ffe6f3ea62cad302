namespace Component.DigitalAssistant.Configuration;

/// <summary>
/// Field names of the assistant's tracking events.
/// </summary>
public static class DataTrackingFieldNames
{
    public const string DigitalAssistantChatSessionId = "DigitalAssistantChatSessionId";
    public const string HasNewChatStarted = "HasNewChatStarted";
    public const string DigitalAssistantUserSelection = "DigitalAssistantUserSelection";
    public const string DigitalAssistantUndoFromLastSelection = "DigitalAssistantUndoFromLastSelection";
}
