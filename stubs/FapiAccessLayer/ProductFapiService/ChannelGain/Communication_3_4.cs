// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.ChannelGain
{
    /// <summary>
    /// The parameters of ChannelGain 3.4 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_3_4 : ChannelGainCommunication<Communication_3_4>
    {
        public Communication_3_4(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
