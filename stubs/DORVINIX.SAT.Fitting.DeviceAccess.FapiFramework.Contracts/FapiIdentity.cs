// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// Service, parameter and access mode of a data item.
    /// </summary>
    public class FapiIdentity
    {
        /// <summary>
        /// Service id.
        /// </summary>
        public int Service { get; set; }

        /// <summary>
        /// Parameter identifier within the service.
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Access mode.
        /// </summary>
        public FapiAccessMode Mode { get; set; }
    }
}
