using Component.HearingAidSimulation.Abstraction.Creation;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Persistency.Entities;

namespace Component.HearingAidSimulation.Persistency.Creation;

/// <summary>
/// Gives each side of a fake hearing system its own name, serial number and partner.
/// </summary>
internal class DiscoveryInformationCreator : EntityCreator<DiscoveryInformationEntity>
{
    public DiscoveryInformationCreator(IDatabaseFacade databaseFacade, HearingSystemEntity hearingSystemEntity)
        : base(databaseFacade, hearingSystemEntity)
    {
    }

    protected override void FillEntity(DiscoveryInformationEntity left, DiscoveryInformationEntity right)
    {
        left.Name = $"Fake {HearingSystemEntity.Id} L";
        right.Name = $"Fake {HearingSystemEntity.Id} R";
        left.SerialNumber = $"FAKE{HearingSystemEntity.Id:D4}L";
        right.SerialNumber = $"FAKE{HearingSystemEntity.Id:D4}R";
        left.PartnerId = right.Guid.ToString();
        right.PartnerId = left.Guid.ToString();
    }
}
