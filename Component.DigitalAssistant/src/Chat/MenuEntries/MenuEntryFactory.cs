using Component.Contracts;
using Component.DigitalAssistant.Interfaces;
using Environment = Component.Contracts.Models.Environment;

namespace Component.DigitalAssistant.Chat.MenuEntries;

/// <summary>
/// Makes the settings menu's entries.
/// </summary>
public class MenuEntryFactory
{
    private readonly IDigitalAssistantClientAdapter _clientAdapter;
    private readonly ILocalizationService _localizationService;
    private readonly IDigitalAssistantConsentAdapter _consentAdapter;
    private readonly IDigitalAssistantUsageTracker _usageTracker;
    private readonly IEnvironmentHandler _environmentHandler;
    private readonly IChatSessionService _chatSessionService;
    private readonly IHearingSystemAdapter _hearingSystemAdapter;
    private readonly IConfigurationService _configurationService;

    public MenuEntryFactory(IDigitalAssistantClientAdapter clientAdapter, ILocalizationService localizationService,
        IDigitalAssistantConsentAdapter consentAdapter, IDigitalAssistantUsageTracker usageTracker,
        IEnvironmentHandler environmentHandler, IChatSessionService chatSessionService,
        IHearingSystemAdapter hearingSystemAdapter, IConfigurationService configurationService)
    {
        _clientAdapter = clientAdapter;
        _localizationService = localizationService;
        _consentAdapter = consentAdapter;
        _usageTracker = usageTracker;
        _environmentHandler = environmentHandler;
        _chatSessionService = chatSessionService;
        _hearingSystemAdapter = hearingSystemAdapter;
        _configurationService = configurationService;
    }

    public MenuEntry Create(MenuItem menuItem, string helperText)
    {
        return menuItem switch
        {
            MenuItem.RestartChat => new RestartChatMenuEntry(_clientAdapter, _localizationService),
            MenuItem.Consent => new OpenConsentPageMenuEntry(_consentAdapter),
            MenuItem.RevertChanges => new RevertChangesMenuEntry(helperText, _clientAdapter, _localizationService, _hearingSystemAdapter, _configurationService),
            MenuItem.SwitchEnvironmentDevelopment => new SwitchEnvironmentMenuEntry(_environmentHandler, Environment.Development),
            MenuItem.SwitchEnvironmentStaging => new SwitchEnvironmentMenuEntry(_environmentHandler, Environment.Staging),
            MenuItem.SwitchEnvironmentProduction => new SwitchEnvironmentMenuEntry(_environmentHandler, Environment.Production),
            MenuItem.ToggleMockHiConnection => new ToggleMockHiConnectionMenuEntry(_hearingSystemAdapter),
            MenuItem.SessionId => new SessionIdMenuEntry(_clientAdapter, _chatSessionService),
            MenuItem.ResetUsageTracker => new ResetUsageTrackerMenuEntry(_usageTracker),
            _ => throw new ArgumentOutOfRangeException(nameof(menuItem), menuItem, null)
        };
    }
}
