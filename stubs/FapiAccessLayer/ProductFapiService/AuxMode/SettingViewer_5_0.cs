// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.AuxMode;

namespace FapiAccessLayer.ProductFapiService.AuxMode
{
    /// <summary>
    /// The answered parameters of AuxMode 5.0.
    /// </summary>
    public class SettingViewer_5_0 : AuxModeSettingViewer
    {
        public SettingViewer_5_0(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered NearEndListeningEnhancementUserDisable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<NearEndListeningEnhancementUserDisableStep_5_0> NearEndListeningEnhancementUserDisable => Step<NearEndListeningEnhancementUserDisableStep_5_0>();

        /// <summary>
        /// Answered SbssMicAttenuationForAudioStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForAudioStreamingStep_5_0> SbssMicAttenuationForAudioStreaming => Step<SbssMicAttenuationForAudioStreamingStep_5_0>();

        /// <summary>
        /// Answered SbssMicAttenuationForTelephoneStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForTelephoneStreamingStep_5_0> SbssMicAttenuationForTelephoneStreaming => Step<SbssMicAttenuationForTelephoneStreamingStep_5_0>();

        /// <summary>
        /// Answered SbssMicAttenuationForTvStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForTvStreamingStep_5_0> SbssMicAttenuationForTvStreaming => Step<SbssMicAttenuationForTvStreamingStep_5_0>();
    }
}
