using Component.HearingAidSimulation.Abstraction.Creation;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Persistency.Creation;
using Component.HearingAidSimulation.Persistency.Entities;

namespace Component.HearingAidSimulation.Persistency;

/// <summary>
/// Creates the tables of the fake hearing systems and their features, and the default rows of each
/// side of a new fake.
/// </summary>
internal class FakeHearingSystemEntityFactory : IEntityFactory
{
    private static readonly Type[] EntityTypes =
    {
        typeof(HearingSystemEntity), typeof(IsSupportedEntity), typeof(ProgramEntity), typeof(ProgramSettingsEntity),
        typeof(AcousticAddressEntity), typeof(BabyBoomerEntity), typeof(BatteryEntity), typeof(CallControlEntity),
        typeof(CrosVolumeEntity), typeof(DataLoggingEntity), typeof(DeviceNameEntity), typeof(DeviceStateEntity),
        typeof(DiscoveryInformationEntity), typeof(FirmwareVersionEntity), typeof(IntelliZoomEntity), typeof(MaskModeEntity),
        typeof(ModelNumberEntity), typeof(MotionEntity), typeof(PlatformEntity), typeof(RuleSetVersionEntity),
        typeof(SlnfEntity), typeof(SoundBalanceEntity), typeof(StreamingEntity), typeof(ThisEntity),
        typeof(TinnitusEntity), typeof(VolumeEntity), typeof(FlightModeEntity), typeof(HeadsetModeEntity),
        typeof(CallControlIndicatorEntity), typeof(TvStreamerEntity)
    };

    private readonly IDatabaseFacade _databaseFacade;

    public FakeHearingSystemEntityFactory(IDatabaseFacade databaseFacade)
    {
        _databaseFacade = databaseFacade;
    }

    public async Task CreateEntityTable()
    {
        foreach (var entityType in EntityTypes)
        {
            await _databaseFacade.CreateTableAsync(entityType);
        }
    }

    public async Task CreateEntity(HearingSystemEntity hearingSystem)
    {
        IEntityCreator[] creators =
        {
            new ProgramBoundEntityCreator<IsSupportedEntity>(_databaseFacade, hearingSystem),
            new ProgramBoundEntityCreator<ProgramEntity>(_databaseFacade, hearingSystem),
            new DiscoveryInformationCreator(_databaseFacade, hearingSystem),
            Default<ProgramSettingsEntity>(hearingSystem), Default<AcousticAddressEntity>(hearingSystem),
            Default<BabyBoomerEntity>(hearingSystem), Default<BatteryEntity>(hearingSystem), Default<CallControlEntity>(hearingSystem),
            Default<CrosVolumeEntity>(hearingSystem), Default<DataLoggingEntity>(hearingSystem), Default<DeviceNameEntity>(hearingSystem),
            Default<DeviceStateEntity>(hearingSystem), Default<FirmwareVersionEntity>(hearingSystem), Default<IntelliZoomEntity>(hearingSystem),
            Default<MaskModeEntity>(hearingSystem), Default<ModelNumberEntity>(hearingSystem), Default<MotionEntity>(hearingSystem),
            Default<PlatformEntity>(hearingSystem), Default<RuleSetVersionEntity>(hearingSystem), Default<SlnfEntity>(hearingSystem),
            Default<SoundBalanceEntity>(hearingSystem), Default<StreamingEntity>(hearingSystem), Default<ThisEntity>(hearingSystem),
            Default<TinnitusEntity>(hearingSystem), Default<VolumeEntity>(hearingSystem), Default<FlightModeEntity>(hearingSystem),
            Default<HeadsetModeEntity>(hearingSystem), Default<CallControlIndicatorEntity>(hearingSystem), Default<TvStreamerEntity>(hearingSystem)
        };

        foreach (var creator in creators)
        {
            await creator.InsertEntity();
        }
    }

    private IEntityCreator Default<TEntity>(HearingSystemEntity hearingSystem)
        where TEntity : SideEntity, new() =>
        new DefaultEntityCreator<TEntity>(_databaseFacade, hearingSystem);
}
