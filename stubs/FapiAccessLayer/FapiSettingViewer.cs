// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.Abstractions;

namespace FapiAccessLayer
{
    /// <summary>
    /// Setting viewer on an answered request.
    /// </summary>
    public class FapiSettingViewer : IFapiSettingViewer
    {
        private readonly FapiRequest _request;
        private readonly IUnknownStepCallback _unknownStepCallback;

        private FapiSettingViewer(FapiRequest request, IUnknownStepCallback unknownStepCallback)
        {
            _request = request;
            _unknownStepCallback = unknownStepCallback;
        }

        /// <summary>
        /// A viewer on the given request.
        /// </summary>
        public static IFapiSettingViewer Create(FapiRequest request, IUnknownStepCallback unknownStepCallback) =>
            new FapiSettingViewer(request, unknownStepCallback);

        /// <inheritdoc />
        public T SelectService<T>() where T : ServiceSettingViewer => (T)Activator.CreateInstance(typeof(T), _request);
    }
}
