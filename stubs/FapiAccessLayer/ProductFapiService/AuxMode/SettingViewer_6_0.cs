// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.AuxMode;

namespace FapiAccessLayer.ProductFapiService.AuxMode
{
    /// <summary>
    /// The answered parameters of AuxMode 6.0.
    /// </summary>
    public class SettingViewer_6_0 : AuxModeSettingViewer
    {
        public SettingViewer_6_0(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered NearEndListeningEnhancementUserDisable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<NearEndListeningEnhancementUserDisableStep_6_0> NearEndListeningEnhancementUserDisable => Step<NearEndListeningEnhancementUserDisableStep_6_0>();

        /// <summary>
        /// Answered SbssMicAttenuationForAudioStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForAudioStreamingStep_6_0> SbssMicAttenuationForAudioStreaming => Step<SbssMicAttenuationForAudioStreamingStep_6_0>();

        /// <summary>
        /// Answered SbssMicAttenuationForTelephoneStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForTelephoneStreamingStep_6_0> SbssMicAttenuationForTelephoneStreaming => Step<SbssMicAttenuationForTelephoneStreamingStep_6_0>();

        /// <summary>
        /// Answered SbssMicAttenuationForTvStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForTvStreamingStep_6_0> SbssMicAttenuationForTvStreaming => Step<SbssMicAttenuationForTvStreamingStep_6_0>();
    }
}
