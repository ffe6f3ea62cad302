/*
 * Contract for persisting a Bluetooth hearing system's per-side GUIDs: store them, read them back
 * keyed by side, delete them.
 */
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.Services
{
    using Bluetooth = RENBEVIA.Foundation.Bluetooth;

    public interface IBleHearingSystemPersistenceService
    {
        Task DeleteHearingSystem();

        Task<Dictionary<Side, Guid>> GetStoredIds();

        Task StoreHearingSystem(Bluetooth.Abstractions.IHearingSystem hearingSystem);
    }
}
