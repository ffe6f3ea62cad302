// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.FwSystemConfiguration
{
    /// <summary>
    /// The parameters every version of FwSystemConfiguration has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class FwSystemConfigurationCommunication<TCommunication> : ServiceCommunication
        where TCommunication : FwSystemConfigurationCommunication<TCommunication>
    {
        protected FwSystemConfigurationCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads BrandIdentifier.
        /// </summary>
        public TCommunication GetBrandIdentifier()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SystemOperationTime.
        /// </summary>
        public TCommunication GetSystemOperationTime()
        {
            Access();
            return (TCommunication)this;
        }
    }
}
