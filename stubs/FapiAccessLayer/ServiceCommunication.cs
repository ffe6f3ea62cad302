// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using System.Runtime.CompilerServices;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// The parameters of one service version that a request accesses.
    /// </summary>
    public abstract class ServiceCommunication
    {
        private const uint ValueBitCount = 32;

        private readonly FapiRequestBuilder _builder;
        private readonly int _serviceId;

        protected ServiceCommunication(FapiRequestBuilder builder, int serviceId)
        {
            _builder = builder;
            _serviceId = serviceId;
        }

        /// <summary>
        /// Adds the parameter named by the calling Get method (its name without "Get").
        /// </summary>
        protected void Access([CallerMemberName] string getMethodName = null) =>
            _builder.Add(_serviceId, getMethodName.Substring("Get".Length));

        /// <summary>
        /// Adds the parameter named by the calling Get method, in the given hearing program.
        /// </summary>
        protected void AccessInProgram(int programId, [CallerMemberName] string getMethodName = null) =>
            _builder.Add(_serviceId, getMethodName.Substring("Get".Length), programId);

        /// <summary>
        /// Adds a write of the step's number to the parameter named by the calling Set method (its name without "Set").
        /// </summary>
        protected void Write(Step step, [CallerMemberName] string setMethodName = null) =>
            _builder.Add(_serviceId, setMethodName.Substring("Set".Length), value: new FapiScalarValue((uint)step.ID, ValueBitCount));

        /// <summary>
        /// Adds a write of the raw numbers to the parameter named by the calling SetRaw method (its name without "SetRaw").
        /// </summary>
        protected void WriteRaw(IEnumerable<uint> numbers, [CallerMemberName] string setRawMethodName = null) =>
            _builder.Add(_serviceId, setRawMethodName.Substring("SetRaw".Length), value: new FapiVectorValue(numbers.ToArray(), ValueBitCount));
    }
}
