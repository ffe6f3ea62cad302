// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection
{
    /// <summary>
    /// The answered parameters every version of AutomaticReceiverDetection has.
    /// </summary>
    public abstract class AutomaticReceiverDetectionSettingViewer : ServiceSettingViewer
    {
        protected AutomaticReceiverDetectionSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered ReceiverTypePreset.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> ReceiverTypePreset => Step<Step>();
    }
}
