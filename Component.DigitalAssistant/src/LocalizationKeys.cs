namespace Component.DigitalAssistant;

/// <summary>
/// Keys of the assistant's localized texts.
/// </summary>
public static class LocalizationKeys
{
    public const string HANotConnected = "DigitalAssistant_HANotConnected";
    public const string RevertChangesHelperText = "DigitalAssistant_RevertChangesHelperText";
    public const string Unavailable = "DigitalAssistant_Unavailable";
    public const string TryAgainLater = "DigitalAssistant_TryAgainLater";
    public const string Settings = "DigitalAssistant_Settings";
    public const string Consent = "Settings_ConsentText";
    public const string NewChatTitle = "DigitalAssistant_NewChatTitle";
    public const string RevertChanges = "DigitalAssistant_RevertChanges";
    public const string RestartChatInformation = "DigitalAssistant_RestartChatInformation";
    public const string RestartChat = "DigitalAssistant_RestartChat";
    public const string RestartChatTitle = "DigitalAssistant_RestartChatTitle";
    public const string Cancel = "DigitalAssistant_Cancel";
}
