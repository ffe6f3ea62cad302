// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The parameters of Datalogging 2.1 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_2_1 : DataloggingCommunication<Communication_2_1>
    {
        public Communication_2_1(FapiRequestBuilder builder)
            : base(builder)
        {
        }
    }
}
