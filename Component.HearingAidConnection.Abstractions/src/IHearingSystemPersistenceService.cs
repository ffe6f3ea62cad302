/*
 * Stores and deletes acoustic and Bluetooth hearing systems, and reads back their stored ids as
 * Guids keyed by Side.
 */
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.Abstractions
{
    public interface IHearingSystemPersistenceService
    {
        Task DeleteBluetoothHearingSystem();
        Task DeleteAcousticHearingSystem();
        Task StoreAcousticHearingSystem(RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem hearingSystem);
        Task StoreBluetoothHearingSystem(RENBEVIA.Foundation.Bluetooth.Abstractions.IHearingSystem hearingSystem);
        Task<Dictionary<Side, Guid>> GetStoredBluetoothIds();
        Task<Dictionary<Side, Guid>> GetStoredAcousticIds();
        /// <summary>
        /// Stores one side's Bluetooth id given as text, rather than a whole hearing system.
        /// </summary>
        Task StoreBluetoothHearingSystem(Side side, string guid);
    }
}
