// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// A single FAPI value.
    /// </summary>
    public class FapiScalarValue : FapiValue
    {
        public FapiScalarValue(uint value, uint bitCount) : base(bitCount)
        {
            Value = value;
        }

        public uint Value { get; }
    }
}
