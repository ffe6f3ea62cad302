// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.Audiogram
{
    /// <summary>
    /// The parameters of Audiogram 1.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_1_0 : ServiceCommunication
    {
        public Communication_1_0(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads AudiogramDataAvailable.
        /// </summary>
        public Communication_1_0 GetAudiogramDataAvailable()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads AudiogramAc.
        /// </summary>
        public Communication_1_0 GetAudiogramAc()
        {
            Access();
            return this;
        }
    }
}
