// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// One parameter access in a request and its outcome.
    /// </summary>
    public class FapiData
    {
        /// <summary>
        /// Which parameter is accessed, and how.
        /// </summary>
        public FapiIdentity Identity { get; set; }

        /// <summary>
        /// Error code the device answered with; null or 0 when none.
        /// </summary>
        public int? ErrorCode { get; set; }
    }
}
