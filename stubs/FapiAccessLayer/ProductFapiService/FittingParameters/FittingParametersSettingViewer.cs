// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.FittingParameters
{
    /// <summary>
    /// The answered parameters every version of FittingParameters has.
    /// </summary>
    public abstract class FittingParametersSettingViewer : ServiceSettingViewer
    {
        protected FittingParametersSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered ExperienceLevel.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> ExperienceLevel => Step<Step>();
    }
}
