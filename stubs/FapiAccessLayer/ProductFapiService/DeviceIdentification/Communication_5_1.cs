// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.DeviceIdentification
{
    /// <summary>
    /// The parameters of DeviceIdentification 5.1 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_5_1 : DeviceIdentificationCommunication<Communication_5_1>
    {
        public Communication_5_1(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
