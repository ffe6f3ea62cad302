// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.RegionBeam
{
    /// <summary>
    /// The answered parameters of RegionBeam 1.4.
    /// </summary>
    public class SettingViewer_1_4 : ServiceSettingViewer
    {
        public SettingViewer_1_4(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered RegionBeamEnable.
        /// </summary>
        public ReadOnlyStepParameterAccessor<BoolStep> RegionBeamEnable => Step<BoolStep>();
    }
}
