// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.RegionBeam
{
    /// <summary>
    /// The parameters of RegionBeam 1.4 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_1_4 : ServiceCommunication
    {
        public Communication_1_4(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads RegionBeamEnable.
        /// </summary>
        public Communication_1_4 GetRegionBeamEnable()
        {
            Access();
            return this;
        }
    }
}
