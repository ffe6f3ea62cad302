using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.Chat.MenuEntries;

/// <summary>
/// Debug entry that shows the chat session id.
/// </summary>
public class SessionIdMenuEntry : MenuEntry
{
    private readonly IDigitalAssistantClientAdapter _clientAdapter;
    private readonly IChatSessionService _chatSessionService;

    public SessionIdMenuEntry(IDigitalAssistantClientAdapter clientAdapter, IChatSessionService chatSessionService) : base("Session id")
    {
        _clientAdapter = clientAdapter;
        _chatSessionService = chatSessionService;
    }

    public override async Task<bool> Invoke()
    {
        await _clientAdapter.CreateAlert(_chatSessionService.GetChatSessionId().ToString(), "Session id", "OK", string.Empty);
        return false;
    }
}
