// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// The working mode a FAPI data set applies to.
    /// </summary>
    public enum Workmode
    {
        Default,
        Streaming
    }
}
