// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// An answered number vector parameter, read as values or as the device's raw numbers. The stand-in knows no
    /// parameter's scaling, so a value is its raw number.
    /// </summary>
    public class ReadOnlyScaledNumberVectorParameterAccessor : ReadOnlyParameterAccessor
    {
        public ReadOnlyScaledNumberVectorParameterAccessor(string identifier, FapiValue answer)
            : base(identifier, answer)
        {
        }

        /// <summary>
        /// The answered values in order; throws when the device answered none.
        /// </summary>
        public IReadOnlyCollection<double> GetElements() => GetRawElements().Select(number => (double)number).ToArray();

        /// <summary>
        /// The answered raw numbers in order; throws when the device answered none.
        /// </summary>
        public IReadOnlyCollection<uint> GetRawElements() => Answer is FapiVectorValue vector
            ? vector.Values
            : throw new InvalidOperationException($"{Identifier} has no answered numbers");
    }
}
