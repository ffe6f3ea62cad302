// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.DeviceIdentification
{
    /// <summary>
    /// The parameters of DeviceIdentification 4.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_4_0 : DeviceIdentificationCommunication<Communication_4_0>
    {
        public Communication_4_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
