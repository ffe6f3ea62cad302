// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// A list of FAPI values of the same width.
    /// </summary>
    public class FapiVectorValue : FapiValue
    {
        public FapiVectorValue(IReadOnlyCollection<uint> values, uint bitCount) : base(bitCount)
        {
            Values = values;
        }

        public IReadOnlyCollection<uint> Values { get; }
    }
}
