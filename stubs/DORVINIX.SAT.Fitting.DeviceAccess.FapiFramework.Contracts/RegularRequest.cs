// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// A FAPI request made of data sets per program slot.
    /// </summary>
    public class RegularRequest : FapiRequest
    {
        public RegularRequest(IDictionary<ProgramSlot, FapiDataSet> data)
        {
            Data = data.ToDictionary(entry => (int)entry.Key, entry => entry.Value);
        }

        public RegularRequest(IDictionary<int, FapiDataSet> data)
        {
            Data = new Dictionary<int, FapiDataSet>(data);
        }
    }
}
