// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The parameters of Datalogging 9.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_9_0 : DataloggingCommunication<Communication_9_0>
    {
        public Communication_9_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
