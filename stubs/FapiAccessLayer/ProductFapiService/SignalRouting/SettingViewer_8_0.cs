// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.SignalRouting
{
    /// <summary>
    /// The answered parameters of SignalRouting 8.0.
    /// </summary>
    public class SettingViewer_8_0 : SignalRoutingSettingViewer
    {
        public SettingViewer_8_0(FapiRequest request)
            : base(request)
        {
        }
    }
}
