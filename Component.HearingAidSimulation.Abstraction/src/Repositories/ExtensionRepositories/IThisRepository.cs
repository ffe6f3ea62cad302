/*
 * Extends the generic repository over TemporaryHearingInstrumentSetting with one asynchronous
 * query that takes a Side.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IThisRepository : IRepository<TemporaryHearingInstrumentSetting>
{
    /// <summary>
    /// Answers with a ModeLimitations value for the given side rather than a plain bool.
    /// </summary>
    Task<ModeLimitations> CanBeEnabledAsync(Side side);
}
