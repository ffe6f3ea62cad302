// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.AcousticCoupling
{
    /// <summary>
    /// The parameters every version of AcousticCoupling has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class AcousticCouplingCommunication<TCommunication> : ServiceCommunication
        where TCommunication : AcousticCouplingCommunication<TCommunication>
    {
        protected AcousticCouplingCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads AcpEarhook.
        /// </summary>
        public TCommunication GetAcpEarhook()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads AcpEarMold.
        /// </summary>
        public TCommunication GetAcpEarMold()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads AcpVent.
        /// </summary>
        public TCommunication GetAcpVent()
        {
            Access();
            return (TCommunication)this;
        }
    }
}
