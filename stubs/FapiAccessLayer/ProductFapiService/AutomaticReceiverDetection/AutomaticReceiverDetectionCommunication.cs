// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection
{
    /// <summary>
    /// The parameters every version of AutomaticReceiverDetection has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class AutomaticReceiverDetectionCommunication<TCommunication> : ServiceCommunication
        where TCommunication : AutomaticReceiverDetectionCommunication<TCommunication>
    {
        protected AutomaticReceiverDetectionCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads ReceiverTypePreset.
        /// </summary>
        public TCommunication GetReceiverTypePreset()
        {
            Access();
            return (TCommunication)this;
        }
    }
}
