using System;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Rule set version of a fake hearing system, read from its stored rows.
    /// </summary>
    internal class FakeRuleSetVersionExtension : Extension<Version>, IRuleSetVersionExtension
    {
        public FakeRuleSetVersionExtension(IRuleSetVersionRepository repository) : base(repository)
        {
        }
    }
}
