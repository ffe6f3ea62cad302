// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.SignalRouting
{
    /// <summary>
    /// The parameters every version of SignalRouting has; each method adds one and returns the version's communication.
    /// </summary>
    public abstract class SignalRoutingCommunication<TCommunication> : ServiceCommunication
        where TCommunication : SignalRoutingCommunication<TCommunication>
    {
        protected SignalRoutingCommunication(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads SbssEnable.
        /// </summary>
        public TCommunication GetSbssEnable()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SignalRoutingSbssActiveStreamedSource.
        /// </summary>
        public TCommunication GetSignalRoutingSbssActiveStreamedSource()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SbssGainOffsetAudio.
        /// </summary>
        public TCommunication GetSbssGainOffsetAudio()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Writes the raw numbers of SbssGainOffsetAudio.
        /// </summary>
        public TCommunication SetRawSbssGainOffsetAudio(IEnumerable<uint> numbers)
        {
            WriteRaw(numbers);
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SbssGainOffsetTelephone.
        /// </summary>
        public TCommunication GetSbssGainOffsetTelephone()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Writes the raw numbers of SbssGainOffsetTelephone.
        /// </summary>
        public TCommunication SetRawSbssGainOffsetTelephone(IEnumerable<uint> numbers)
        {
            WriteRaw(numbers);
            return (TCommunication)this;
        }

        /// <summary>
        /// Reads SbssGainOffsetTv.
        /// </summary>
        public TCommunication GetSbssGainOffsetTv()
        {
            Access();
            return (TCommunication)this;
        }

        /// <summary>
        /// Writes the raw numbers of SbssGainOffsetTv.
        /// </summary>
        public TCommunication SetRawSbssGainOffsetTv(IEnumerable<uint> numbers)
        {
            WriteRaw(numbers);
            return (TCommunication)this;
        }
    }
}
