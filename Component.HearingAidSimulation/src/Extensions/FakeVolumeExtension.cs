/*
 * Simulated volume control built on SliderExtension that stores values in IVolumeRepository.
 * Unlike the tinnitus variant, support is decided by the inherited repository check alone, with no
 * program label filter. The inherited WriteAsync raises Changed after each per-side update.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions;

/// <inheritdoc />
internal class FakeVolumeExtension : SliderExtension<IVolume>, IVolumeExtension
{
    /// <summary>
    /// Same instance as the inherited Repository, typed to reach the coupling queries.
    /// </summary>
    private readonly IVolumeRepository _repository;
    
    public FakeVolumeExtension(IVolumeRepository repository)
        :base(repository)
    {
        this._repository = repository;
    }
    
    /// <inheritdoc />
    public event EventHandler<VolumeChangedArgs>? Changed;
    
    /// <summary>
    /// The answer comes entirely from the repository for the given side.
    /// </summary>
    public async ValueTask<bool> CanAdjustIndependentlyAsync(Side side, CancellationToken cancellationToken)
    {
        return await _repository.CanAdjustIndependentlyAsync(side);
    }

    public async ValueTask<bool> IsDecoupledAsync(Side side, CancellationToken cancellationToken)
    {
        return await _repository.IsDecoupledAsync(side);
    }
    
    /// <inheritdoc cref="RaiseChangedEvent" />
    protected override void RaiseChangedEvent(
        Side side,
        IVolume volume)
    {
        // Raised once per side written by WriteAsync, Left before Right.
        Changed?.Invoke(this, new VolumeChangedArgs(side, volume));
    }
}
