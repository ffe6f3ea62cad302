// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.SignalRouting
{
    /// <summary>
    /// The answered parameters every version of SignalRouting has.
    /// </summary>
    public abstract class SignalRoutingSettingViewer : ServiceSettingViewer
    {
        protected SignalRoutingSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered SbssEnable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> SbssEnable => Step<BoolStep>();

        /// <summary>
        /// Answered SignalRoutingSbssActiveStreamedSource.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> SignalRoutingSbssActiveStreamedSource => Step<Step>();

        /// <summary>
        /// Answered SbssGainOffsetAudio.
        /// </summary>
        public ReadOnlyScaledNumberVectorParameterAccessor SbssGainOffsetAudio => ScaledNumberVector();

        /// <summary>
        /// Answered SbssGainOffsetTelephone.
        /// </summary>
        public ReadOnlyScaledNumberVectorParameterAccessor SbssGainOffsetTelephone => ScaledNumberVector();

        /// <summary>
        /// Answered SbssGainOffsetTv.
        /// </summary>
        public ReadOnlyScaledNumberVectorParameterAccessor SbssGainOffsetTv => ScaledNumberVector();
    }
}
