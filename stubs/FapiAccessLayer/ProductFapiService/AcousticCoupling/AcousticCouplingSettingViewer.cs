// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.AcousticCoupling
{
    /// <summary>
    /// The answered parameters every version of AcousticCoupling has.
    /// </summary>
    public abstract class AcousticCouplingSettingViewer : ServiceSettingViewer
    {
        protected AcousticCouplingSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered AcpEarhook.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> AcpEarhook => Step<Step>();

        /// <summary>
        /// Answered AcpEarMold.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> AcpEarMold => Step<Step>();

        /// <summary>
        /// Answered AcpVent.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> AcpVent => Step<Step>();
    }
}
