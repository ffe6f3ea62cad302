// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The answered parameters of Datalogging 2.1.
    /// </summary>
    public class SettingViewer_2_1 : DataloggingSettingViewer
    {
        public SettingViewer_2_1(FapiRequest request)
            : base(request)
        {
        }
    }
}
