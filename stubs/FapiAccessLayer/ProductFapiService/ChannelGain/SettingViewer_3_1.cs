// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;

namespace FapiAccessLayer.ProductFapiService.ChannelGain
{
    /// <summary>
    /// The answered parameters of ChannelGain 3.1.
    /// </summary>
    public class SettingViewer_3_1 : ChannelGainSettingViewer
    {
        public SettingViewer_3_1(FapiRequest request)
            : base(request)
        {
        }
    }
}
