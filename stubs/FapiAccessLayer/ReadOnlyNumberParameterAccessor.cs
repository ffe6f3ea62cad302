// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// An answered number parameter.
    /// </summary>
    public class ReadOnlyNumberParameterAccessor : ReadOnlyParameterAccessor
    {
        public ReadOnlyNumberParameterAccessor(string identifier, FapiValue answer)
            : base(identifier, answer)
        {
        }

        /// <summary>
        /// The answered number; throws when the device answered none.
        /// </summary>
        public uint Value => Answer is FapiScalarValue scalar
            ? scalar.Value
            : throw new InvalidOperationException($"{Identifier} has no answered number");
    }
}
