// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.OwnVoiceDetection;

namespace FapiAccessLayer.ProductFapiService.OwnVoiceDetection
{
    /// <summary>
    /// The parameters every version of OwnVoiceDetection has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class OwnVoiceDetectionCommunication<TCommunication> : ServiceCommunication
        where TCommunication : OwnVoiceDetectionCommunication<TCommunication>
    {
        protected OwnVoiceDetectionCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads OvdApplicationEnable in the given program.
        /// </summary>
        public TCommunication GetOvdApplicationEnable(int programId)
        {
            AccessInProgram(programId);
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads OvdTrainingSuccessful.
        /// </summary>
        public TCommunication GetOvdTrainingSuccessful()
        {
            Access();
            return (TCommunication)this;
        }
    }
}
