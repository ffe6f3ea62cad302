/*
 * Simulated tinnitus control built on SliderExtension. Values are read and written through
 * ITinnitusRepository, which serves as the base repository and is also kept typed for the
 * decoupling query. A program counts as supported only if the program repository marks it with the
 * Tinnitus label and the repository supports it. The inherited WriteAsync raises Changed after
 * each per-side update.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions;

/// <inheritdoc />
internal class FakeTinnitusExtension : SliderExtension<ITinnitusVolume>, ITinnitusExtension
{
    /// <summary>
    /// Same instance as the inherited Repository, held with its specific type to reach
    /// IsDecoupledAsync.
    /// </summary>
    private readonly ITinnitusRepository _repository;
    private readonly IProgramRepository _programRepository;
    
    public FakeTinnitusExtension(ITinnitusRepository repository,IProgramRepository programRepository)
        :base(repository)
    {
        this._repository = repository;
        _programRepository = programRepository;
    }
    
    /// <inheritdoc />
    public event EventHandler<TinnitusVolumeChangedArgs>? Changed;

    public async ValueTask<bool> IsDecoupledAsync(Side side, CancellationToken cancellationToken)
    {
        return await _repository.IsDecoupledAsync(side);
    }

    /// <inheritdoc cref="Component.HearingAidSimulation.Abstraction.Repositories.IRepository{T}.IsSupportedAsync" />
    public override async ValueTask<bool> IsSupportedAsync(
        Side side,
        ProgramId programId,
        CancellationToken token)
    {
        // The && short-circuits, so the repository's own support check is skipped when the program
        // lacks the Tinnitus label.
        return await IsGivenProgramTheTinnitusProgram(side, programId) &&
               await base.IsSupportedAsync(side, programId, token);
    }
    
    private async Task<bool> IsGivenProgramTheTinnitusProgram(Side side,ProgramId programId)
    {
        return await _programRepository.IsLabelAppliedToProgram(ProgramNameLabel.Tinnitus, programId, side);
    }
    
    /// <inheritdoc cref="RaiseChangedEvent" />
    protected override void RaiseChangedEvent(
        Side side,
        ITinnitusVolume volume)
    {
        // Called by WriteAsync once per written side; writing to both sides raises two events,
        // Left first, then Right. With no subscribers nothing happens.
        Changed?.Invoke(this, new TinnitusVolumeChangedArgs(side, volume));
    }
}
