// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.AuxMode;

namespace FapiAccessLayer.ProductFapiService.AuxMode
{
    /// <summary>
    /// The parameters of AuxMode 6.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_6_0 : AuxModeCommunication<Communication_6_0>
    {
        public Communication_6_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads NearEndListeningEnhancementUserDisable.
        /// </summary>
        public Communication_6_0 GetNearEndListeningEnhancementUserDisable()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes NearEndListeningEnhancementUserDisable.
        /// </summary>
        public Communication_6_0 SetNearEndListeningEnhancementUserDisable(NearEndListeningEnhancementUserDisableStep_6_0 step)
        {
            Write(step);
            return this;
        }

        /// <summary>
        /// Reads SbssMicAttenuationForAudioStreaming.
        /// </summary>
        public Communication_6_0 GetSbssMicAttenuationForAudioStreaming()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes SbssMicAttenuationForAudioStreaming.
        /// </summary>
        public Communication_6_0 SetSbssMicAttenuationForAudioStreaming(SbssMicAttenuationForAudioStreamingStep_6_0 step)
        {
            Write(step);
            return this;
        }

        /// <summary>
        /// Reads SbssMicAttenuationForTelephoneStreaming.
        /// </summary>
        public Communication_6_0 GetSbssMicAttenuationForTelephoneStreaming()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes SbssMicAttenuationForTelephoneStreaming.
        /// </summary>
        public Communication_6_0 SetSbssMicAttenuationForTelephoneStreaming(SbssMicAttenuationForTelephoneStreamingStep_6_0 step)
        {
            Write(step);
            return this;
        }

        /// <summary>
        /// Reads SbssMicAttenuationForTvStreaming.
        /// </summary>
        public Communication_6_0 GetSbssMicAttenuationForTvStreaming()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes SbssMicAttenuationForTvStreaming.
        /// </summary>
        public Communication_6_0 SetSbssMicAttenuationForTvStreaming(SbssMicAttenuationForTvStreamingStep_6_0 step)
        {
            Write(step);
            return this;
        }
    }
}
