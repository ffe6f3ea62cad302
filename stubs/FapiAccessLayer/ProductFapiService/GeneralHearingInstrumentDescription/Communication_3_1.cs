// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.GeneralHearingInstrumentDescription
{
    /// <summary>
    /// The parameters of GeneralHearingInstrumentDescription 3.1 a request reads or writes; each method adds one and returns this.
    /// </summary>
    public class Communication_3_1 : ServiceCommunication
    {
        public Communication_3_1(FapiRequestBuilder builder)
            : base(builder, Service.Id)
        {
        }

        /// <summary>
        /// Reads IsSuperPowerHi.
        /// </summary>
        public Communication_3_1 GetIsSuperPowerHi()
        {
            Access();
            return this;
        }

        /// <summary>
        /// Reads ShellType.
        /// </summary>
        public Communication_3_1 GetShellType()
        {
            Access();
            return this;
        }
    }
}
