using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.NodeProcessor;

/// <summary>
/// The state of one conversation: where the dialog stands, its session values and what the chat
/// does at its end.
/// </summary>
public class DigitalAssistantChatContext
{
    public Guid ChatSessionId { get; set; }

    public StreamingSource StreamingSourceAtDialogStart { get; set; }

    public Action MarkEndOfConversation { get; set; }

    public Func<Task> LeaveChat { get; set; }

    public Func<Task> RestartConversation { get; set; }

    public Dictionary<string, object> ContextState { get; private set; } = new();

    public object BackendState { get; set; }

    public bool IsProgrammingInProgress { get; set; }

    public DigitalAssistantNode CurrentNode { get; set; }

    public DigitalAssistantNode PreviousNode { get; set; }

    /// <summary>
    /// The node whose answers the user picked from last; undo processes it again.
    /// </summary>
    public DigitalAssistantNode PreviousAutoProcessedSingleSelectionNode { get; set; }

    /// <summary>
    /// Forgets the conversation, including the end, leave and restart actions.
    /// </summary>
    public void Reset()
    {
        MarkEndOfConversation = null;
        LeaveChat = null;
        RestartConversation = null;
        ContextState = new Dictionary<string, object>();
        BackendState = null;
        IsProgrammingInProgress = false;
        CurrentNode = null;
        PreviousNode = null;
        PreviousAutoProcessedSingleSelectionNode = null;
    }
}
