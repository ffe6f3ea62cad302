// Stand-in for the hearing-aid maker's DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts (not served by any registry).
namespace DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts
{
    /// <summary>
    /// The value of a FAPI item and its width in bits.
    /// </summary>
    public abstract class FapiValue
    {
        protected FapiValue(uint bitCount)
        {
            BitCount = bitCount;
        }

        public uint BitCount { get; }
    }
}
