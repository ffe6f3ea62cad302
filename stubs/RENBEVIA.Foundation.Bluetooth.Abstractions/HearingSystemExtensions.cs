// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Accessors of the features of a hearing system.
    /// </summary>
    public static class HearingSystemExtensions
    {
        /// <summary>
        /// The DeviceState feature.
        /// </summary>
        public static IDeviceStateExtension DeviceState(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IDeviceStateExtension>();

        /// <summary>
        /// The DiscoveryInformation feature.
        /// </summary>
        public static IDiscoveryInformationExtension DiscoveryInformation(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IDiscoveryInformationExtension>();

        /// <summary>
        /// The Battery feature.
        /// </summary>
        public static IBatteryExtension Battery(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IBatteryExtension>();

        /// <summary>
        /// The Volume feature.
        /// </summary>
        public static IVolumeExtension Volume(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IVolumeExtension>();

        /// <summary>
        /// The CallControl feature.
        /// </summary>
        public static ICallControlExtension CallControl(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<ICallControlExtension>();

        /// <summary>
        /// The CallControlIndicator feature.
        /// </summary>
        public static ICallControlIndicatorExtension CallControlIndicator(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<ICallControlIndicatorExtension>();

        /// <summary>
        /// The TvStreamer feature.
        /// </summary>
        public static ITvStreamerExtension TvStreamer(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<ITvStreamerExtension>();

        /// <summary>
        /// The FlightMode feature.
        /// </summary>
        public static IFlightModeExtension FlightMode(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IFlightModeExtension>();

        /// <summary>
        /// The Platform feature.
        /// </summary>
        public static IPlatformExtension Platform(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IPlatformExtension>();

        /// <summary>
        /// The FirmwareVersion feature.
        /// </summary>
        public static IFirmwareVersionExtension FirmwareVersion(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IFirmwareVersionExtension>();

        /// <summary>
        /// The RuleSetVersion feature.
        /// </summary>
        public static IRuleSetVersionExtension RuleSetVersion(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IRuleSetVersionExtension>();

        /// <summary>
        /// The Motion feature.
        /// </summary>
        public static IMotionExtension Motion(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IMotionExtension>();

        /// <summary>
        /// The Fapi feature.
        /// </summary>
        public static IFapiExtension Fapi(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IFapiExtension>();

        /// <summary>
        /// The Streaming feature.
        /// </summary>
        public static IStreamingExtension Streaming(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IStreamingExtension>();

        /// <summary>
        /// The TaltalinProgrammingService feature.
        /// </summary>
        public static ITaltalinProgrammingServiceExtension TaltalinProgrammingService(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<ITaltalinProgrammingServiceExtension>();

        /// <summary>
        /// The FourBandEqualizer feature.
        /// </summary>
        public static IFourBandEqualizerExtension FourBandEqualizer(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IFourBandEqualizerExtension>();
    }
}
