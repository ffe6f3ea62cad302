// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.OwnVoiceDetection;

namespace FapiAccessLayer.ProductFapiService.OwnVoiceDetection
{
    /// <summary>
    /// The parameters of OwnVoiceDetection 4.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_4_0 : OwnVoiceDetectionCommunication<Communication_4_0>
    {
        public Communication_4_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads OvdStrength.
        /// </summary>
        public Communication_4_0 GetOvdStrength()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Writes OvdStrength.
        /// </summary>
        public Communication_4_0 SetOvdStrength(OvdStrengthStep_4_0 step)
        {
            Write(step);
            return this;
        }
    }
}
