// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// Whether a FAPI item is read or written.
    /// </summary>
    public enum FapiRequestMode
    {
        Read,
        Write
    }
}
