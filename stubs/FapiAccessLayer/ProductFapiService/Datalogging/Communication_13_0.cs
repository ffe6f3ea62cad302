// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The parameters of Datalogging 13.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_13_0 : DataloggingCommunication<Communication_13_0>
    {
        public Communication_13_0(FapiRequestBuilder builder)
            : base(builder)
        {
        }

        /// <summary>
        /// Reads SnapshotRegionBeamConv.
        /// </summary>
        public Communication_13_0 GetSnapshotRegionBeamConv()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SnapshotRegionBeamFrontal.
        /// </summary>
        public Communication_13_0 GetSnapshotRegionBeamFrontal()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads SnapshotRegionBeamLateral.
        /// </summary>
        public Communication_13_0 GetSnapshotRegionBeamLateral()
        {
            Access();
            return this;
        }
    }
}
