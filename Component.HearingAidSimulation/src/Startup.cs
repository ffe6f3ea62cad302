/*
 * Registers the simulated hearing-aid components in a DryIoc container. RegisterFakes wraps the
 * existing discovery service and the acoustic hearing system factory in fake decorators. It also
 * registers the fake repository and factory, then adds the fake extension implementations through
 * RegisterKnownExtensions. Both methods return the same container so calls can be chained.
 */
using System.Diagnostics.CodeAnalysis;

using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Discovery;
using Component.HearingAidSimulation.Extensions;
using Component.HearingAidSimulation.HearingSystem;

using DryIoc;

using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.DataCollection.Abstractions.Contracts;

namespace Component.HearingAidSimulation
{
    [ExcludeFromCodeCoverage]
    public static class Startup
    {
        public static IContainer RegisterFakes(this IContainer container)
        {
            // As a decorator, DiscoveryDecorator wraps whatever IDiscovery is registered when it
            // is resolved, instead of replacing it.
            container.Register<IDiscovery, DiscoveryDecorator>(setup: Setup.Decorator);

            // With DryIoc's default transient reuse, each resolution builds a new repository with
            // a new factory behind it.
            container.Register<IFakeHearingSystemRepository, FakeHearingSystemRepository>();
            // Its public constructor takes the container and an IDatabaseFacade, and both are
            // resolved from this container.
            container.Register<IFakeHearingSystemFactory, FakeHearingSystemFactory>();
            // Decorates the acoustic IHearingSystemFactory the same way IDiscovery is decorated
            // above.
            container.Register<RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystemFactory, FakeArcHearingSystemFactory>(setup: Setup.Decorator);

            // Extension registration is part of RegisterFakes but can also be called on its own.
            container.RegisterKnownExtensions();
            return container;
        }

        public static IContainer RegisterKnownExtensions(this IContainer container)
        {
            container.Register<IAcousticAddressExtension, FakeAcousticAddressExtension>();
            container.Register<IBabyBoomerExtension, FakeBabyBoomerExtension>();
            container.Register<IBatteryExtension, FakeBatteryExtension>();
            container.Register<ICallControlExtension, FakeCallControlExtension>();
            container.Register<ICrosVolumeExtension, FakeCrosVolumeExtension>();
            container.Register<IDataLoggerExtension, FakeDataLoggingExtension>();
            container.Register<IDeviceStateExtension, FakeDeviceStateExtension>();
            container.Register<IDiscoveryInformationExtension, FakeDiscoveryInformationExtension>();
            container.Register<IFapiExtension, FakeFapiExtension>();
            container.Register<IFirmwareVersionExtension, FakeFirmwareVersionExtension>();
            container.Register<IIntelliZoomExtension, FakeIntelliZoomExtension>();
            container.Register<IMaskModeExtension, FakeMaskModeExtension>();
            container.Register<IModelNumberExtension, FakeModelNumberExtension>();
            container.Register<IMotionExtension, FakeMotionExtension>();
            container.Register<INeleExtension, FakeNeleExtension>();
            container.Register<IOperationTimerExtension, FakeOperationTimerExtension>();
            container.Register<IPlatformExtension, FakePlatformExtension>();
            container.Register<IProgramExtension, FakeProgramExtension>();
            container.Register<IRuleSetVersionExtension, FakeRuleSetVersionExtension>();
            container.Register<ITaltalinProgrammingServiceExtension, FakeTaltalinProgrammingServiceExtension>();
            container.Register<ISlnfExtension, FakeSlnfExtension>();
            container.Register<ISoundBalanceExtension, FakeSoundBalanceExtension>();
            // The only singleton here: every resolution shares one streaming extension, while the
            // other extensions get a new instance each time.
            container.Register<IStreamingExtension, FakeStreamingExtension>(reuse: Reuse.Singleton);
            container.Register<ITinnitusExtension, FakeTinnitusExtension>();
            container.Register<ITemporaryHearingInstrumentSettingsExtension, FakeThisExtension>();
            container.Register<IVolumeExtension, FakeVolumeExtension>();
            container.Register<IDeviceNameExtension, FakeDeviceNameExtension>();
            container.Register<IFlightModeExtension, FakeFlightModeExtension>();
            container.Register<IHeadsetModeExtension, FakeHeadsetModeExtension>();
            container.Register<ICallControlIndicatorExtension, FakeCallControlIndicatorExtension>();
            container.Register<ITvStreamerExtension, FakeTvStreamerExtension>();
            return container;
        }
    }
}
