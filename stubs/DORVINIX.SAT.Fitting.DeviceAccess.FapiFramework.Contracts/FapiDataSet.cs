// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// The data items of one service in a request.
    /// </summary>
    public class FapiDataSet
    {
        public FapiDataSet()
        {
        }

        public FapiDataSet(IList<FapiData> data, Workmode workingMode, uint programNumber)
        {
            Data = data.ToList();
            WorkingMode = workingMode;
            ProgramNumber = programNumber;
        }

        /// <summary>
        /// The working mode the items apply to.
        /// </summary>
        public Workmode WorkingMode { get; set; }

        /// <summary>
        /// The program the items apply to.
        /// </summary>
        public uint ProgramNumber { get; set; }

        /// <summary>
        /// Data items in request order.
        /// </summary>
        public List<FapiData> Data { get; set; } = new();
    }
}
