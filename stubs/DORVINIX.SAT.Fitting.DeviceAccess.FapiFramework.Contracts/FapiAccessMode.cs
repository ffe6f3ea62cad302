// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// How a parameter is accessed.
    /// </summary>
    public enum FapiAccessMode
    {
        /// <summary>
        /// Read only.
        /// </summary>
        ReadOnly,

        /// <summary>
        /// Written permanently.
        /// </summary>
        Permanent
    }
}
