/*
 * Defines the volume contract per side: reads return an IVolume or the maximal position as a plain
 * int, and writes take a slider value with a ReceiverSide and report success as a bool.
 */
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals
{
    internal interface IVolumeService
    {
        int DefaultVolumeValue { get; }
        int DefaultMaxVolumeValue { get; }

        Task<bool> CanAdjustIndependentlyAsync(Side side, CancellationToken cancellationToken = default);
        Task<IVolume> GetAsync(Side side, CancellationToken cancellationToken = default);
        Task<int> GetMaximalPositionAsync(Side side, CancellationToken cancellationToken = default);
        Task<bool> IsAvailableAsync(Side side, CancellationToken cancellationToken = default);
        /// <summary>
        /// WriteAsync takes ReceiverSide instead of Side, and its cancellation token has no
        /// default, so every caller must pass one.
        /// </summary>
        Task<bool> WriteAsync(int sliderValue, ReceiverSide receiverSide, CancellationToken cancellationToken);
        Task<bool> IsDecoupledAsync(Side side, CancellationToken cancellationToken = default);
    }
}
