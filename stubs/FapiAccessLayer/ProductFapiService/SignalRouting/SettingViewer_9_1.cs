// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.SignalRouting
{
    /// <summary>
    /// The answered parameters of SignalRouting 9.1.
    /// </summary>
    public class SettingViewer_9_1 : SignalRoutingSettingViewer
    {
        public SettingViewer_9_1(FapiRequest request)
            : base(request)
        {
        }
    }
}
