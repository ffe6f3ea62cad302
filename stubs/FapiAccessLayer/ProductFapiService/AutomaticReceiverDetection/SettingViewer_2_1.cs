// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.AutomaticReceiverDetection
{
    /// <summary>
    /// The answered parameters of AutomaticReceiverDetection 2.1.
    /// </summary>
    public class SettingViewer_2_1 : AutomaticReceiverDetectionSettingViewer
    {
        public SettingViewer_2_1(FapiRequest request)
            : base(request)
        {
        }
    }
}
