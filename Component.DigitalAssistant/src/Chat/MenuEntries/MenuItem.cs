namespace Component.DigitalAssistant.Chat.MenuEntries;

/// <summary>
/// The entries the settings menu can hold.
/// </summary>
public enum MenuItem
{
    RestartChat,
    Consent,
    RevertChanges,
    SwitchEnvironmentDevelopment,
    ToggleMockHiConnection,
    SwitchEnvironmentStaging,
    SwitchEnvironmentProduction,
    SessionId,
    ResetUsageTracker
}
