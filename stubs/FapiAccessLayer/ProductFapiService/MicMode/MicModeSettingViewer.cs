// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.MicMode
{
    /// <summary>
    /// The answered parameters every version of MicMode has.
    /// </summary>
    public abstract class MicModeSettingViewer : ServiceSettingViewer
    {
        protected MicModeSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered MicMode.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<Step> MicMode => ProgramStep<Step>();
    }
}
