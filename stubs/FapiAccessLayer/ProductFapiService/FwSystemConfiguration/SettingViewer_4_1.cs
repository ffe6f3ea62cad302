// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.FwSystemConfiguration
{
    /// <summary>
    /// The answered parameters of FwSystemConfiguration 4.1.
    /// </summary>
    public class SettingViewer_4_1 : FwSystemConfigurationSettingViewer
    {
        public SettingViewer_4_1(FapiRequest request)
            : base(request)
        {
        }
    }
}
