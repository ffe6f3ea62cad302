// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.DeviceIdentification
{
    /// <summary>
    /// The parameters every version of DeviceIdentification has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class DeviceIdentificationCommunication<TCommunication> : ServiceCommunication
        where TCommunication : DeviceIdentificationCommunication<TCommunication>
    {
        protected DeviceIdentificationCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads IdentifiedCompanyCode.
        /// </summary>
        public TCommunication GetIdentifiedCompanyCode()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads ConfiguredReceiverSize.
        /// </summary>
        public TCommunication GetConfiguredReceiverSize()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads IdentifiedHiTypeHigh.
        /// </summary>
        public TCommunication GetIdentifiedHiTypeHigh()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads IdentifiedHiTypeLow.
        /// </summary>
        public TCommunication GetIdentifiedHiTypeLow()
        {
            Access();
            return (TCommunication)this;
        }
    }
}
