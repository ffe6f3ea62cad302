using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.Services;

/// <summary>
/// Holds the id of the current chat session.
/// </summary>
public class ChatSessionService : IChatSessionService
{
    private Guid _chatSessionId = Guid.NewGuid();

    public event EventHandler SessionResetInitiated;

    public void GenerateNewSession()
    {
        _chatSessionId = Guid.NewGuid();
    }

    public Guid GetChatSessionId()
    {
        return _chatSessionId;
    }

    /// <summary>
    /// Ends the chat session; the assistant clears its conversation.
    /// </summary>
    public void ResetSession()
    {
        SessionResetInitiated?.Invoke(this, EventArgs.Empty);
    }
}
