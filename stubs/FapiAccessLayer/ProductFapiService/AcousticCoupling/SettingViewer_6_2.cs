// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.AcousticCoupling
{
    /// <summary>
    /// The answered parameters of AcousticCoupling 6.2.
    /// </summary>
    public class SettingViewer_6_2 : AcousticCouplingSettingViewer
    {
        public SettingViewer_6_2(FapiRequest request)
            : base(request)
        {
        }
    }
}
