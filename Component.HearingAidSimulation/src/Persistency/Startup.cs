using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using Component.HearingAidSimulation.Persistency.Repositories;
using DryIoc;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency;

/// <summary>
/// Registers the storage of the fake hearing systems: the database, the row factory and the
/// repositories the fake extensions are built from. Repositories are resolved with the hearing
/// system's entity as argument, so each reads the rows of its own system. Streaming is one
/// instance, as its fake extension is: the streaming debug page writes through the repository
/// whose events the connected system's extension raises.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Registers the storage with its database in the given file; returns the container.
    /// </summary>
    public static IContainer RegisterFakePersistency(this IContainer container, string databasePath)
    {
        container.RegisterDelegate(typeof(IDatabaseFacade), _ => new DatabaseFacade(databasePath), Reuse.Singleton);
        container.RegisterDelegate(typeof(ISqlDatabaseAccess), resolver => resolver.Resolve<IDatabaseFacade>(), Reuse.Singleton);
        container.Register<IEntityFactory, FakeHearingSystemEntityFactory>(ifAlreadyRegistered: IfAlreadyRegistered.AppendNewImplementation);
        container.Register<IIsSupportedRepository, IsSupportedRepository>();

        container.Register<IAcousticAddressRepository, AcousticAddressRepository>();
        container.Register<IBabyBoomerRepository, BabyBoomerRepository>();
        container.Register<IBatteryRepository, BatteryRepository>();
        container.Register<IOptionalRepository<CallControlSupport>, CallControlRepository>();
        container.Register<ICrosVolumeRepository, CrosVolumeRepository>();
        container.Register<IDataLoggingRepository, DataLoggingRepository>();
        container.Register<IDeviceNameRepository, DeviceNameRepository>();
        container.Register<IDeviceStateRepository, DeviceStateRepository>();
        container.Register<IDiscoveryInformationRepository, DiscoveryInformationRepository>();
        container.Register<IRepository<Version>, FirmwareVersionRepository>();
        container.Register<IRepository<IntelliZoom>, IntelliZoomRepository>();
        container.Register<IMaskModeRepository, MaskModeRepository>();
        container.Register<IRepository<string>, ModelNumberRepository>();
        container.Register<IMotionRepository, MotionRepository>();
        container.Register<IRepository<Platform>, PlatformRepository>();
        container.Register<IProgramRepository, ProgramRepository>();
        container.Register<IRuleSetVersionRepository, RuleSetVersionRepository>();
        container.Register<ISlnfRepository, SlnfRepository>();
        container.Register<ISliderRepository<ISoundBalance>, SoundBalanceRepository>();
        container.Register<IStreamingRepository, StreamingRepository>(Reuse.Singleton);
        container.Register<IThisRepository, ThisRepository>();
        container.Register<ITinnitusRepository, TinnitusRepository>();
        container.Register<IVolumeRepository, VolumeRepository>();
        container.Register<ISwitchRepository<IFlightModeExtension>, SwitchRepository<IFlightModeExtension, FlightModeEntity>>();
        container.Register<ISwitchRepository<ICallControlIndicatorExtension>, SwitchRepository<ICallControlIndicatorExtension, CallControlIndicatorEntity>>();
        container.Register<IHeadsetModeRepository, HeadsetModeRepository>();
        container.Register<ITvStreamerRepository, TvStreamerRepository>();
        return container;
    }
}
