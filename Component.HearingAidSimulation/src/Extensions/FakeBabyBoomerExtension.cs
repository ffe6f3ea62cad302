/*
 * Exposes a per-side feature value stored in an IBabyBoomerRepository: reads and writes go through
 * the WritableExtension base, availability queries are forwarded to the repository, and changes
 * are re-raised on this class's own typed event.
 */
using System;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;

namespace Component.HearingAidSimulation.Extensions;

using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

[SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:変数名の先頭は小文字にする必要があります", Justification = "Ignored")]
internal class FakeBabyBoomerExtension: WritableExtension<BabyBoomer>, IBabyBoomerExtension
{
    private readonly IBabyBoomerRepository _repository;

    public FakeBabyBoomerExtension(IBabyBoomerRepository repository) : base(repository) =>
        _repository = repository;

    public async Task<ModeLimitations> CanBeEnabledAsync(Side side, CancellationToken cancellationToken)
        => await _repository.CanBeEnabledAsync(side);

    /// <summary>
    /// The repository is stored as IBabyBoomerRepository and cast to
    /// IOptionalRepository&lt;BabyBoomer&gt; here, so an instance that does not implement that
    /// interface makes this call throw InvalidCastException.
    /// </summary>
    public async ValueTask<bool> CanGetAsync(Side side, CancellationToken cancellationToken)
        => await ((IOptionalRepository<BabyBoomer>)_repository).CanGetAsync(side);

    protected override void RaiseChangedEvent(Side side, BabyBoomer value)
        => Changed?.Invoke(this, new BabyBoomerStateChangedArgs(side, value));

    /// <summary>
    /// Declared with new, so it hides any inherited member named Changed; only handlers attached to
    /// this event receive what RaiseChangedEvent sends.
    /// </summary>
    public new event EventHandler<BabyBoomerStateChangedArgs>? Changed;
}
