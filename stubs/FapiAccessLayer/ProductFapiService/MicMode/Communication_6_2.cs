// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.MicMode
{
    /// <summary>
    /// The parameters of MicMode 6.2 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_6_2 : MicModeCommunication<Communication_6_2>
    {
        public Communication_6_2(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
