// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.DeviceIdentification
{
    /// <summary>
    /// The answered parameters of DeviceIdentification 5.2.
    /// </summary>
    public class SettingViewer_5_2 : DeviceIdentificationSettingViewer
    {
        public SettingViewer_5_2(FapiRequest request)
            : base(request)
        {
        }
    }
}
