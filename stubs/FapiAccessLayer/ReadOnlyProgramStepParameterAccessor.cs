// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// A step parameter answered per hearing program, as one step or as a vector of steps of TStep.
    /// </summary>
    public class ReadOnlyProgramStepParameterAccessor<TStep> where TStep : Step
    {
        private readonly string _identifier;
        private readonly Func<int, FapiValue> _answerInProgram;

        public ReadOnlyProgramStepParameterAccessor(string identifier, Func<int, FapiValue> answerInProgram)
        {
            _identifier = identifier;
            _answerInProgram = answerInProgram;
        }

        /// <summary>
        /// The step answered for the program; throws when the device answered none.
        /// </summary>
        public TStep GetValueInProgram(int programId) => _answerInProgram(programId) is FapiScalarValue scalar
            ? Step.FromNumber<TStep>(scalar.Value)
            : throw new InvalidOperationException($"{_identifier} has no answered step in program {programId}");

        /// <summary>
        /// The steps answered for the program, in order; throws when the device answered none.
        /// </summary>
        public IReadOnlyCollection<TStep> GetElements(int programId) => _answerInProgram(programId) is FapiVectorValue vector
            ? vector.Values.Select(Step.FromNumber<TStep>).ToArray()
            : throw new InvalidOperationException($"{_identifier} has no answered steps in program {programId}");
    }
}
