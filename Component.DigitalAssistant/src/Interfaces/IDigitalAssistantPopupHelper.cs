using Component.DigitalAssistant.Chat;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// Shows the settings menu with icons.
/// </summary>
public interface IDigitalAssistantPopupHelper
{
    Task ShowActionAlertWithMenuIcons(List<SettingsMenuRowItem> items, Func<int, Task> onSelection, string title);
}
