// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.MicMode
{
    /// <summary>
    /// The answered parameters of MicMode 6.1.
    /// </summary>
    public class SettingViewer_6_1 : MicModeSettingViewer
    {
        public SettingViewer_6_1(FapiRequest request)
            : base(request)
        {
        }
    }
}
