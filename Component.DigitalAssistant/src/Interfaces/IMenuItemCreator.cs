using Component.DigitalAssistant.Chat;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// Builds the chat's settings menu.
/// </summary>
public interface IMenuItemCreator
{
    SettingsMenu CreateSettingsMenuItem((Func<Task>, Func<Task>) animationLoaderTuple, List<SettingsMenuOption> menuOptions, Func<Task> restartConversation);
}
