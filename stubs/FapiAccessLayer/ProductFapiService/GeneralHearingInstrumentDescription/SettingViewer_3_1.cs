// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.GeneralHearingInstrumentDescription
{
    /// <summary>
    /// The answered parameters of GeneralHearingInstrumentDescription 3.1.
    /// </summary>
    public class SettingViewer_3_1 : ServiceSettingViewer
    {
        public SettingViewer_3_1(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered IsSuperPowerHi.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> IsSuperPowerHi => Step<BoolStep>();

        /// <summary>
        /// Answered ShellType.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> ShellType => Step<Step>();
    }
}
