// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The parameters of Datalogging 13.2 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_13_2 : DataloggingCommunication<Communication_13_2>
    {
        public Communication_13_2(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads SnapshotOwnVoice.
        /// </summary>
        public Communication_13_2 GetSnapshotOwnVoice()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SnapshotRegionBeamConv.
        /// </summary>
        public Communication_13_2 GetSnapshotRegionBeamConv()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SnapshotRegionBeamFrontal.
        /// </summary>
        public Communication_13_2 GetSnapshotRegionBeamFrontal()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SnapshotRegionBeamLateral.
        /// </summary>
        public Communication_13_2 GetSnapshotRegionBeamLateral()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SNDRegionBeamLinkStatusSca.
        /// </summary>
        public Communication_13_2 GetSNDRegionBeamLinkStatusSca()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SNDRegionBeamLinkStatusLis.
        /// </summary>
        public Communication_13_2 GetSNDRegionBeamLinkStatusLis()
        {
            Access();
            return this;
        }
    }
}
