// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace DORVINIX.SAT.Fitting.Da.FapiFramework.Contracts
{
    /// <summary>
    /// Service, parameter and access mode of a data item that is accessed in one hearing program.
    /// </summary>
    public class FapiProgramIdentity : FapiIdentity
    {
        /// <summary>
        /// The hearing program the parameter is accessed in.
        /// </summary>
        public int Program { get; set; }
    }
}
