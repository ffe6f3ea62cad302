// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.AcousticCoupling
{
    /// <summary>
    /// The answered parameters of AcousticCoupling 3.4.
    /// </summary>
    public class SettingViewer_3_4 : AcousticCouplingSettingViewer
    {
        public SettingViewer_3_4(FapiRequest request)
            : base(request)
        {
        }
    }
}
