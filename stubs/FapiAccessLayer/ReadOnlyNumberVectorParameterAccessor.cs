// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// An answered number vector parameter.
    /// </summary>
    public class ReadOnlyNumberVectorParameterAccessor : ReadOnlyParameterAccessor
    {
        public ReadOnlyNumberVectorParameterAccessor(string identifier, FapiValue answer)
            : base(identifier, answer)
        {
        }

        /// <summary>
        /// The answered numbers in order; throws when the device answered none.
        /// </summary>
        public IReadOnlyCollection<uint> GetElements() => Answer is FapiVectorValue vector
            ? vector.Values
            : throw new InvalidOperationException($"{Identifier} has no answered numbers");
    }
}
