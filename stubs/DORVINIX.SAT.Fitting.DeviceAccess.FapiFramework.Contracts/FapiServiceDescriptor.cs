// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// A service a device offers, with its version.
    /// </summary>
    public class FapiServiceDescriptor
    {
        /// <summary>
        /// Service id.
        /// </summary>
        public int ServiceId { get; set; }

        /// <summary>
        /// Major version.
        /// </summary>
        public int MajorVersion { get; set; }

        /// <summary>
        /// Minor version.
        /// </summary>
        public int MinorVersion { get; set; }
    }
}
