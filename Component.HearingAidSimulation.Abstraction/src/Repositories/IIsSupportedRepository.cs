/*
 * Looks up the feature-support record for a hearing system Id, side and program; the result may be
 * null.
 */
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories;

public interface IIsSupportedRepository : IRepository
{
    Task<IsSupportedEntity?> Get(int hearingSystem, Side side, ProgramId program);
}
