namespace Component.DigitalAssistant.Chat;

/// <summary>
/// One row of the settings menu with icons.
/// </summary>
public class SettingsMenuRowItem
{
    public string LocalizedValue { get; set; }

    public string Description { get; set; }

    public string Image { get; set; }

    public bool IsEnabled { get; set; }
}
