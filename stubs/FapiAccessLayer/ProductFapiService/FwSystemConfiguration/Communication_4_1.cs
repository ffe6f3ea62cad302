// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.FwSystemConfiguration
{
    /// <summary>
    /// The parameters of FwSystemConfiguration 4.1 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_4_1 : FwSystemConfigurationCommunication<Communication_4_1>
    {
        public Communication_4_1(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
