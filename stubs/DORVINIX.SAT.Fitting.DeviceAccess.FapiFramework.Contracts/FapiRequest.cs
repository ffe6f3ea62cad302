// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// A request written to a hearing instrument over FAPI.
    /// </summary>
    public class FapiRequest
    {
        /// <summary>
        /// Data sets of the request, keyed by service id.
        /// </summary>
        public IDictionary<int, FapiDataSet> Data { get; set; } = new Dictionary<int, FapiDataSet>();
    }
}
