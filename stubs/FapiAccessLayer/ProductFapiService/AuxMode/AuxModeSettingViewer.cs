// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.AuxMode;

namespace FapiAccessLayer.ProductFapiService.AuxMode
{
    /// <summary>
    /// The answered parameters every version of AuxMode has.
    /// </summary>
    public abstract class AuxModeSettingViewer : ServiceSettingViewer
    {
        protected AuxModeSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered NearEndListeningEnhancementAvailable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> NearEndListeningEnhancementAvailable => Step<BoolStep>();

        /// <summary>
        /// Answered SbssMicAttenuationForAudioStreamingEnable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OnOffLowercaseStep> SbssMicAttenuationForAudioStreamingEnable => Step<OnOffLowercaseStep>();

        /// <summary>
        /// Answered SbssMicAttenuationForTelephoneStreamingEnable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OnOffLowercaseStep> SbssMicAttenuationForTelephoneStreamingEnable => Step<OnOffLowercaseStep>();

        /// <summary>
        /// Answered SbssMicAttenuationForTvStreamingEnable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OnOffLowercaseStep> SbssMicAttenuationForTvStreamingEnable => Step<OnOffLowercaseStep>();
    }
}
