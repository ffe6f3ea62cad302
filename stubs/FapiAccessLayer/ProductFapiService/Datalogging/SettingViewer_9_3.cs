// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.Datalogging
{
    /// <summary>
    /// The answered parameters of Datalogging 9.3.
    /// </summary>
    public class SettingViewer_9_3 : DataloggingSettingViewer
    {
        public SettingViewer_9_3(FapiRequest request)
            : base(request)
        {
        }
    }
}
