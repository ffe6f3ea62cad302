// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using System.Runtime.CompilerServices;
using DORVINIX.SAT.Fitting.Da.FapiFramework.Contracts;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer
{
    /// <summary>
    /// The answered parameters of one service version in a request.
    /// </summary>
    public abstract class ServiceSettingViewer
    {
        private readonly FapiRequest _request;
        private readonly int _serviceId;

        protected ServiceSettingViewer(FapiRequest request, int serviceId)
        {
            _request = request;
            _serviceId = serviceId;
        }

        /// <summary>
        /// The number parameter named by the calling property.
        /// </summary>
        protected ReadOnlyNumberParameterAccessor Number([CallerMemberName] string identifier = null) => new(identifier, Answer(identifier, null));

        /// <summary>
        /// The number vector parameter named by the calling property.
        /// </summary>
        protected ReadOnlyNumberVectorParameterAccessor NumberVector([CallerMemberName] string identifier = null) => new(identifier, Answer(identifier, null));

        /// <summary>
        /// The number vector parameter named by the calling property, read as values or as raw numbers.
        /// </summary>
        protected ReadOnlyScaledNumberVectorParameterAccessor ScaledNumberVector([CallerMemberName] string identifier = null) =>
            new(identifier, Answer(identifier, null));

        /// <summary>
        /// The step parameter named by the calling property.
        /// </summary>
        protected ReadOnlyStepParameterAccessor<TStep> Step<TStep>([CallerMemberName] string identifier = null) where TStep : FapiAccessLayer.Step =>
            new(identifier, Answer(identifier, null));

        /// <summary>
        /// The step parameter named by the calling property, answered per hearing program.
        /// </summary>
        protected ReadOnlyProgramStepParameterAccessor<TStep> ProgramStep<TStep>([CallerMemberName] string identifier = null) where TStep : FapiAccessLayer.Step =>
            new(identifier, program => Answer(identifier, program));

        private FapiValue Answer(string identifier, int? program) =>
            _request.Data.TryGetValue(_serviceId, out var dataSet)
                ? dataSet.Data.OfType<FapiRequestData>().FirstOrDefault(data => data.Identity.Identifier == identifier && ProgramOf(data.Identity) == program)?.Value
                : null;

        private static int? ProgramOf(FapiIdentity identity) => identity is FapiProgramIdentity programIdentity ? programIdentity.Program : null;
    }
}
