// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The parameters of Datalogging 9.9 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_9_9 : DataloggingCommunication<Communication_9_9>
    {
        public Communication_9_9(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
