// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// The address of a FAPI item: its service, its identifier and the request mode.
    /// </summary>
    public class FapiId
    {
        public FapiId(uint? service, uint? identifier, FapiRequestMode mode)
        {
            Service = service;
            Identifier = identifier;
            Mode = mode;
        }

        public uint? Service { get; }

        public uint? Identifier { get; }

        public FapiRequestMode Mode { get; }
    }
}
