using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Extensions.Base;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// Hardware platform of a fake hearing system, read from its stored rows.
    /// </summary>
    internal class FakePlatformExtension : Extension<Platform>, IPlatformExtension
    {
        public FakePlatformExtension(IRepository<Platform> repository) : base(repository)
        {
        }
    }
}
