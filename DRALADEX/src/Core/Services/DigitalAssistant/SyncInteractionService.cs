using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Services;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// Keeps the assistant's changes for the backend in the app's configuration until the next sync.
/// </summary>
public class SyncInteractionService : ISyncInteractionService
{
    private static readonly ConfigurationKey<List<PendingChangesType>> PendingChanges = new("SyncInteraction", nameof(PendingChanges));

    private readonly IConfigurationService _configurationService;

    /// <summary>
    /// Creates the service.
    /// </summary>
    public SyncInteractionService(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    /// <summary>
    /// Adds the change to the stored pending changes.
    /// </summary>
    public async Task AddInteraction(PendingChangesType pendingChangesType)
    {
        var pendingChanges = await _configurationService.GetConfiguration(PendingChanges) ?? new List<PendingChangesType>();
        pendingChanges.Add(pendingChangesType);
        await _configurationService.SetConfiguration(PendingChanges, pendingChanges);
    }
}
