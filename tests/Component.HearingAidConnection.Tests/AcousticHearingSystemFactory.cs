using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidConnection.Tests;

/// <summary>
/// Loads the acoustic twin of the hearing system with the given ids.
/// </summary>
internal sealed class AcousticHearingSystemFactory : IHearingSystemFactory
{
    public Task<IHearingSystem> LoadAsync(Dictionary<Side, Guid> ids, CancellationToken cancellationToken) =>
        Task.FromResult<IHearingSystem>(new AcousticHearingSystem(ids));
}
