// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.AuxMode;

namespace FapiAccessLayer.ProductFapiService.AuxMode
{
    /// <summary>
    /// The parameters every version of AuxMode has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class AuxModeCommunication<TCommunication> : ServiceCommunication
        where TCommunication : AuxModeCommunication<TCommunication>
    {
        protected AuxModeCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads NearEndListeningEnhancementAvailable.
        /// </summary>
        public TCommunication GetNearEndListeningEnhancementAvailable()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SbssMicAttenuationForAudioStreamingEnable.
        /// </summary>
        public TCommunication GetSbssMicAttenuationForAudioStreamingEnable()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Writes SbssMicAttenuationForAudioStreamingEnable.
        /// </summary>
        public TCommunication SetSbssMicAttenuationForAudioStreamingEnable(OnOffLowercaseStep step)
        {
            Write(step);
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SbssMicAttenuationForTelephoneStreamingEnable.
        /// </summary>
        public TCommunication GetSbssMicAttenuationForTelephoneStreamingEnable()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Writes SbssMicAttenuationForTelephoneStreamingEnable.
        /// </summary>
        public TCommunication SetSbssMicAttenuationForTelephoneStreamingEnable(OnOffLowercaseStep step)
        {
            Write(step);
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SbssMicAttenuationForTvStreamingEnable.
        /// </summary>
        public TCommunication GetSbssMicAttenuationForTvStreamingEnable()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Writes SbssMicAttenuationForTvStreamingEnable.
        /// </summary>
        public TCommunication SetSbssMicAttenuationForTvStreamingEnable(OnOffLowercaseStep step)
        {
            Write(step);
            return (TCommunication)this;
        }
    }
}
