/*
 * Contract for creating event metadata asynchronously and for invalidating its cached current
 * value.
 */
using System.Threading.Tasks;
using Component.DataCollection.Models.DataAnalytics;

namespace Component.DataCollection.Contracts;

internal interface IEventMetaDataFactory
{
    Task<EventMetaData> CreateEventMetaDataAsync();
    Task InvalidateCurrentCacheAsync();
}
