/*
 * Serves a program-dependent mode setting. The ProgramDependentExtension base receives both the
 * mode repository and the program repository. Capability queries here go straight to the mode
 * repository, and changes are re-raised as MaskModeChangedArgs on this class's own event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;

namespace Component.HearingAidSimulation.Extensions;

[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:変数名の先頭は小文字にする必要があります", Justification = "Ignored")]
internal class FakeMaskModeExtension : ProgramDependentExtension<MaskMode>, IMaskModeExtension
{
    private readonly IMaskModeRepository _repository;

    public FakeMaskModeExtension(IMaskModeRepository repository, IProgramRepository programRepository)
        : base(repository, programRepository) =>
        _repository = repository;

    public async System.Threading.Tasks.Task<ModeLimitations> CanBeEnabledAsync(
        Side side, CancellationToken cancellationToken) => await _repository.CanBeEnabledAsync(side);

    public async ValueTask<bool> CanGetAsync(Side side, CancellationToken cancellationToken)
        => await _repository.CanGetAsync(side);

    /// <summary>
    /// The program id is passed through unchanged, so the repository answers support separately for
    /// each side and program.
    /// </summary>
    public async ValueTask<bool> IsChannelGainModificationSupportedAsync(Side side, ProgramId programId, CancellationToken cancellationToken) =>
        await _repository.IsChannelGainModificationSupportedAsync(side, programId);

    /// <summary>
    /// Overrides the base hook by wrapping the side and new value in MaskModeChangedArgs for
    /// Changed subscribers; nothing happens when there are none.
    /// </summary>
    protected override void RaiseChangedEvent(Side side, MaskMode maskMode)
        => Changed?.Invoke(this, new MaskModeChangedArgs(side, maskMode));

    public event EventHandler<MaskModeChangedArgs>? Changed;
}
