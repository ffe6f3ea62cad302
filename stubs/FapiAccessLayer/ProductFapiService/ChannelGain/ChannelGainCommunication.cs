// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using FapiAccessLayer.ProductFapiConfiguration.ChannelGain;

namespace FapiAccessLayer.ProductFapiService.ChannelGain
{
    /// <summary>
    /// The parameters every version of ChannelGain has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class ChannelGainCommunication<TCommunication> : ServiceCommunication
        where TCommunication : ChannelGainCommunication<TCommunication>
    {
        protected ChannelGainCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads GainLimitOffsets in the given program.
        /// </summary>
        public TCommunication GetGainLimitOffsets(int programId)
        {
            AccessInProgram(programId);
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads PhysicalGains in the given program.
        /// </summary>
        public TCommunication GetPhysicalGains(int programId)
        {
            AccessInProgram(programId);
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads BroadbandGainLimit in the given program.
        /// </summary>
        public TCommunication GetBroadbandGainLimit(int programId)
        {
            AccessInProgram(programId);
            return (TCommunication)this;
        }
    }
}
