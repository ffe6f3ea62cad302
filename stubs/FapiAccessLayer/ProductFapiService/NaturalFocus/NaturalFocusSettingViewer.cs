// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.NaturalFocus;

namespace FapiAccessLayer.ProductFapiService.NaturalFocus
{
    /// <summary>
    /// The answered parameters every version of NaturalFocus has.
    /// </summary>
    public abstract class NaturalFocusSettingViewer : ServiceSettingViewer
    {
        protected NaturalFocusSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered NaturalFocusAvailable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> NaturalFocusAvailable => Step<BoolStep>();

        /// <summary>
        /// Answered NaturalFocusActive.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<BoolStep> NaturalFocusActive => ProgramStep<BoolStep>();
    }
}
