// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.SignalRouting
{
    /// <summary>
    /// The answered parameters of SignalRouting 9.2.
    /// </summary>
    public class SettingViewer_9_2 : SignalRoutingSettingViewer
    {
        public SettingViewer_9_2(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered SbssLastStreamingSource.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> SbssLastStreamingSource => Step<Step>();

        /// <summary>
        /// Answered SbssTimeSinceStreaming.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SbssTimeSinceStreaming => Number();
    }
}
