using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Sound balance rows of one fake hearing system.
/// </summary>
internal class SoundBalanceRepository : SliderRepository<SoundBalanceEntity, ISoundBalance>, ISliderRepository<ISoundBalance>
{
    public SoundBalanceRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.SoundBalanceSupported;

    protected override void Write(SoundBalanceEntity entity, ISoundBalance value)
    {
        entity.SliderValue = value.SliderValue;
        entity.Percentage = value.Percentage;
    }
}
