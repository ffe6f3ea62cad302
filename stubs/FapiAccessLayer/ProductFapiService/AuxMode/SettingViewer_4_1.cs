// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.AuxMode;

namespace FapiAccessLayer.ProductFapiService.AuxMode
{
    /// <summary>
    /// The answered parameters of AuxMode 4.1.
    /// </summary>
    public class SettingViewer_4_1 : AuxModeSettingViewer
    {
        public SettingViewer_4_1(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered NearEndListeningEnhancementUserDisable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<NearEndListeningEnhancementUserDisableStep_4_1> NearEndListeningEnhancementUserDisable => Step<NearEndListeningEnhancementUserDisableStep_4_1>();

        /// <summary>
        /// Answered SbssMicAttenuationForAudioStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForAudioStreamingStep_4_1> SbssMicAttenuationForAudioStreaming => Step<SbssMicAttenuationForAudioStreamingStep_4_1>();

        /// <summary>
        /// Answered SbssMicAttenuationForTelephoneStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForTelephoneStreamingStep_4_1> SbssMicAttenuationForTelephoneStreaming => Step<SbssMicAttenuationForTelephoneStreamingStep_4_1>();

        /// <summary>
        /// Answered SbssMicAttenuationForTvStreaming.
        /// </summary>
        public ReadOnlyStepParameterAccessor<SbssMicAttenuationForTvStreamingStep_4_1> SbssMicAttenuationForTvStreaming => Step<SbssMicAttenuationForTvStreamingStep_4_1>();
    }
}
