namespace Component.DigitalAssistant.Chat;

/// <summary>
/// Optional groups of settings menu entries.
/// </summary>
public enum MenuOption
{
    AddDebugEntries,
    AddRevertEntry
}
