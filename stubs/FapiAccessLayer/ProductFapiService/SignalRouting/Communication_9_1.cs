// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.SignalRouting
{
    /// <summary>
    /// The parameters of SignalRouting 9.1 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_9_1 : SignalRoutingCommunication<Communication_9_1>
    {
        public Communication_9_1(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
