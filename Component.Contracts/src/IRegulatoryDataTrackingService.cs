using System.Collections.Generic;
using System.Threading.Tasks;

namespace Component.Contracts
{
    /// <summary>
    /// Sends regulatory (complaint-handling) events.
    /// </summary>
    public interface IRegulatoryDataTrackingService
    {
        Task TrackRegulatoryData(string eventName, IDictionary<string, string> eventProperties);
    }
}
