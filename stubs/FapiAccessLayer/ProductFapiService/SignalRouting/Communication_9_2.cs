// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.SignalRouting
{
    /// <summary>
    /// The parameters of SignalRouting 9.2 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_9_2 : SignalRoutingCommunication<Communication_9_2>
    {
        public Communication_9_2(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads SbssLastStreamingSource.
        /// </summary>
        public Communication_9_2 GetSbssLastStreamingSource()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SbssTimeSinceStreaming.
        /// </summary>
        public Communication_9_2 GetSbssTimeSinceStreaming()
        {
            Access();
            return this;
        }
    }
}
