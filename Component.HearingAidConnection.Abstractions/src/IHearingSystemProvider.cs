/*
 * Combines the acoustic and Bluetooth providers with side-layout queries, per-side Bluetooth
 * connection checks, and async selection and deselection of either kind of hearing system. The two
 * IHearingSystem types come from different namespaces, so they are written with fully qualified
 * names.
 */
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.Abstractions
{
    public interface IHearingSystemProvider : IArcHearingSystemProvider, IBleHearingSystemProvider
    {
        bool AcousticAvailable { get; }
        bool BluetoothAvailable { get; }
        bool IsAcousticOnly { get; }
        bool IsBinaural { get; }
        bool IsEmpty { get; }
        bool IsMonaural { get; }
        /// <summary>
        /// MasterSide and SlaveSide are single sides, while Sides enumerates every side that is
        /// present.
        /// </summary>
        Side MasterSide { get; }
        IEnumerable<Side> Sides { get; }
        Side SlaveSide { get; }

        bool BluetoothConnected(Side side);
        bool BluetoothConnected();
        Task DeselectAsync(CancellationToken cancellationToken);
        bool HasSide(Side side);
        /// <summary>
        /// Unlike the acoustic overload, selecting a Bluetooth system returns a bool result.
        /// </summary>
        Task<bool> SelectAsync(RENBEVIA.Foundation.Bluetooth.Abstractions.IHearingSystem bleHearingSystem, CancellationToken cancellationToken);
        Task SelectAsync(RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem arcHearingSystem, CancellationToken cancellationToken);
        string ToString(Side side);
        Task DeselectBluetoothHearingSystem(CancellationToken cancellationToken);
    }
}
