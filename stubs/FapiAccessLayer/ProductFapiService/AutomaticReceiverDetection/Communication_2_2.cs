// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection
{
    /// <summary>
    /// The parameters of AutomaticReceiverDetection 2.2 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_2_2 : AutomaticReceiverDetectionCommunication<Communication_2_2>
    {
        public Communication_2_2(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
