using Component.Contracts;
using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Chat.MenuEntries;
using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.Services;

/// <summary>
/// Builds the chat's settings menu from the app's services.
/// </summary>
public class MenuItemCreator : IMenuItemCreator
{
    private readonly MenuEntryFactory _menuEntryFactory;
    private readonly ILocalizationService _localizationService;
    private readonly IDigitalAssistantClientAdapter _clientAdapter;
    private readonly IDigitalAssistantPopupHelper _popupHelper;

    public MenuItemCreator(MenuEntryFactory menuEntryFactory, ILocalizationService localizationService,
        IDigitalAssistantClientAdapter clientAdapter, IDigitalAssistantPopupHelper popupHelper)
    {
        _menuEntryFactory = menuEntryFactory;
        _localizationService = localizationService;
        _clientAdapter = clientAdapter;
        _popupHelper = popupHelper;
    }

    public SettingsMenu CreateSettingsMenuItem((Func<Task>, Func<Task>) animationLoaderTuple, List<SettingsMenuOption> menuOptions, Func<Task> restartConversation)
    {
        return new SettingsMenu(_menuEntryFactory, restartConversation, animationLoaderTuple, menuOptions,
            _localizationService, _clientAdapter, _popupHelper);
    }
}
