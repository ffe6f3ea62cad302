using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation.Utilities;
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using IAcousticHearingSystem = RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystem;

namespace Component.HearingAidSimulation.HearingSystem
{
    /// <summary>
    /// Decorates the acoustic factory: ids that are a published fake's give the fake's acoustic
    /// link, any other ids are loaded by the decorated factory.
    /// </summary>
    internal class FakeArcHearingSystemFactory : IHearingSystemFactory
    {
        private readonly IHearingSystemFactory _hearingSystemFactory;

        public FakeArcHearingSystemFactory(IHearingSystemFactory hearingSystemFactory)
        {
            _hearingSystemFactory = hearingSystemFactory;
        }

        public Task<IAcousticHearingSystem> LoadAsync(Dictionary<Side, Guid> ids, CancellationToken cancellationToken)
        {
            var fake = FakeHearingSystems.FakeBleHearingSystems.IsNullOrEmpty()
                ? null
                : FakeHearingSystems.FakeBleHearingSystems.Select(result => result.HearingSystem).FirstOrDefault(hearingSystem =>
                    hearingSystem.Sides.Count() == ids.Count &&
                    hearingSystem.Sides.All(side => ids.TryGetValue(side, out var id) && hearingSystem.DiscoveryInformation().GetGuid(side) == id));

            return fake is null
                ? _hearingSystemFactory.LoadAsync(ids, cancellationToken)
                : Task.FromResult<IAcousticHearingSystem>(new FakeArcHearingSystem(ids, fake));
        }
    }
}
