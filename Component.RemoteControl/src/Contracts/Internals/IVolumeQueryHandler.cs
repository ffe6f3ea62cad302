/*
 * Declares per-side volume queries: current volume and maximal position come back wrapped in
 * Result<int, string>, while availability, coupling and independent-adjustment checks return plain
 * booleans.
 */
using System.Threading.Tasks;
using Component.RemoteControl.Helpers;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

internal interface IVolumeQueryHandler
{
    int DefaultVolumeValue { get; }
    int DefaultMaxVolumeValue { get; }

    Task<bool> CanAdjustIndependentlyAsync();
    Task<Result<int, string>> GetMaximalPositionAsync(Side side);
    Task<Result<int, string>> GetVolumeAsync(Side side);
    Task<bool> IsDecoupledAsync(Side side);
    Task<bool> IsAvailableAsync(Side side);
}
