using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Current program of a fake hearing system, read from its stored rows.
    /// </summary>
    internal class FakeProgramExtension : Extension<ProgramId>, IProgramExtension
    {
        public FakeProgramExtension(IProgramRepository repository) : base(repository)
        {
        }
    }
}
