// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.FittingParameters
{
    /// <summary>
    /// The answered parameters of FittingParameters 4.0.
    /// </summary>
    public class SettingViewer_4_0 : FittingParametersSettingViewer
    {
        public SettingViewer_4_0(FapiRequest request)
            : base(request)
        {
        }
    }
}
