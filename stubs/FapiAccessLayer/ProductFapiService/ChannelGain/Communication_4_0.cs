// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.ChannelGain
{
    /// <summary>
    /// The parameters of ChannelGain 4.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_4_0 : ChannelGainCommunication<Communication_4_0>
    {
        public Communication_4_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
