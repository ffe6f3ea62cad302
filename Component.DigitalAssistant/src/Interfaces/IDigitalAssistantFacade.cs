using System.Collections.ObjectModel;
using Component.DigitalAssistant.Chat.ChatElements;

namespace Component.DigitalAssistant.Facade;

/// <summary>
/// The digital assistant's chat as the app's pages and onboarding use it.
/// </summary>
public interface IDigitalAssistantFacade
{
    event Action<bool> LockUiInteraction;
    event Action<bool> EnableLoader;
    Task WaitForInitializationCompletionAsync { get; }
    ReadOnlyObservableCollection<ChatElement> ChatElementsInHistory { get; }
    Task OpenSettingsActionSheet(bool isDebugMode);
    Task OpenSettingsWithMenuIconsActionSheet(bool isDebugMode);
    Task NavigatedTo();
    Task InitializeHiConnection(bool isDaActiveInHi, Guid digitalAssistantId);
    Task<bool> IsReadyForDA();
    Task<bool> ShouldShowOnboarding();
    Task OnboardingFinished(bool isOnboardingFinished);
    Task RevertLastSelection();
    bool ShouldNavigateToWelcomePage();
    Task DeleteDataOnConsentRevoke();
    bool IsProgrammingInProgress();
}
