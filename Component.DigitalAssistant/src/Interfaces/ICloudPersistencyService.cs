using Component.DigitalAssistant.Chat;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The assistant's values kept in the cloud per hearing-aid assistant id.
/// </summary>
public interface ICloudPersistencyService
{
    Task StoreOriginalFittingSetting(string digitalAssistantGuid, OriginalFittingSetting originalFittingSetting);
    Task<OriginalFittingSetting> GetOriginalFittingSetting(string digitalAssistantGuid);
    Task StoreChatbotBackendState(string digitalAssistantGuid, object backendState);
    Task<object> GetChatbotBackendState(string digitalAssistantGuid);
}
