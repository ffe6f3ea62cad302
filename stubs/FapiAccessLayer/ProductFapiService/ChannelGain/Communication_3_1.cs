// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.ChannelGain
{
    /// <summary>
    /// The parameters of ChannelGain 3.1 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_3_1 : ChannelGainCommunication<Communication_3_1>
    {
        public Communication_3_1(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
