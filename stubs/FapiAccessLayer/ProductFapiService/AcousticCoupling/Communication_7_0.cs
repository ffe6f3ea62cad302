// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.AcousticCoupling
{
    /// <summary>
    /// The parameters of AcousticCoupling 7.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_7_0 : AcousticCouplingCommunication<Communication_7_0>
    {
        public Communication_7_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
