namespace Component.DigitalAssistant.Chat;

/// <summary>
/// An optional settings menu group, whether its entry is enabled and the text explaining it.
/// </summary>
public class SettingsMenuOption
{
    public MenuOption MenuOption { get; set; }

    public string HelperText { get; set; }

    public bool IsOptionEnabled { get; set; }
}
