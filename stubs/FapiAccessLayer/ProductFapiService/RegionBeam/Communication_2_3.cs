// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.RegionBeam
{
    /// <summary>
    /// The parameters of RegionBeam 2.3 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_2_3 : ServiceCommunication
    {
        public Communication_2_3(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads RegionBeamEnable in the given program.
        /// </summary>
        public Communication_2_3 GetRegionBeamEnable(int programId)
        {
            AccessInProgram(programId);
            return this;
        }
    }
}
