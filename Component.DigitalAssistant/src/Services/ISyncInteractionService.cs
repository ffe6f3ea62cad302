namespace Component.DigitalAssistant.Services;

/// <summary>
/// Queues changes for the backend, done once a sync is possible.
/// </summary>
public interface ISyncInteractionService
{
    Task AddInteraction(PendingChangesType pendingChangesType);
}
