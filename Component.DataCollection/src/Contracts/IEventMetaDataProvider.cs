using System.Threading.Tasks;
using Component.DataCollection.Models;
using Component.DataCollection.Models.DataAnalytics;

namespace Component.DataCollection.Contracts;

/// <summary>
///     Data collection contract to provide metadata for monaural event.
/// </summary>
internal interface IEventMetaDataProvider
{
    /// <summary>
    /// Clears the cached metadata so the next Get builds it again.
    /// </summary>
    Task InvalidateCurrentCacheAsync();
    Task<EventMetaData> GetCurrentEventMetaDataAsync();
}
