// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.DeviceIdentification
{
    /// <summary>
    /// The answered parameters every version of DeviceIdentification has.
    /// </summary>
    public abstract class DeviceIdentificationSettingViewer : ServiceSettingViewer
    {
        protected DeviceIdentificationSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered IdentifiedCompanyCode.
        /// </summary>
        public ReadOnlyNumberParameterAccessor IdentifiedCompanyCode => Number();

        /// <summary>
        /// Answered ConfiguredReceiverSize.
        /// </summary>
        public ReadOnlyStepParameterAccessor<Step> ConfiguredReceiverSize => Step<Step>();

        /// <summary>
        /// Answered IdentifiedHiTypeHigh.
        /// </summary>
        public ReadOnlyNumberParameterAccessor IdentifiedHiTypeHigh => Number();

        /// <summary>
        /// Answered IdentifiedHiTypeLow.
        /// </summary>
        public ReadOnlyNumberParameterAccessor IdentifiedHiTypeLow => Number();
    }
}
