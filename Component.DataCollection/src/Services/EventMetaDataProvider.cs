namespace Component.DataCollection.Services;

using Component.DataCollection.Contracts;
using Component.DataCollection.Models.DataAnalytics;
using System.Threading.Tasks;

/// <summary>
/// Pass-through to the factory; every call builds fresh metadata with a new timestamp.
/// </summary>
internal class EventMetaDataProvider : IEventMetaDataProvider
{
    private readonly IEventMetaDataFactory _eventMetaDataFactory;

    public EventMetaDataProvider(IEventMetaDataFactory eventMetaDataFactory)
    {
        _eventMetaDataFactory = eventMetaDataFactory;
    }

    /// <summary>
    /// Fetches/Creates the current version of <see cref="EventMetaData"/>.
    /// </summary>
    /// <returns>Returns a <see cref="Task{EventMetaData}"/> representing the asynchronous operation.</returns>
    public Task<EventMetaData?> GetCurrentEventMetaDataAsync()
    {
        return _eventMetaDataFactory.CreateEventMetaDataAsync();
    }

    /// <summary>
    /// Invalidates the current cache.
    /// </summary>
    /// <returns>A <see cref="Task"/></returns>
    public Task InvalidateCurrentCacheAsync()
    {
        return _eventMetaDataFactory.InvalidateCurrentCacheAsync();
    }
}
