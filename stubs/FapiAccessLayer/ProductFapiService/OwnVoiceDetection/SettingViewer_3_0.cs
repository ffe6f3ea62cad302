// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiConfiguration.OwnVoiceDetection;

namespace FapiAccessLayer.ProductFapiService.OwnVoiceDetection
{
    /// <summary>
    /// The answered parameters of OwnVoiceDetection 3.0.
    /// </summary>
    public class SettingViewer_3_0 : OwnVoiceDetectionSettingViewer
    {
        public SettingViewer_3_0(FapiRequest request)
            : base(request)
        {
        }

        /// <summary>
        /// Answered OvdStrength.
        /// </summary>
        public ReadOnlyStepParameterAccessor<OvdStrengthStep_3_0> OvdStrength => Step<OvdStrengthStep_3_0>();
    }
}
