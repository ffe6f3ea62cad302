// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.OpenVentOptimization
{
    /// <summary>
    /// The answered parameters of OpenVentOptimization 1.0.
    /// </summary>
    public class SettingViewer_1_0 : ServiceSettingViewer
    {
        public SettingViewer_1_0(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered DeactivateGainChannelsForOpenVentOpt.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<BoolStep> DeactivateGainChannelsForOpenVentOpt => ProgramStep<BoolStep>();

        /// <summary>
        /// Answered NumberOfDeactivatedChannelsForOpenVentOpt.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<Step> NumberOfDeactivatedChannelsForOpenVentOpt => ProgramStep<Step>();
    }
}
