/*
 * Exposes a Version value per side and a synchronous check for whether a rule set exists.
 */
using System;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IRuleSetVersionRepository : IRepository<Version>
{
    bool HasRuleSet(Side side);
}
