namespace Component.DigitalAssistant.Facade;

/// <summary>
/// Where the conversation stands. A conversation whose dialog came to its end starts anew on the
/// next visit; one the user left does not.
/// </summary>
public class DigitalAssistantConversationStateMachine
{
    private enum State
    {
        NotStarted,
        Started,
        Ended,
        EndedCompletely
    }

    private State _state;

    private DigitalAssistantConversationStateMachine(State state)
    {
        _state = state;
    }

    public static DigitalAssistantConversationStateMachine FromInitialState()
    {
        return new DigitalAssistantConversationStateMachine(State.NotStarted);
    }

    public bool HasConversationNotYetStarted()
    {
        return _state is State.NotStarted or State.Ended;
    }

    public void ConversationJustStarted()
    {
        _state = State.Started;
    }

    public void DeclareEndOfConversation()
    {
        _state = State.Ended;
    }

    public void EndConversationCompletely()
    {
        _state = State.EndedCompletely;
    }

    public void Reset()
    {
        _state = State.NotStarted;
    }
}
