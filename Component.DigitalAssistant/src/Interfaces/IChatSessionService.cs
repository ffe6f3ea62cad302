namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The chat session the backend state belongs to.
/// </summary>
public interface IChatSessionService
{
    event EventHandler SessionResetInitiated;
    void GenerateNewSession();
    Guid GetChatSessionId();
}
