// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.OpenVentOptimization
{
    /// <summary>
    /// The parameters of OpenVentOptimization 1.0 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_1_0 : ServiceCommunication
    {
        public Communication_1_0(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads DeactivateGainChannelsForOpenVentOpt in the given program.
        /// </summary>
        public Communication_1_0 GetDeactivateGainChannelsForOpenVentOpt(int programId)
        {
            AccessInProgram(programId);
            return this;
        }

        /// <summary>
        /// Reads NumberOfDeactivatedChannelsForOpenVentOpt in the given program.
        /// </summary>
        public Communication_1_0 GetNumberOfDeactivatedChannelsForOpenVentOpt(int programId)
        {
            AccessInProgram(programId);
            return this;
        }
    }
}
