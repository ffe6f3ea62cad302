using Component.Contracts.Models;
using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Configuration;

/// <summary>
/// The assistant's stored values.
/// </summary>
public static class ConfigurationKeys
{
    private const string ServiceName = "DigitalAssistant";

    public static readonly ConfigurationKey<bool> HasConversationStarted = new(ServiceName, nameof(HasConversationStarted));
    public static readonly ConfigurationKey<bool> ConnectedHiReadyForDigitalAssistant = new(ServiceName, nameof(ConnectedHiReadyForDigitalAssistant));
    public static readonly ConfigurationKey<bool> OnBoardingFeatureShown = new(ServiceName, nameof(OnBoardingFeatureShown));
    public static readonly ConfigurationKey<bool> IsRevertToHCPSettingProcessed = new(ServiceName, nameof(IsRevertToHCPSettingProcessed));
    public static readonly ConfigurationKey<StandardNodeTexts> StandardNodeTexts = new(ServiceName, nameof(StandardNodeTexts));
    public static readonly ConfigurationKey<string> DialogEngineGraph = new(ServiceName, nameof(DialogEngineGraph));
    public static readonly ConfigurationKey<string> RightHiTypeUri = new(ServiceName, nameof(RightHiTypeUri));
    public static readonly ConfigurationKey<string> LeftHiTypeUri = new(ServiceName, nameof(LeftHiTypeUri));
    public static readonly ConfigurationKey<string> DialogEngineETag = new(ServiceName, nameof(DialogEngineETag));
    public static readonly ConfigurationKey<Dictionary<string, OriginalFittingSetting>> originalFittingSettings = new(ServiceName, nameof(originalFittingSettings));
    public static readonly ConfigurationKey<OriginalFittingSetting> originalFittingSetting = new(ServiceName, nameof(originalFittingSetting));
    public static readonly ConfigurationKey<bool> HaveThereBeenAnyDaChanges = new(ServiceName, nameof(HaveThereBeenAnyDaChanges));
    public static readonly ConfigurationKey<Version> AppVersionOfDaChanges = new(ServiceName, nameof(AppVersionOfDaChanges));
    public static readonly ConfigurationKey<BackendState> ChatbotBackendState = new(ServiceName, nameof(ChatbotBackendState));
}
