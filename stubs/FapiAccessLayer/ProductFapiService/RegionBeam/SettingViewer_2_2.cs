// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.RegionBeam
{
    /// <summary>
    /// The answered parameters of RegionBeam 2.2.
    /// </summary>
    public class SettingViewer_2_2 : ServiceSettingViewer
    {
        public SettingViewer_2_2(FapiRequest request)
            : base(request, Service.Id)
        {
        }

        /// <summary>
        /// Answered RegionBeamEnable.
        /// </summary>
        public ReadOnlyProgramStepParameterAccessor<BoolStep> RegionBeamEnable => ProgramStep<BoolStep>();
    }
}
