// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// An answered step parameter, whose number is the ID of one of the steps of TStep.
    /// </summary>
    public class ReadOnlyStepParameterAccessor<TStep> : ReadOnlyParameterAccessor where TStep : Step
    {
        public ReadOnlyStepParameterAccessor(string identifier, FapiValue answer)
            : base(identifier, answer)
        {
        }

        /// <summary>
        /// The answered step; throws when the device answered none.
        /// </summary>
        public TStep Value => Answer is FapiScalarValue scalar
            ? Step.FromNumber<TStep>(scalar.Value)
            : throw new InvalidOperationException($"{Identifier} has no answered step");
    }
}
