// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection
{
    /// <summary>
    /// The answered parameters of AutomaticReceiverDetection 2.2.
    /// </summary>
    public class SettingViewer_2_2 : AutomaticReceiverDetectionSettingViewer
    {
        public SettingViewer_2_2(FapiRequest request)
            : base(request)
        {
        }
    }
}
