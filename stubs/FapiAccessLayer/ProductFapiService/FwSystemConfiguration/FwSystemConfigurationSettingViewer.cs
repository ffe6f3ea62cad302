// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.FwSystemConfiguration
{
    /// <summary>
    /// The answered parameters every version of FwSystemConfiguration has.
    /// </summary>
    public abstract class FwSystemConfigurationSettingViewer : ServiceSettingViewer
    {
        protected FwSystemConfigurationSettingViewer(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered BrandIdentifier.
        /// </summary>
        public ReadOnlyNumberParameterAccessor BrandIdentifier => Number();

        /// <summary>
        /// Answered SystemOperationTime.
        /// </summary>
        public ReadOnlyNumberParameterAccessor SystemOperationTime => Number();
    }
}
