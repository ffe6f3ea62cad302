// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.MicMode
{
    /// <summary>
    /// The parameters of MicMode 3.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_3_0 : MicModeCommunication<Communication_3_0>
    {
        public Communication_3_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
